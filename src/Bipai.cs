/*
 * Drives the showdown of a three-lane hand round for each seat. SetPlayhandpai splits incoming
 * hands: special hands are displayed at once, and normal hands are loaded into the per-seat PaiZu
 * groups. Returnwhowin then ranks the normal hands lane by lane and stores the result in whichwin.
 * KeepSpePaiBiPai sorts the special-score records and starts totaani, which reveals the special
 * hands and then animates each lane's comparison. That comparison uses whichwin when seat 0 holds
 * a special hand, and otherwise the PaiDwin list passed in through SetBipaisj. SpecAnim later
 * plays the special-hand payouts, resets every seat and calls IPSuanfen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ClientSocket;

public class Bipai : PaiParameter
{
    /// <summary>
    /// Indexed directly by Playhandpai.playindex, so it needs an entry for every seat number that
    /// arrives; seat 0 is the local player and is handled apart in totaani.
    /// </summary>
    public PaiZu[] Allplaypai;
    /// <summary>
    /// Per-seat transforms used when a lane is moved out for comparison; indexed by playindex like
    /// Allplaypai.
    /// </summary>
    public Transform[] Chupaipos;
    /// <summary>
    /// Lane winners from the last Returnwhowin run, read by totaani to decide which groups are
    /// greyed; a round with no normal hands does not overwrite it.
    /// </summary>
    public WinPlay whichwin;

    /// <summary>
    /// Normal (spectype 0) hands of the current round in arrival order; Unspeindex holds their
    /// seats in that same order.
    /// </summary>
    private List<Playhandpai> UnSpecTypPai = new List<Playhandpai>();
    private List<byte> Unspeindex = new List<byte>();
    /// <summary>
    /// Hands with a nonzero spectype; totaani and specanim both walk this list to find each special
    /// seat.
    /// </summary>
    private List<Playhandpai> SpecPlayPai = new List<Playhandpai>();
    /// <summary>
    /// Server lane results, one PaiDwin per lane index; it is the caller's own list, not a copy.
    /// </summary>
    private List<PaiDwin> Bipaijs;
    /// <summary>
    /// Special payouts sorted by ascending loser count; specanim plays them in this order.
    /// </summary>
    private List<SpecDefen> allspecdefen = new List<SpecDefen>();
    /// <summary>
    /// True when seat 0 has a special hand; selects the comparison branch in totaani.
    /// </summary>
    private bool MySpecPai = false;

    public Bipai()
    { }

    private static Bipai self = null;
    public static Bipai Self
    {
        get
        {
            return self;
        }
    }

    /// <summary>
    /// The first instance to start becomes Self, and later instances leave it unchanged; other
    /// scripts reach this component through that static property.
    /// </summary>
    void Start()
    {
        if (self == null)
        {
            self = this;
        }
        GameString.Init(); 
    }

    /// <summary>
    /// 初始化牌组
    /// </summary>
    public void Init()
    {
        // Resets every PaiZu, then Handspai seats 0 to 3; specanim calls this at the end of a
        // round.
        foreach (PaiZu tmppai in Allplaypai)
        {
            tmppai.Init();
        }
        for (byte ii = 0; ii < 4; ii++)
        {
            Handspai.Self.Init(ii);
        }
    }

    /// <summary>
    /// 初始化组牌
    /// </summary>
    /// <param name="allplaypai"></param>
    public void SetPlayhandpai(List<Playhandpai> allplaypai)
    {
        // Each call starts a new round, so the lists and the flag are rebuilt here to keep an
        // earlier round's hands out of totaani and Returnwhowin.
        MySpecPai = false;
        UnSpecTypPai = new List<Playhandpai>();
        SpecPlayPai = new List<Playhandpai>();
        Unspeindex = new  List<byte>();
        foreach (Playhandpai tmp in allplaypai)
        {
            // A nonzero spectype marks a special hand, which is shown from its flattened cards and
            // never enters lane comparison.
            if (tmp.spectype > 0)
            {
                if (tmp.playindex == 0)
                {
                    //这是我有特殊牌
                    MySpecPai = true;
                }
                SpecPlayPai.Add(tmp);
                List<int> tmppailist = PackPai(tmp);
                UiShowSpe.Self.ShowSpeTypePai(tmp.playindex, tmppailist);
            }
            else
            {
                // A normal hand's lanes go into its seat's PaiZu, whose lane types and cards
                // Returnwhowin reads.
                Allplaypai[tmp.playindex].Setpaizu(tmp);
                UnSpecTypPai.Add(tmp);
                Unspeindex.Add(tmp.playindex);
            }
        }
        // Returnwhowin needs at least one normal seat; when there are none, whichwin keeps its
        // previous value.
        if (Unspeindex.Count > 0)
        {
            Returnwhowin();
        }
    }

    /// <summary>
    /// 把拍组扒成一组牌
    /// </summary>
    /// <param name="tmp"></param>
    /// <returns></returns>
    public List<int> PackPai(Playhandpai tmp)
    {
        // Joins the td, zd and wd lanes in that order, keeping each lane's own length, so callers
        // get one flat list with the td cards first.
        List<int> templist = new List<int>();
        foreach (int tdp in tmp.tdpai)
        {
            templist.Add(tdp);
        }
        foreach (int zdp in tmp.zdpai)
        {
            templist.Add(zdp);
        }
        foreach (int wdp in tmp.wdpai)
        {
            templist.Add(wdp);
        }
        return templist;
    }

    public void SetBipaisj(ref List<PaiDwin> bipaijs)
    {
        // After this, Bipaijs is the same list object as the argument, so later changes the caller
        // makes to it are visible in totaani.
        Bipaijs = new List<PaiDwin>();
        Bipaijs = bipaijs;
    }

    public void KeepSpePaiBiPai(List<SpecDefen> AllSpecDefen)
    {    
        allspecdefen = new List<SpecDefen>();
        int pailen = AllSpecDefen.Count;
        // Exchange sort by LoserNum, ascending and in place. Example: loser counts [3,1,2]. With
        // i=0, j=2 swaps to [2,1,3], then j=1 swaps to [1,2,3]. With i=1, nothing moves.
        for (int i =0 ;i<pailen; i++)
        {
            for (int j=pailen-1;j> i;j-- )
            {
                if (AllSpecDefen[i].LoserNum >AllSpecDefen[j].LoserNum)
                {
                     SpecDefen tmp = AllSpecDefen[i];
                     AllSpecDefen[i] = AllSpecDefen[j];
                     AllSpecDefen[j] = tmp;
                }
            }
        }
        // Keeps the caller's list itself, which the loop above has already reordered.
        allspecdefen = AllSpecDefen;
        TotaAnim();
    }

    private void TotaAnim()
    {
        StartCoroutine(totaani());
    }

    IEnumerator totaani()
    {
        // Waits 1 s, plays the comparison sound, fades the desk sound down, then after 1.5 s fades
        // it back up before any hand is revealed.
        yield return new WaitForSeconds(1.0f);     
        UIchupOk.Self.Hide();
        SoundHelper.Self.PlaySound("bipai", SoundType.deskSound);
        SoundHelper.Self.SetSmoothSound(SoundType.deskSound, 0f, 80);
        yield return new WaitForSeconds(1.5f);   
        SoundHelper.Self.SetSmoothSound(SoundType.deskSound, 1f, 5);

        List<Playhandpai> Nospecplay = new List<Playhandpai>();

        // Every hand in SpecPlayPai has spectype above zero, since SetPlayhandpai only adds those,
        // so this reveals each special seat.
        foreach (Playhandpai tmp in SpecPlayPai)
        {
            if (tmp.spectype > 0)
            {
                if (tmp.playindex == 0)
                {
                    // Seat 0's special hand is settled through Handspai. Other seats get the
                    // special display, a stamp animation on their child named play plus the seat
                    // number, and a Handspai reset.
                    Handspai.Self.SettleOther(tmp.playindex);
                }else{
                    Allplaypai[tmp.playindex].ShowSpecType();
                    // Requires a child transform named for each special seat other than 0, with an
                    // animation clip named bipaianim.
                    Transform paizutran = transform.FindChild("play" + tmp.playindex.ToString()).GetComponent<Transform>();
                    paizutran.animation.Play("bipaianim");
                    SoundHelper.Self.PlaySound("gaizhang", SoundType.deskSound);
                    Handspai.Self.Init(tmp.playindex);
                }
                uitypetishi.Self.ShowPlayType(tmp.playindex, tmp.spectype);       
            }
        }
        
        //把剩余玩家公布,按正常比牌处理
        foreach (Playhandpai tmp in UnSpecTypPai)
        {
            // Normal hands are copied into Nospecplay, which indexes them by position while the
            // comparison loops run.
            Nospecplay.Add(tmp);
            Handspai.Self.Init(tmp.playindex);
        }
        
        yield return new WaitForSeconds(1.2f);
        // With zero normal hands, the comparison is skipped; with one, its lanes are just
        // revealed; with more, each lane is compared in turn.
        byte leng = (byte)UnSpecTypPai.Count;
        if (leng == 1)
        {
            // Lanes 0 to 2 are revealed without movement, scoring or greying, since there is no
            // second hand to compare against.
            for (byte ij = 0; ij < 3; ij++)
            {
                //要是只剩一个玩家的情况下那么就那么直接扔一堆聚拢比牌
                Allplaypai[Nospecplay[0].playindex].Showpaid(ij);
            }
        }
        else if (leng > 1)
        {
            // This branch judges lanes with the locally computed whichwin; the else branch relies
            // on the server's Bipaijs results.
            if (MySpecPai)
            {
                for (byte jj = 0; jj < 3; jj++)
                {
                    //只有当有我的特殊牌的时候才能一对一比牌只要我没有特殊牌都聚拢一起比牌
                    SoundHelper.Self.PlaySound("fapai", SoundType.deskSound);
                    for (byte zz = 0; zz < leng; zz++)
                    {
                        Allplaypai[Nospecplay[zz].playindex].Showpaid(jj);
                        // The outward move uses the seat's Chupaipos and KeyPoint with a 0.3 s
                        // duration; the return below uses KeyPoint and the lane's own paitran slot
                        // with 0.15 s.
                        Allplaypai[Nospecplay[zz].playindex].MoveTo(jj, Chupaipos[Nospecplay[zz].playindex], KeyPoint[Nospecplay[zz].playindex], 0.3f);
                    }
                    yield return new WaitForSeconds(0.5f);
                    for (byte aa = 0; aa < leng; aa++)
                    {
                        UIbipai.Self.Showplaypdtype(Nospecplay[aa].playindex, jj, Allplaypai[Nospecplay[aa].playindex].Getpaitype(jj));
                    }
                    yield return new WaitForSeconds(1.5f);
                    for (byte zz = 0; zz < leng; zz++)
                    {
                        // Colour 1 is applied to every compared seat except the lane winner, so
                        // only the winner keeps its normal look.
                        if (Nospecplay[zz].playindex != whichwin.Returnwinindex(jj))
                        {
                            Allplaypai[Nospecplay[zz].playindex].SetpaizuColor(jj, 1);
                        }
                    }
                    yield return new WaitForSeconds(1.5f);
                    for (byte zz = 0; zz < leng; zz++)
                    {
                        // Posinit runs before the return move so each lane starts back from its
                        // comparison position.
                        Allplaypai[Nospecplay[zz].playindex].Posinit(jj);
                        Allplaypai[Nospecplay[zz].playindex].MoveTo(jj, KeyPoint[Nospecplay[zz].playindex], Allplaypai[Nospecplay[zz].playindex].paitran[jj], 0.15f);
                    }
                    UIbipai.Self.Hide();
                } 
            }
            else
            {
                // Seat 0 has no special hand here. For lane jj, entry tbX of Bipaijs[jj] pairs a
                // seat with its win flag and score change.
                for (byte jj = 0; jj < 3; jj++)
                {
                    SoundHelper.Self.PlaySound("fapai", SoundType.deskSound);
                    for (byte zz = 0; zz < leng; zz++)
                    {
                        Allplaypai[Nospecplay[zz].playindex].Showpaid(jj);
                        Allplaypai[Nospecplay[zz].playindex].MoveTo(jj, Chupaipos[Nospecplay[zz].playindex], KeyPoint[Nospecplay[zz].playindex], 0.3f);
                    }
                    yield return new WaitForSeconds(0.5f);
                    for (byte aa = 0; aa < leng; aa++)
                    {
                        UIbipai.Self.Showplaypdtype(Nospecplay[aa].playindex, jj, Allplaypai[Nospecplay[aa].playindex].Getpaitype(jj));
                    }
                    yield return new WaitForSeconds(0.5f);

                    // The entry count is read from Bipaijs[0] for every lane, so each lane's
                    // PaiDwin is expected to list the same number of seats.
                    for (byte tbX = 0; tbX < Bipaijs[0].playindex.Count; tbX++)  
                    {
                        UIbipai.Self.ShowPlaywin(Bipaijs[jj].playindex[tbX], Bipaijs[jj].win[tbX], Bipaijs[jj].defen[tbX]);
                        if (Bipaijs[jj].playindex[tbX] != whichwin.Returnwinindex(jj))
                        {
                            Allplaypai[Bipaijs[jj].playindex[tbX]].SetpaizuColor(jj, 1); 
                        }
                        // Seat 0 is greyed whenever another seat wins the lane; repeating this for
                        // each entry has the same effect each time.
                        if (whichwin.Returnwinindex(jj) != 0)
                        {
                            Allplaypai[0].SetpaizuColor(jj, 1);
                        }
                        yield return new WaitForSeconds(0.5f);
                    }
                    yield return new WaitForSeconds(1.5f);
                    // Seat 0's lane is returned first, then the lane of each seat listed in
                    // Bipaijs[0].
                    Allplaypai[0].Posinit(jj);
                    Allplaypai[0].MoveTo(jj, KeyPoint[0], Allplaypai[0].paitran[jj], 0.15f);
                    for (byte tbX = 0; tbX < Bipaijs[0].playindex.Count; tbX++)
                    {
                        Allplaypai[Bipaijs[0].playindex[tbX]].Posinit(jj);
                        Allplaypai[Bipaijs[0].playindex[tbX]].MoveTo(jj, KeyPoint[Bipaijs[0].playindex[tbX]], Allplaypai[Bipaijs[0].playindex[tbX]].paitran[jj], 0.15f);
                    }
                    yield return new WaitForSeconds(0.2f);
                    UIbipai.Self.Hide();
                    for (int i = 0; i < Bipaijs[0].playindex.Count; i++)
                    {
                        // Subtracting one turns a seat number into a record slot; for example,
                        // seat 3 is recorded in slot 2.
                        UIbipai.Self.ShowJiLu(jj, (byte)(Bipaijs[jj].playindex[i] - 1));
                    }
                    yield return new WaitForSeconds(1.0f);
                }
            }
        }
        yield return new WaitForSeconds(1.0f);
        // After every lane, control passes to UIdaQiang's animation.
        UIdaQiang.Self.DQani();
    }

    public void SpecAnim()
    {
        StartCoroutine(specanim());
    }

    IEnumerator specanim()
    {
        // For each payout, this hides the winner's cards and tips, shows the special type and
        // hand, and then shows the score popups.
        foreach (SpecDefen speitem in allspecdefen)
        {
            uitypetishi.Self.GetPaiAndHide(speitem.winindex);
            uitypetishi.Self.GetHideUpPlay();
            yield return new WaitForSeconds(0.1f);
            Allplaypai[speitem.winindex].Hide();
            Handspai.Self.Init(speitem.winindex);
            yield return new WaitForSeconds(0.5f);
            foreach (Playhandpai tmp in SpecPlayPai)
            {
                if (tmp.playindex == speitem.winindex)
                {
                    uitypetishi.Self.GetShowTypeIndex(tmp.playindex, tmp.spectype);
                }
            }

            UiShowSpe.Self.ShowPaiIndex(speitem.winindex);
            SoundHelper.Self.PlaySound("fapai", SoundType.deskSound);
            yield return new WaitForSeconds(1f);
            // A zero windefen skips the score popups, but the hand is still revealed.
            if (speitem.windefen != 0)
            {
                // Flag 1 marks the winner's amount and flag 0 each loser's. loserindex and
                // losercoin are read pairwise, so losercoin needs at least LoserNum entries.
                UIdaQiang.Self.ShowSpecDefen(speitem.winindex, 1, speitem.windefen);
                for (byte tmpindex = 0; tmpindex < speitem.LoserNum; tmpindex++)
                {
                    UIdaQiang.Self.ShowSpecDefen(speitem.loserindex[tmpindex], 0, speitem.losercoin[tmpindex]);
                }
                yield return new WaitForSeconds(1.5f);
                UIdaQiang.Self.OnlyHideDefen();
            }
            yield return new WaitForSeconds(1f);
        }
        yield return new WaitForSeconds(2f);
        uitypetishi.Self.Hide();
        UiShowSpe.Self.Hide();
        // The UI and all seats are reset through Init before IPSuanfen settles the round.
        UIbipai.Self.init();
        Self.Init();
        IPSuanfen.Self.Suanfen();
    }

    public WinPlay Returnwhowin()
    {
        // Each lane is judged the same way: find the top PaiType, keep only the seats holding it,
        // then break ties pairwise with PkHelp.
        WinPlay tmpwinplay = new WinPlay();
        PaiType tmptype = PaiType.PAIX_NULL;
        List<byte> tmpindex = new List<byte>();

        byte unspelang = (byte)this.Unspeindex.Count;
        for (byte jj = 0; jj < unspelang; jj++)
        {
            // This relies on PaiType's declared order ranking the hand types, with PAIX_NULL as
            // the starting floor.
            if (Allplaypai[Unspeindex[jj]].tdpaitype > tmptype)
            {
                tmptype = Allplaypai[Unspeindex[jj]].tdpaitype;
            }
        }
        // Keeps only the seats tied at the top type, in Unspeindex order.
        for (byte ii = 0; ii < unspelang; ii++)
        {
            //相同牌值放进表中 
            if (Allplaypai[Unspeindex[ii]].tdpaitype == tmptype)
            {
                tmpindex.Add(Unspeindex[ii]);
            }
        }
        // With no normal seats, tmpindex is empty, and reading tmpindex[0] below throws;
        // SetPlayhandpai only calls this when Unspeindex is non-empty.
        int paidleng = tmpindex.Count;
        if (paidleng == 1)
        {
            //单张肯定是第一个玩家
            tmpwinplay.tdpai_winplayindex = tmpindex[0];
        }
        else
        {
            // Tie-break: Cont_paizu(type, best, candidate) returning 2 makes the candidate the new
            // best. Example with tied seats [1,2,3]: comparing 1 with 2 gives 2, so seat 2 leads;
            // comparing 2 with 3 gives 1, so seat 2 wins.
            byte tmpiMaxIndex = 0;
            for (byte ii = 1; ii < paidleng; ii++)
            {
                int jg = PkHelp.Self.Cont_paizu(Allplaypai[tmpindex[tmpiMaxIndex]].tdpaitype,
                    Allplaypai[tmpindex[tmpiMaxIndex]].tdpai, Allplaypai[tmpindex[ii]].tdpai);
                if (jg == 1)
                {
                    //当前玩家小于比较玩家跳过
                    tmpiMaxIndex = tmpiMaxIndex;
                }
                else if (jg == 2)
                {
                    //比较玩家大于当前玩家查询下一个
                    tmpiMaxIndex = ii;
                }
                else if (jg == 3)
                {
                    //这个家伙太奇怪了两家玩家相同,小于下一家跳过
                    tmpiMaxIndex = tmpiMaxIndex;
                }
            }
            tmpwinplay.tdpai_winplayindex = tmpindex[tmpiMaxIndex];
        }

        //中道
        tmpindex.Clear();
        // The middle and tail lanes repeat the same three steps on the zd and wd fields.
        tmptype = PaiType.PAIX_NULL;
        for (byte ii = 0; ii < unspelang; ii++)
        {
            if (Allplaypai[Unspeindex[ii]].zdpaitype > tmptype)
            {
                tmptype = Allplaypai[Unspeindex[ii]].zdpaitype;
            }
        }
        for (byte ii = 0; ii < unspelang; ii++)
        {
            //相同牌值放进表中 
            if (Allplaypai[Unspeindex[ii]].zdpaitype == tmptype)
            {
                tmpindex.Add(Unspeindex[ii]);
            }
        }
        paidleng = tmpindex.Count;
        if (paidleng == 1)
        {
            //单张肯定是第一个玩家
            tmpwinplay.zdpai_winplayindex = tmpindex[0];
        }
        else
        {
            byte tmpiMaxIndex = 0;
            for (byte ii = 1; ii < paidleng; ii++)
            {
                int jg = PkHelp.Self.Cont_paizu(Allplaypai[tmpindex[tmpiMaxIndex]].zdpaitype,
                    Allplaypai[tmpindex[tmpiMaxIndex]].zdpai, Allplaypai[tmpindex[ii]].zdpai);
                if (jg == 1)
                {
                    //当前玩家小于比较玩家跳过
                    tmpiMaxIndex = tmpiMaxIndex;
                }
                else if (jg == 2)
                {
                    //比较玩家大于当前玩家查询下一个
                    tmpiMaxIndex = ii;
                }
                else if (jg == 3)
                {
                    //这个家伙太奇怪了两家玩家相同,小于下一家跳过
                    tmpiMaxIndex = tmpiMaxIndex;
                }
            }
            tmpwinplay.zdpai_winplayindex = tmpindex[tmpiMaxIndex];
        }

        //尾道
        tmpindex.Clear();
        tmptype = PaiType.PAIX_NULL;
        for (byte ii = 0; ii < unspelang; ii++)
        {
            if (Allplaypai[Unspeindex[ii]].wdpaitype > tmptype)
            {
                tmptype = Allplaypai[Unspeindex[ii]].wdpaitype;
            }
        }
        for (byte ii = 0; ii < unspelang; ii++)
        {
            //相同牌值放进表中 
            if (Allplaypai[Unspeindex[ii]].wdpaitype == tmptype)
            {
                tmpindex.Add(Unspeindex[ii]);
            }
        }
        paidleng = tmpindex.Count;
        if (paidleng == 1)
        {
            //单张肯定是第一个玩家
            tmpwinplay.wdpai_winplayindex = tmpindex[0];
        }
        else
        {
            byte tmpiMaxIndex = 0;
            for (byte ii = 1; ii < paidleng; ii++)
            {
                int jg = PkHelp.Self.Cont_paizu(Allplaypai[tmpindex[tmpiMaxIndex]].wdpaitype,
                    Allplaypai[tmpindex[tmpiMaxIndex]].wdpai, Allplaypai[tmpindex[ii]].wdpai);
                if (jg == 1)
                {
                    //当前玩家小于比较玩家跳过
                    tmpiMaxIndex = tmpiMaxIndex;
                }
                else if (jg == 2)
                {
                    //比较玩家大于当前玩家查询下一个
                    tmpiMaxIndex = ii;
                }
                else if (jg == 3)
                {
                    //这个家伙太奇怪了两家玩家相同,小于下一家跳过
                    tmpiMaxIndex = tmpiMaxIndex;
                }
            }
            tmpwinplay.wdpai_winplayindex = tmpindex[tmpiMaxIndex];
        }
        // The result is stored as well as returned, so totaani can use it later without the caller
        // keeping it.
        whichwin = tmpwinplay;
        return tmpwinplay;
    }
}

/// <summary>
/// Winning seat for each lane, as filled in by Bipai.Returnwhowin.
/// </summary>
public class WinPlay
{
    public byte tdpai_winplayindex;
    public byte zdpai_winplayindex;
    public byte wdpai_winplayindex;

    public WinPlay()
    { }

    /// <summary>
    /// Maps lanes 0, 1 and 2 to their winning seat; any other lane returns 0, which looks the same
    /// as seat 0.
    /// </summary>
    public byte Returnwinindex(byte i)
    {
        byte winindex = 0;
        switch (i)
        {
            case 0:
                winindex = tdpai_winplayindex;
                break;
            case 1:
                winindex = zdpai_winplayindex;
                break;
            case 2:
                winindex = wdpai_winplayindex;
                break;
            default:
                break;
        }
        return winindex;
    }

}

/// <summary>
/// 一组玩家的全部的牌
/// </summary>
public class Playhandpai
{
    public byte playindex;          //当前玩家组合牌所在位置
    public long spectype;            //特殊牌类型
    public PaiType tdpaitype;
    public PaiType zdpaitype;
    public PaiType wdpaitype;
    /// <summary>
    /// Card values for each lane, kept as ints; PackPai joins them in the order td, zd, wd.
    /// </summary>
    public List<int> tdpai = new List<int>();    
    public List<int> zdpai = new List<int>();    
    public List<int> wdpai = new List<int>();    
}

/// <summary>
/// One lane's server result held as parallel lists: entry k of playindex, win and defen all
/// describe the same seat.
/// </summary>
public class PaiDwin
{
    public PaiCheckType paitype;
    public List<byte> playindex = new List<byte>();     //表示因为有相同牌值的两个玩家
    public List<byte> win = new List<byte>();           //表示胜败 0:空 1:有
    public List<int> defen = new List<int>();       //表示在这轮两个玩家的分数转移
    public PaiDwin()
    { }

    public void Order()
    {
        // Sorts by seat descending and swaps all three lists together. Example: seats [1,3,2]
        // become [3,2,1], each seat keeping its own win and defen. win and defen must be at least
        // as long as playindex.
        int paidleng = playindex.Count;
        for (int i = 0; i < paidleng; i++)
        {
            for (int j = paidleng - 1; j > i; j--)
            {
                if (playindex[i] < playindex[j])
                {
                    //只要index小于比较index那么3个数组都做交换
                    int tmp = playindex[i];
                    playindex[i] = playindex[j];
                    playindex[j] = (byte)tmp;
                    tmp = win[i];
                    win[i] = win[j];
                    win[j] = (byte)tmp;
                    tmp = defen[i];
                    defen[i] = defen[j];
                    defen[j] = tmp;
                }
            }
        }
    }
}
