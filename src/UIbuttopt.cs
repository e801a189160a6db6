/*
 * Drives the hand-type shortcut buttons used while arranging cards into rows, plus a fading hint
 * label. Show enables the buttons and runs JcButt, which greys out buttons 0..7 and disables the
 * collider of each one whose HandpaiFX check is false. A type button asks HandpaiFX for one
 * matching group, toggles its cards into Tmp_pai as TIM_check and records the type in tmppaitype.
 * Paizupass then gives those cards a caller-chosen check type, and Losepaid frees the cards of one
 * check type. Card state lives on the Pk objects of Handspai.Self.Mypai, so these changes are
 * followed by HandpaiFX.FenX_mypai and a fresh JcButt.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIbuttopt : MonoBehaviour 
{
    const byte tdpainum = 3;
    const byte zdpainum = 5;
    const byte wdpainum = 5;
    public Transform[] butt;
    public Transform back;
    /// <summary>
    /// Cards picked by a type button or AddTmp_pai; emptied on commit, on a new pick and by
    /// Hidemypai.
    /// </summary>
    List<Pk> Tmp_pai=new List<Pk>();
    private PaiType tmppaitype;
    public Transform tishi;
    bool isanim;
    private static UIbuttopt self = null;
    public static UIbuttopt Self { get { return self; } }
    void Start() 
    {
        if (self == null) 
        {
            self = this;
        }
        Hide();
	}
    public void Hide()
    {
        foreach (var item in butt)
        {
            item.gameObject.SetActiveRecursively(false);
        }
        back.gameObject.SetActiveRecursively(false);
    }
    public void Show()
    {
        foreach (var item in butt)
        {
            item.gameObject.SetActiveRecursively(true);
        }
        back.gameObject.SetActiveRecursively(true);
        JcButt();
    }
    public void JcButt()
    {
        // Each index is tied to one HandpaiFX availability check, so reordering the butt array in
        // the scene changes which check greys which button.
        Setbuttevent(0, HandpaiFX.Self.IskeepYiD());
        Setbuttevent(1, HandpaiFX.Self.IskeepLiangD());
        Setbuttevent(2, HandpaiFX.Self.IskeepSanT());
        Setbuttevent(3, HandpaiFX.Self.IskeepSunZ());
        Setbuttevent(4, HandpaiFX.Self.IskeepTongH());
        Setbuttevent(5, HandpaiFX.Self.IskeepHuL());
        Setbuttevent(6, HandpaiFX.Self.IskeepSiT());
        Setbuttevent(7, HandpaiFX.Self.IskeepTongHS());

    }
    void Setbuttevent(byte buttindex,bool iskedian)
    {
        Collider keycol = butt[buttindex].GetComponent<Collider>();
        UISlicedSprite keysp = butt[buttindex].FindChild("Background").GetComponent<UISlicedSprite>();
        // Unavailable buttons stay visible at alpha 80 of 255 with their collider off, so clicks
        // on them are not received.
        if (iskedian)
        {
            keycol.enabled = true;
            keysp.color = new Color32(255, 255, 255, 255);
        }
        else
        {
            keycol.enabled = false;
            keysp.color = new Color32(255, 255, 255, 80);
        }
    }
    /// <summary>
    /// 输了之后向前台反应
    /// </summary>
    /// <param name="paiCheck"></param>
    public void Losepaid(PaiCheckType paiCheck)
    {
        // Every hand card with the given check type returns to No_check, then the hand layout and
        // button availability are recomputed.
        foreach (var item in mypai)
        {
            if (item.PaiCheck == paiCheck)
            {
                item.PaiCheck = PaiCheckType.No_check;
            }
        }
        HandpaiFX.Self.FenX_mypai();
        JcButt();
    }
    /// <summary>
    /// 隐藏所有牌的选择标识
    /// </summary>
    public void Hidemypai()
    {
        foreach (var item in mypai)
        {
            item.PaiCheck = PaiCheckType.No_check;
        }
        // Unlike Losepaid, this also drops any pending pick and its type.
        Tmp_pai.Clear();
        tmppaitype = PaiType.PAIX_NULL;
    }
    /// <summary>
    ///牌组使用
    /// </summary>
    public void Paizupass(PaiCheckType paiCheck)
    {
        // PkHelp.Losepaizu gets the pending cards before their check type changes. The cards then
        // take paiCheck, FenX_mypai relays the hand, and the pending list is emptied.
        PkHelp.Self.Losepaizu(Tmp_pai);
        foreach (var item in Tmp_pai)
        {
            item.PaiCheck = paiCheck;
        }
        tmppaitype = PaiType.PAIX_NULL;
        HandpaiFX.Self.FenX_mypai();
        Tmp_pai.Clear();
        JcButt();
    }
    public List<Pk> Tmp_Pai
    {
        get { return Tmp_pai; }
        // The setter replaces the list object itself, so later picks go into whatever list was
        // assigned.
        set{Tmp_pai=value;}
    }

    List<Pk> mypai
    {
        // This reads through Handspai.Self on every access, so Handspai must have started before
        // any method using mypai runs.
        get {return Handspai.Self.Mypai; }
    }
    public void AddTmp_pai(Pk pk)
    {
        // Only free cards are added, and their check state stays unchanged, unlike AddLosetmp_pai.
        if (pk.PaiCheck == PaiCheckType.No_check)
        {
            Tmp_pai.Add(pk);
        }
    }
    /// <summary>
    /// Toggles a card: a free card is marked TIM_check and listed, and any other card goes back to
    /// No_check and is removed from the list if it was there. For example, a card already assigned
    /// to a row becomes free again.
    /// </summary>
    public void AddLosetmp_pai(Pk pk)
    {
        if (pk.PaiCheck == PaiCheckType.No_check)
        {
            pk.PaiCheck = PaiCheckType.TIM_check;
            Tmp_pai.Add(pk);
        }
        else
        {
            pk.PaiCheck = PaiCheckType.No_check;
            Tmp_pai.Remove(pk);
        }
    }
    void LoseTmp_pai()
    {
        // The reset happens only when something is pending, so on an empty list tmppaitype keeps
        // its value.
        if (Tmp_pai.Count > 0)
        {
            foreach (var item in Tmp_pai)
            {
                item.PaiCheck = PaiCheckType.No_check;
            }
            Tmp_pai.Clear();
            tmppaitype = PaiType.PAIX_NULL;
        }
    }
    void tonghs_click()
    {
        // Each type button first drops the previous pick, so at most one group is pending. It then
        // toggles the group's cards, which picks free cards and frees any that already carry a
        // check type.
        if (Tmp_pai.Count > 0)
        {
            LoseTmp_pai();
        }
        TongHS tonghs = HandpaiFX.Self.Find_tonghs();
        AddLosetmp_pai(tonghs.pai_1);
        AddLosetmp_pai(tonghs.pai_2);
        AddLosetmp_pai(tonghs.pai_3);
        AddLosetmp_pai(tonghs.pai_4);
        AddLosetmp_pai(tonghs.pai_5);
        tmppaitype = PaiType.PAIX_TONGHS;
    }
    void sit_click()
    {
        if (Tmp_pai.Count > 0)
        {
            LoseTmp_pai();
        }
        SiT sit = HandpaiFX.Self.Find_sit();
        AddLosetmp_pai(sit.pai_1);
        AddLosetmp_pai(sit.pai_2);
        AddLosetmp_pai(sit.pai_3);
        AddLosetmp_pai(sit.pai_4);
        tmppaitype = PaiType.PAIX_SHIT;
    }
    void hul_click()
    {
        if (Tmp_pai.Count > 0)
        {
            LoseTmp_pai();
        }
        HuL hul = HandpaiFX.Self.Find_hul();
        // A full house is toggled as its three-card group plus its pair.
        AddLosetmp_pai(hul.sant.pai_1);
        AddLosetmp_pai(hul.sant.pai_2);
        AddLosetmp_pai(hul.sant.pai_3);
        AddLosetmp_pai(hul.yid.pai_1);
        AddLosetmp_pai(hul.yid.pai_2);
        tmppaitype = PaiType.PAIX_HUL;
    }
    void tongh_click()
    {
        if (Tmp_pai.Count > 0)
        {
            LoseTmp_pai();
        }
        TongH tongh = HandpaiFX.Self.Find_tongh();
        AddLosetmp_pai(tongh.pai_1);
        AddLosetmp_pai(tongh.pai_2);
        AddLosetmp_pai(tongh.pai_3);
        AddLosetmp_pai(tongh.pai_4);
        AddLosetmp_pai(tongh.pai_5);
        tmppaitype = PaiType.PAIX_TONGH;
    }
    void sunz_click()
    {
        if (Tmp_pai.Count > 0)
        {
            LoseTmp_pai();
        }
        SunZ sunz = HandpaiFX.Self.Find_sunz();
        AddLosetmp_pai(sunz.pai_1);
        AddLosetmp_pai(sunz.pai_2);
        AddLosetmp_pai(sunz.pai_3);
        AddLosetmp_pai(sunz.pai_4);
        AddLosetmp_pai(sunz.pai_5);
        tmppaitype = PaiType.PAIX_SUNZ;
    }
    void sant_click()
    {
        if (Tmp_pai.Count > 0)
        {
            LoseTmp_pai();
        }
        SanT sant = HandpaiFX.Self.Find_sant();
        AddLosetmp_pai(sant.pai_1);
        AddLosetmp_pai(sant.pai_2);
        AddLosetmp_pai(sant.pai_3);
        tmppaitype = PaiType.PAIX_SANT;
    }
    void liangd_click()
    {
        if (Tmp_pai.Count > 0)
        {
            LoseTmp_pai();
        }
        LiangD liangd = HandpaiFX.Self.Find_liangd();
        AddLosetmp_pai(liangd.yid_1.pai_1);
        AddLosetmp_pai(liangd.yid_1.pai_2);
        AddLosetmp_pai(liangd.yid_2.pai_1);
        AddLosetmp_pai(liangd.yid_2.pai_2);
        tmppaitype = PaiType.PAIX_LIANGD;
    }
    void yid_click()
    {
        if (Tmp_pai.Count > 0)
        {
            LoseTmp_pai();
        }
        YiD yid = HandpaiFX.Self.Find_yid();
        AddLosetmp_pai(yid.pai_1);
        AddLosetmp_pai(yid.pai_2);
        tmppaitype = PaiType.PAIX_YID;
    }

    /// <summary>
    /// opt 1 and 2 choose the hint text, and any other value replays the current text. While a fade
    /// is running, further calls are ignored.
    /// </summary>
    public void Showtis(byte opt)
    {
        if (!isanim)
        {


            UILabel lb = tishi.FindChild("Label").GetComponent<UILabel>();
            if (opt == 1)
            {
                lb.text =GameString.cnString.PaiUnLuck;
            }
            else if (opt == 2)
            {
                lb.text = GameString.cnString.UnLagel;
            }
            // isanim is set right after starting the coroutine and is cleared when it ends. With
            // these arguments the label fades in over 0.4 s, holds 0.6 s, then fades out over 0.4
            // s.
            StartCoroutine(tishianim(lb,0.4f,0.6f));
            isanim = true;
        }
    }
     IEnumerator tishianim(UILabel label, float time,float waittime)
     {
         float val = 0;
         float smoothval = 0;
         float bTime = Time.time;
         while (val < time)
         {

             val = Time.time - bTime;
             smoothval = val / time;

             // alpha follows elapsed/time; 0.2 s into a 0.4 s fade gives Lerp(0, 255, 0.5) =
             // 127.5, cast to 127. The colour channels are read back as 0..1 values and scaled to
             // bytes, so RGB is kept and only alpha changes.
             byte alpha = (byte)Mathf.Lerp(0, 255, smoothval);
             label.bColor = new Color32((byte)(label.bColor.r * 255), (byte)(label.bColor.g * 255),
                                        (byte)(label.bColor.b * 255), alpha);
             label.eColor = new Color32((byte)(label.eColor.r * 255), (byte)(label.eColor.g * 255),
                                        (byte)(label.eColor.b * 255), alpha);
             label.effectColor = new Color32((byte)(label.effectColor.r * 255), (byte)(label.effectColor.g * 255),
                                             (byte)(label.effectColor.b * 255), alpha);
             // In a Unity coroutine, yielding a plain value rather than a yield instruction
             // resumes on the next frame.
             yield return 2;
         }
         yield return new WaitForSeconds(waittime);
         val = 0;
         smoothval = 0;
         bTime = Time.time;
         while (val < time)
         {

             val = Time.time - bTime;
             smoothval = val / time;

             byte alpha = (byte)Mathf.Lerp(255, 0, smoothval);
             label.bColor = new Color32((byte)(label.bColor.r * 255), (byte)(label.bColor.g * 255),
                                        (byte)(label.bColor.b * 255), alpha);
             label.eColor = new Color32((byte)(label.eColor.r * 255), (byte)(label.eColor.g * 255),
                                        (byte)(label.eColor.b * 255), alpha);
             label.effectColor = new Color32((byte)(label.effectColor.r * 255), (byte)(label.effectColor.g * 255),
                                             (byte)(label.effectColor.b * 255), alpha);
             yield return 2;
         }
         // Cleared only after the fade-out ends, so Showtis can start a new hint.
         isanim = false;

     }
   
  
   
}
