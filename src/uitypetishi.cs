/*
 * Shows each seat's special card-type label and effect animation. Start looks up each seat's nodes
 * under a "play" plus index child, caches them in per-seat arrays, registers a static instance and
 * hides everything. Seat 0, the local player, is handled apart: ShowSelf writes a type name and
 * description into type[0] and introduce, while GetShowTypeIndex writes into selftype under the
 * effect node. Other seats use one label inside their effect node, so that node must be active for
 * the label to show.
 */
using UnityEngine;

public class uitypetishi : MonoBehaviour {

    void Start()
    {
        // Only the first instance to run Start becomes Self; later instances never replace it, and
        // nothing here clears it.
        if (self == null)
        {
            self = this;
        }

       string playstr = "play";
       
       // For i = 2 the child "play2" is looked up; a missing child makes FindChild return null,
       // and the GetComponent call on it then throws.
       for (int i = 0; i < PaiParameter.cnPlayerNum; i++)
       {
           Transform playtran = transform.FindChild(playstr + i.ToString()).GetComponent<Transform>();
           typetran[i] = playtran.FindChild("form").GetComponent<Transform>();
           // On other seats the "paitype" label sits under the "play2" effect node, so
           // deactivating that node also hides the label.
           if (i != 0)
           {
               speeff[i] = typetran[i].FindChild("play2").GetComponent<Transform>();          
               type[i] = speeff[i].transform.FindChild("paitype").GetComponent<UILabel>();
           }

           // Seat 0 has two labels: type[0] under "form" is used by ShowSelf, and selftype under
           // the effect node is used by GetShowTypeIndex.
           if (i == 0)
           {
               speeff[i] = typetran[i].FindChild("play2").GetComponent<Transform>();
               selftype = speeff[i].FindChild("paitype").GetComponent<UILabel>();
               // introduce exists only for seat 0; it holds the description text that ShowSelf
               // fills in.
               introduce = typetran[i].FindChild("introduce").GetComponent<UILabel>();
               type[i] = typetran[i].FindChild("paitype").GetComponent<UILabel>(); 
           }
          
       }
    


       // Everything starts hidden, so nothing is visible until one of the show methods is called.
       Hide();

    }

    public void Hide()
    {

        foreach(UILabel lab in type)
        {
            lab.enabled = false;
        }
        introduce.enabled = false;
        // The loop is fixed at indices 0 to 3, so cnPlayerNum must be at least 4 or this throws an
        // out-of-range error.
        for (byte i = 0; i < 4; ++i)
        {
            speeff[i].gameObject.SetActiveRecursively(false);
        }
        selftype.enabled = false;

    }

