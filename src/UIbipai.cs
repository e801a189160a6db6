/*
 * Displays the comparison stage of a hand split into rows 0, 1 and 2. Per player it shows each
 * row's hand-type sprite with an animation, a win or loss marker with points, and a score record
 * of three rows for each of three players. Allplay and Allwin come from the inspector, while Start
 * builds AllplayJf from Jiludefen/play_1..play_3/pai_0..pai_2. ShowPlaywin writes into the record
 * at a per-player cursor in pai_index and then advances it, so rows fill in call order until init
 * resets the cursors. ShowJiLu then reveals the filled rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIbipai : MonoBehaviour 
{

    public Transform[] Allplay;
    public Transform[] Allwin;
    /// <summary>
    /// Indexed as [player-1][row]: record players 1..3 map to slots 0..2, and each slot holds rows
    /// 0..2.
    /// </summary>
    List<Transform>[] AllplayJf =new List<Transform>[3];
    /// <summary>
    /// Next record row to fill for each of the three record players; ShowPlaywin advances it and
    /// init resets it to 0.
    /// </summary>
    byte[] pai_index = new byte[3];
    Color32 win_ecol = new Color32(130, 46, 1, 255);
    Color32 win_bcol = new Color32(130, 46, 1, 255);
    Color32 win_efcol = new Color32(226, 204, 0, 255);
    Color32 los_ecol = new Color32(41, 91, 8, 255);
    Color32 los_bcol = new Color32(41, 91, 8, 255);
    Color32 los_efcol = new Color32(140, 215, 91, 255);
    /// <summary>
    /// Grey used for record labels on both wins and losses.
    /// </summary>
    Color32 yans = new Color32(152, 152, 152, 255);
    private static UIbipai self = null;
    public static UIbipai Self { get { return self; } }    
    void Start() 
    {
        if (self == null) 
        {
            self = this;
        }


        string key1 = "play_";
        string key2 = "pai_";
        Transform jfdfen = transform.FindChild("Jiludefen");
        Transform tJfdfen;
        // i runs 1..3 to match the play_ child names, and each list is stored at i-1.
        for (int i = 1; i < 4; i++)
        {
            AllplayJf[i - 1] = new List<Transform>();
            tJfdfen = jfdfen.FindChild(key1 + i);
            for (int j = 0; j < 3; j++)
            {
                AllplayJf[i - 1].Add(tJfdfen.FindChild(key2 + j));
            }
        }
        init();
        // Record rows are hidden only here at startup; init hides Allplay and Allwin but leaves
        // the record rows as they are.
        Hide_jifen();
    }
    public void init()
    {
        Hide();
        for (int i = 0; i < 3; i++)
        {
            pai_index[i] = 0;
        }
    }


    public void Hide_jifen()
    {
        foreach (var item in AllplayJf)
        {
            foreach (var i in item)
            {
                i.gameObject.SetActiveRecursively(false);
            }
        }
    }
    public void Hide()
    {
        foreach (var item in Allplay)
        {
            item.gameObject.SetActiveRecursively(false);
        }
        foreach (var item in Allwin)
        {
            item.gameObject.SetActiveRecursively(false);
        }
    }
    /// <summary>
    /// 显示牌型
    /// </summary>
    /// <param name="playindex"></param>
    /// <param name="paiindex">0头墩 1中墩 2尾墩</param>
    /// <param name="paitype"></param>
    public void Showplaypdtype(byte playindex,byte paiindex, PaiType paitype)
    {
        // The whole player panel is activated, then all four special effects are switched off so
        // that only the one matching this call can show.
        Allplay[playindex].gameObject.SetActiveRecursively(true);

        Transform hulu = Allplay[playindex].FindChild("hulu_all").GetComponent<Transform>();
        Transform sansha = Allplay[playindex].FindChild("sansha_all").GetComponent<Transform>();
        Transform lansid = Allplay[playindex].FindChild("sitiao").GetComponent<Transform>();
        Transform tonghs = Allplay[playindex].FindChild("tonghuashun_all").GetComponent<Transform>();

        hulu.gameObject.SetActiveRecursively(false);
        sansha.gameObject.SetActiveRecursively(false);
        lansid.gameObject.SetActiveRecursively(false);
        tonghs.gameObject.SetActiveRecursively(false);
        UISlicedSprite ss = Allplay[playindex].FindChild("paitype").GetComponent<UISlicedSprite>();
        // Getpaitype falls back to P_SanP for types it does not map.
        ss.spriteName = Getpaitype(paiindex, paitype);
        switch (paitype)
        {
            case PaiType.PAIX_SANP:
            case PaiType.PAIX_YID:
            case PaiType.PAIX_LIANGD:
            case PaiType.PAIX_SANT:
            case PaiType.PAIX_SUNZ:
            case PaiType.PAIX_TONGH:
                // Three of a kind in row 0 gets the sansha effect, animation and sound. The same
                // type in rows 1 or 2, and every other plain type, only plays pt_type; for example
                // PAIX_SANT with paiindex 2 plays pt_type.
                if (paitype == PaiType.PAIX_SANT && paiindex == 0)
                {
                    sansha.gameObject.SetActiveRecursively(true);
                    Allplay[playindex].animation.Play("sansha");
                    SoundHelper.Self.PlaySound("paiefect", SoundType.effectSound);
                }
                else
                {
                    Allplay[playindex].animation.Play("pt_type");
                }
                break;
            case PaiType.PAIX_TONGHS:
                tonghs.gameObject.SetActiveRecursively(true);
                Allplay[playindex].animation.Play("tonghuashun");
               SoundHelper.Self.PlaySound("paiefect", SoundType.effectSound);
                break;
            case PaiType.PAIX_SHIT:
                lansid.gameObject.SetActiveRecursively(true);
                Allplay[playindex].animation.Play("sitiao");
               SoundHelper.Self.PlaySound("paiefect", SoundType.effectSound);
                break;
            case PaiType.PAIX_HUL:
                hulu.gameObject.SetActiveRecursively(true);
                Allplay[playindex].animation.Play("hulu");
               SoundHelper.Self.PlaySound("paiefect", SoundType.effectSound);
                break;
            // Unlisted types keep the panel and sprite set above but get no animation or sound.
            default:
                break;
        }
    }
    public string Getpaitype(byte paiindex, PaiType paitype)
    {
        string sname = "P_SanP";
        switch (paitype)
        {
            case PaiType.PAIX_TONGHS:
                sname = "P_TongHS";
                break;
            case PaiType.PAIX_SHIT:
                sname = "P_SiT";
                break;
            case PaiType.PAIX_HUL:
                sname = "P_HuL";
                break;
            case PaiType.PAIX_TONGH:
                sname = "P_TongH";
                break;
            case PaiType.PAIX_SUNZ:
                sname = "P_SunZ";
                break;
            case PaiType.PAIX_SANT:
                // Row 0 three of a kind uses its own sprite, matching the sansha effect chosen in
                // Showplaypdtype.
                if (paiindex == 0)
                {
                    sname = "P_SanS";
                }
                else
                {
                    sname = "P_SanT";
                }
                break;
            case PaiType.PAIX_LIANGD:
                sname = "P_LiangD";
                break;
            case PaiType.PAIX_YID:
                sname = "P_YiD";
                break;
            case PaiType.PAIX_SANP:
                sname = "P_SanP";
                break;
            default:
                break;
        }
        return sname;
    }
    /// <summary>
    /// 显示玩家的头墩哑墩尾墩胜负
    /// </summary>
    /// <param name="playindex"></param>
    public void ShowPlaywin(byte playindex,byte win,int defen)
    {
        Allwin[playindex].gameObject.SetActiveRecursively(true);
        UISlicedSprite backsp = Allwin[playindex].FindChild("back").GetComponent<UISlicedSprite>();
        UILabel label1 = Allwin[playindex].FindChild("win").GetComponent<UILabel>();
        UISlicedSprite backsp2 = AllplayJf[playindex - 1][pai_index[playindex - 1]].FindChild("back").GetComponent<UISlicedSprite>();
        UILabel label2 = AllplayJf[playindex - 1][pai_index[playindex - 1]].FindChild("win").GetComponent<UILabel>();
        // win 0 is a loss and any non-zero value is a win. defen follows the sign, so a loss of 5
        // shows -5 in both the marker and the record.
        if (win == 0)
        {
            backsp.spriteName = "lose_button";
            backsp2.spriteName = "lose_button";
            label1.text = "-" + defen;
            label1.eColor =  los_ecol;
            label1.bColor = los_bcol;
            label1.effectColor = los_efcol;
            label2.text = "-" + defen;
            label2.eColor = yans;
            label2.bColor = yans;
            SoundHelper.Self.PlaySound("lose", SoundType.uiSound);
        }
        else 
        {
            backsp.spriteName = "win_button";
            backsp2.spriteName = "win_button";
            label1.text = "+" + defen;
            label1.eColor = win_ecol;
            label1.bColor = win_bcol;
            label1.effectColor = win_efcol;
            label2.text = "+" + defen;
            label2.eColor = yans;
            label2.bColor = yans;
            SoundHelper.Self.PlaySound("win", SoundType.uiSound);
        }
        // Advancing the cursor makes successive calls for one player fill record rows 0, 1 and 2
        // in order.
        pai_index[playindex-1]++;
    }
    /// <summary>
    /// 显示本局的积分信息
    /// </summary>
    /// <param name="paid_index"></param>
    public void ShowJiLu(int paid_index)
    {
        // Reveals the same row for all three record players.
        for (int i = 0; i < 3; i++)
        {
            AllplayJf[i][paid_index].gameObject.SetActiveRecursively(true);
        }
    }
    /// <summary>
    /// Unlike the overload above, playindex here indexes AllplayJf directly, with no minus one.
    /// </summary>
    public void ShowJiLu(int pai_index,byte playindex)
    {
        AllplayJf[playindex][pai_index].gameObject.SetActiveRecursively(true);
    }
}