    /// <summary>
    /// Other seats get only the generic SpecType text, scaled to 35, plus the "s_type" animation;
    /// seat 0 instead gets the specific name and description, with no animation.
    /// </summary>
    public void ShowPlayType(byte playindex, long spectype)
    {
        if (playindex == 0)
        {
            this.ShowSelf(spectype);
        }
        else
        {
            speeff[playindex].gameObject.SetActiveRecursively(true);
            speeff[playindex].animation.Play("s_type");
            type[playindex].transform.localScale = new Vector3(35, 35, 1);
            type[playindex].text = GameString.cnString.SpecType;
            type[playindex].enabled = true;
        }

    }
    /// <summary>
    /// Only the labels are disabled here; effect nodes stay in whatever active state they had.
    /// </summary>
    public void GetPaiAndHide(byte playindex)
    {
       type[playindex].enabled = false;
       if (playindex == 0)
       {
           introduce.enabled = false;
           selftype.enabled = false;
       }
      
    }
    /// <summary>
    /// Seats 1 to 3 are cleared together and seat 0 is left as it is.
    /// </summary>
    public void GetHideUpPlay()
    {
        for (byte i = 1; i < 4; ++i)
        {
            type[i].enabled = false;
            speeff[i].gameObject.SetActiveRecursively(false);
        }
    }
    /// <summary>
    /// Unlike ShowPlayType, every seat here gets the specific type text from
    /// SpeciaPaitype.RetSpeText, plus the animation and a sound.
    /// </summary>
    public void GetShowTypeIndex(byte playindex , long spectype)
    {
        if (playindex == 0)
        {
            selftype.text = SpeciaPaitype.RetSpeText(spectype);
            selftype.enabled = true;
        }
        else
        {
            type[playindex].text = SpeciaPaitype.RetSpeText(spectype);
            type[playindex].enabled = true;
        }
        
        // Activating the effect node recursively also turns on the child labels for seats other
        // than 0.
        speeff[playindex].gameObject.SetActiveRecursively(true);
        speeff[playindex].animation.Play("s_type");

        SoundHelper.Self.PlaySound("paiefect", SoundType.effectSound);

    }
    /// <summary>
    /// 显示自己的类型与介绍
    /// </summary>
    public void ShowSelf(long spectype)
    {
        // A type that matches no case goes to default and keeps the previous text, yet both labels
        // are still enabled at the end.
        PaiType specpaitype = SpeciaPaitype.GetSpecPaitype(spectype);

        switch (specpaitype)
        {
            case PaiType.PAIX_QINGL:
                {
                    type[0].text = GameString.cnString.Qing_l;
                    introduce.text = GameString.cnString.Qing_l_js;
                    break;
                }
            case PaiType.PAIX_ZHAL:
                {
                    type[0].text = GameString.cnString.Za_l;
                    introduce.text = GameString.cnString.Za_l_js;
                    break;
                }
            case PaiType.PAIX_SEH:
                {
                    type[0].text = GameString.cnString.Se_h;
                    introduce.text = GameString.cnString.Se_h_js;
                    break;
                }
            case PaiType.PAIX_STHS:
                {
                    type[0].text = GameString.cnString.Sth_s;
                    introduce.text = GameString.cnString.Sth_s_js;
                    break;
                }
            case PaiType.PAIX_SFTX:
                {
                    type[0].text = GameString.cnString.Sft_x;
                    introduce.text = GameString.cnString.Sft_x_js;
                    break;
                }
            case PaiType.PAIX_QUAND:
                {
                    type[0].text = GameString.cnString.Q_d;
                    introduce.text = GameString.cnString.Q_d_js;
                    break;
                }
            case PaiType.PAIX_QUANX:
                {
                    type[0].text = GameString.cnString.Q_x;
                    introduce.text = GameString.cnString.Q_x_js;
                    break;
                }
            case PaiType.PAIX_QYS:
                {
                    type[0].text = GameString.cnString.Qy_s;
                    introduce.text = GameString.cnString.Qy_s_js;
                    break;
                }
            case PaiType.PAIX_SGCS:
                {
                    type[0].text = GameString.cnString.Sgc_s;
                    introduce.text = GameString.cnString.Sgc_s_js;
                    break;
                }
            case PaiType.PAIX_STST:
                {
                    type[0].text = GameString.cnString.Sts_t;
                    introduce.text = GameString.cnString.Sts_t_js;
                    break;
                }
            case PaiType.PAIX_WDST:
                {
                    type[0].text = GameString.cnString.Wds_t;
                    introduce.text = GameString.cnString.Wds_t_js;
                    break;
                }
            case PaiType.PAIX_LDB:
                {
                    type[0].text = GameString.cnString.Ld_b;
                    introduce.text = GameString.cnString.Ld_b_js;
                    break;
                }
            case PaiType.PAIX_SSZ:
                {
                    type[0].text = GameString.cnString.Ss_z;
                    introduce.text = GameString.cnString.Ss_z_js;
                    break;
                }
            case PaiType.PAIX_STH:
                {
                    type[0].text = GameString.cnString.St_h;
                    introduce.text = GameString.cnString.St_h_js;
                    break;
                }
            default:
                break;
        }
        type[0].enabled = true;
        introduce.enabled = true;
    }

    /// <summary>
    /// Arrays are indexed by seat number and filled in Start.
    /// </summary>
    private Transform[] typetran = new Transform[PaiParameter.cnPlayerNum];

    private Transform[] speeff = new Transform[PaiParameter.cnPlayerNum];

    private UILabel[] type = new UILabel[PaiParameter.cnPlayerNum];

    /// <summary>
    /// Set once in Start and exposed through Self.
    /// </summary>
    private static uitypetishi self = null;

    public static uitypetishi Self
    {

        get
        {
            return self;
        }

    }

    /// <summary>
    /// Seat 0 only: the label that GetShowTypeIndex fills, separate from type[0].
    /// </summary>
    private UILabel selftype;

    private UILabel introduce;
  
}
