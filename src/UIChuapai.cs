/*
 * Lets the player arrange a 13-card hand into a 3-card head row and two 5-card rows, the middle
 * and the tail. The player's chosen cards arrive in UIbuttopt.Self.Tmp_Pai. A row button runs that
 * row's check, which compares the new row's PaiType with the rows already filled. On success the
 * card values are copied into the row's display slots, UIbuttopt is told the row passed, and that
 * row's fill button is swapped for its cancel button. autochupai then fills the last row with
 * whatever cards are left. The confirm button sends all three rows through GameMsg, and a special
 * hand can be sent as a whole instead.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 单独轮次操作类
/// </summary>
public class UIChuapai : MonoBehaviour {
	/// <summary>
	/// keytran[0] holds the "Chupai" row display. butt[0..2] are the fill buttons for the head,
	/// middle and tail rows, and butt[3..5] are the matching cancel buttons. rightbutt[0] is the
	/// special-hand button.
	/// </summary>
	public Transform[] keytran;
	public Transform[] butt;
	public Transform[] rightbutt;
	/// <summary>
	/// 头道牌型
	/// </summary>
	PaiType tdpaitype;
	/// <summary>
	/// 特殊牌情况 只有第一轮需要取到
	/// </summary>
    long Specpaitype = 0;
	/// <summary>
	/// 中道牌型
	/// </summary>
	PaiType zdpaitype;
	/// <summary>
	/// 尾道牌型
	/// </summary>
	PaiType wdpaitype;
	
	/// <summary>
	/// Display slots built in Start: 3 for the head and 5 each for the middle and tail. Their
	/// values are what is sent to the server.
	/// </summary>
	List<Pk> UI_tdpai = new List<Pk>();
	List<Pk> UI_zdpai = new List<Pk>();
	List<Pk> UI_wdpai = new List<Pk>();
	
    /// <summary>
    /// 用来存储特殊牌提示
    /// </summary>
    UILabel SpecText;
    /// <summary>
    /// 剩余五张牌是否配到中道
    /// </summary>
    bool IsZd_pai;

	private static UIChuapai self = null;
	public static UIChuapai Self { get { return self; } }
	void Start () {
		if(self == null)
			self = this;
		Transform daotran;
		Transform pais;
		Transform pai;
		string chupainame = "Chupai_";
		string paisprite = "UI_puke_";
		daotran = keytran[0].FindChild("Chupai");
		SpecText = rightbutt[0].FindChild("Label").GetComponent<UILabel>();
		// Row 0 breaks after slot 2, so the head row gets only three slots.
		for (int i = 0; i < 3; i++)
		{
			pais = daotran.FindChild(chupainame + i);
			for (int j = 0; j < 5; j++)
			{
				if(i == 0 && j > 2)
				{
					break;
				}
				pai = pais.FindChild(paisprite + j);
                Pk pk = pai.GetComponent<Pk>();
                pk.Visible = false;
                if(i == 0)
				{
                    UI_tdpai.Add(pk);
				}
				else if(i == 1)
				{
                    UI_zdpai.Add(pk);
				}
				else
				{
                    UI_wdpai.Add(pk);
				}
			}
		}
		Hide();
		
	}
    /// <summary>
    /// 用来判断特殊牌，并进行相关显示
    /// </summary>
    /// <param name="Spectype">特殊牌类型</param>
    public void GetIsSpecPai(long Spectype)
    {
        // Show hides rightbutt[0], so the special button is turned back on only after Show has
        // run.
        Show();
        Specpaitype = Spectype;
        rightbutt[0].gameObject.SetActiveRecursively(true);
        UISlicedSprite rightbuttsprite = rightbutt[0].FindChild("Background").GetComponent<UISlicedSprite>();
        Collider myzc = rightbutt[0].GetComponent<Collider>();
        // A positive code enables the button's collider and shows the name of the special hand in
        // red. Otherwise the button is greyed out and cannot be clicked.
        if (Spectype > 0)
        {
            myzc.enabled = true;
            rightbuttsprite.spriteName = "specbutt";
            PaiType specretype = SpeciaPaitype.GetSpecPaitype(Spectype);
            SpecText.text = SpeciaPaitype.RetSpeText(specretype);
            SpecText.effectColor = new Color32(255, 0, 0, 255);
        }
        else
        {
            myzc.enabled = false;
            rightbuttsprite.spriteName = "unspe";
            SpecText.text = GameString.cnString.NoSpecPai;
            SpecText.effectColor = new Color32(60, 60, 60, 255);
        }
    }
	/// <summary>
	/// 初始化
	/// </summary>
	public void init(){
		// Resets only the row types and hides the cards; the buttons and IsZd_pai keep their
		// state.
		Hide_pai();
		tdpaitype = PaiType.PAIX_NULL;
		zdpaitype = PaiType.PAIX_NULL;
		wdpaitype = PaiType.PAIX_NULL;
	}
	/// <summary>
	/// 隐藏牌
	/// </summary>
	void Hide_pai(){
        foreach (Pk td in UI_tdpai)
        {
            td.Visible = false;
        }
        foreach (Pk zd in UI_zdpai)
        {
            zd.Visible = false;
        }
        foreach (Pk wd in UI_wdpai)
        {
            wd.Visible = false;
        }
	}

	public void Hide(){
		foreach (Transform tran in keytran) {
			tran.gameObject.SetActiveRecursively(false);
				}
		
	}
	public void Show(){
		foreach(Transform tran in keytran)  
			{
			tran.gameObject.SetActiveRecursively(true);
		}
        Hide_pai();
        rightbutt[0].gameObject.SetActiveRecursively(false);
        Show_butt();
	}
	private void Show_butt(){
		butt[0].gameObject.SetActiveRecursively(true);
		butt[1].gameObject.SetActiveRecursively(true);
		butt[2].gameObject.SetActiveRecursively(true);
		butt[3].gameObject.SetActiveRecursively(false);
		butt[4].gameObject.SetActiveRecursively(false);
		butt[5].gameObject.SetActiveRecursively(false);
	}
	/// <summary>
	/// 头道配上牌
	/// </summary>
	public void tdbutt_click(){
        // tpai is the same list object as UIbuttopt's Tmp_Pai, not a copy.
        List<Pk> tpai = UIbuttopt.Self.Tmp_Pai;
        bool ret = false;
		ret = td_check(ref tpai);
		if(ret){
			int i = 0;
            foreach (Pk pk in tpai)
            {
                // td_check has already required exactly three cards, so i stays within the three
                // head slots.
                UI_tdpai[i].RealVal =pk.RealVal ;
                UI_tdpai[i].Visible = true;
                i++;
            }
            UIbuttopt.Self.Paizupass(PaiCheckType.TD_check);
			butt[0].gameObject.SetActiveRecursively(false);
			butt[3].gameObject.SetActiveRecursively(true);
            // After the head is placed, autochupai may fill a remaining 5-card row automatically.
            autochupai();
		}
		else{
			// The check assigns tdpaitype before it decides, so a rejected row must be reset here.
			tdpaitype = PaiType.PAIX_NULL;
			UIbuttopt.Self.Showtis(1);
		}
	}
	/// <summary>
	/// 取消对牌
	/// </summary>
	public void No_tdbutt_click(){
        foreach (Pk pk in UI_tdpai)
        {
            pk.Visible = false;
        }
		tdpaitype = PaiType.PAIX_NULL;
		UIbuttopt.Self.Losepaid(PaiCheckType.TD_check);
		butt[0].gameObject.SetActiveRecursively(true);
		butt[3].gameObject.SetActiveRecursively(false);
	}
	/// <summary>
	/// 头道牌型验证
	/// </summary>
	/// <returns>通过与否</returns>
    bool td_check(ref List<Pk> tmp_pai)
	{
        bool flag = false;
        // The head must rank below the filled 5-card row. On a tie, the row is accepted only when
        // Cont_paizu returns 2. If the middle row is filled, only the middle is compared; the tail
        // counts only while the middle is empty.
        if (tmp_pai.Count == 3)
        {
            tdpaitype = PkHelp.Self.Get_paitype(ref tmp_pai);
            if (zdpaitype == PaiType.PAIX_NULL && wdpaitype == PaiType.PAIX_NULL)
            {
                flag = true;
            }
            else if (zdpaitype != PaiType.PAIX_NULL)
            {
                if (tdpaitype < zdpaitype)
                {
                    flag = true;
                }
                else if (tdpaitype == zdpaitype)
                {
                    if (PkHelp.Self.Cont_paizu(tdpaitype, tmp_pai, UI_zdpai) == 2)
                    {
                        flag = true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else if (wdpaitype != PaiType.PAIX_NULL)
            {
                if (tdpaitype < wdpaitype)
                {
                    flag = true;
                }
                else if (tdpaitype == wdpaitype)
                {
                    if (PkHelp.Self.Cont_paizu(tdpaitype, tmp_pai, UI_wdpai) == 2)
                    {
                        flag = true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }
        else
        {
            return false;
        }
		return flag;
	}
    /// <summary>
    /// 自动配置剩余的牌
    /// </summary>
    private void autochupai()
    {
        // Counts the hand cards not yet placed in any row. Exactly 3 or 5 left means only one row
        // can still take them, so all of them are pushed into Tmp_Pai.
        List<Pk> tpai = new List<Pk>();
        foreach (Pk k in Handspai.Self.Mypai)
        {
            if (k.PaiCheck == PaiCheckType.No_check)
            {
                tpai.Add(k);
            }
        }
        if (tpai.Count == 5 || tpai.Count == 3)
        {
            foreach (Pk k in tpai)
            {
                UIbuttopt.Self.AddTmp_pai(k);
            }
        }
        // The row clicks call back into this method, so the rows chain. For example, with the head
        // and middle placed, 5 cards remain and go to the tail, then 0 remain and the chain stops.
        int paicount = UIbuttopt.Self.Tmp_Pai.Count;
        switch (paicount)
        {
            case 3:
                tdbutt_click();
                break;
            case 5:
                // IsZd_pai tells which 5-card row is still empty: filling a row points it at the
                // other one, cancelling a row points it at that row.
                if (IsZd_pai)
                {
                    zdbutt_click();
                }
                else
                {
                    wdbutt_click();
                }
                break;
            default:
                break;
        }
        // Tmp_Pai is emptied after every attempt, whether or not a row was filled.
        UIbuttopt.Self.Tmp_Pai.Clear ();
    }
    /// <summary>
    /// 中道配牌
    /// </summary>
	public void zdbutt_click(){
        List<Pk> tpai = UIbuttopt.Self.Tmp_Pai ;
        bool ret = false;
        ret = zd_check(ref tpai);
		if(ret){
			int i = 0;
			foreach(Pk pk in tpai){
				UI_zdpai[i].RealVal = pk.RealVal ;
				UI_zdpai[i].Visible = true;
				i++;
			}
            UIbuttopt.Self.Paizupass(PaiCheckType.ZD_check);
			butt[1].gameObject.SetActiveRecursively(false);
			butt[4].gameObject.SetActiveRecursively(true);
            // The middle is now full, so the next automatic 5-card fill targets the tail.
            IsZd_pai = false;
			autochupai();
		}
		else{
			zdpaitype = PaiType.PAIX_NULL;
			UIbuttopt.Self.Showtis(1);
		}
	}
    public void No_zdbutt_click()
    {
        foreach (Pk pk in UI_zdpai)
        {
            pk.Visible = false;
        }
        zdpaitype = PaiType.PAIX_NULL;
        UIbuttopt.Self.Losepaid(PaiCheckType.ZD_check);
        butt[1].gameObject.SetActiveRecursively(true);
        butt[4].gameObject.SetActiveRecursively(false);
        // Cancelling the middle makes it the row the next automatic fill takes.
        IsZd_pai = true;
    }
    /// <summary>
    /// 中道牌型验证
    /// </summary>
    /// <returns>返回验证是否通过</returns>
    bool zd_check(ref List<Pk> tmp_pai)
    {
        bool flag = false;
		if(tmp_pai.Count == 5){
			zdpaitype = PkHelp.Self.Get_paitype(ref tmp_pai);
			if(tdpaitype == PaiType.PAIX_NULL && wdpaitype == PaiType.PAIX_NULL){
				flag = true;
			}
			else{
				// With both other rows filled, the order head <= middle <= tail must hold. A tie
				// with the head needs Cont_paizu to return 2, and a tie with the tail is rejected
				// only when Cont_paizu returns 3.
				if(tdpaitype != PaiType.PAIX_NULL && wdpaitype != PaiType.PAIX_NULL){
					//头道不为空 并且尾道不为空
					if(tdpaitype <= zdpaitype && zdpaitype <= wdpaitype){
						flag = true;
						if(tdpaitype == zdpaitype){
							if(PkHelp.Self.Cont_paizu(zdpaitype,UI_tdpai,tmp_pai) == 2){
								flag = true;
							}
							else{
								return false;
							}
						}
						if(zdpaitype == wdpaitype){
							if(PkHelp.Self.Cont_paizu(zdpaitype,tmp_pai,UI_wdpai) != 3){
								flag = true;
							}
							else{
								return false;
							}
						}
						return flag;
					}
					else{
						return false;
					}
				}
				else if (tdpaitype != PaiType.PAIX_NULL){
					if(tdpaitype < zdpaitype){
						flag = true;
					}
					else if(tdpaitype == zdpaitype){
						if(PkHelp.Self.Cont_paizu(zdpaitype,UI_tdpai,tmp_pai) == 2){
							flag = true;
						}
						else{
							return false;
						}
					}
					else{
						return false;
					}
				}
				else if(wdpaitype != PaiType.PAIX_NULL){
					if(zdpaitype < wdpaitype){
						flag = true;
					}
					else if(zdpaitype == wdpaitype){
						if(PkHelp.Self.Cont_paizu(zdpaitype,tmp_pai,UI_wdpai) != 3){
							flag = true;
						}
						else{
							return false;
						}
					}
					else{
						return false;
					}
				}
			}
		}
		else{
			return false;
		}
		return flag;
    }
    /// <summary>
    /// 尾道配牌
    /// </summary>
	public void wdbutt_click(){
        List<Pk> tpai = UIbuttopt.Self.Tmp_Pai ;
        bool ret = false;
		ret = wd_check(ref tpai);
		if(ret){
			int i = 0;
			foreach(Pk pk in tpai){
				UI_wdpai[i].RealVal = pk.RealVal ;
				UI_wdpai[i].Visible = true;
				i++;
			}
            UIbuttopt.Self.Paizupass(PaiCheckType.WD_check);
			butt[2].gameObject.SetActiveRecursively(false);
			butt[5].gameObject.SetActiveRecursively(true);
            // The tail is now full, so a later automatic 5-card fill goes to the middle.
            IsZd_pai = true;
            autochupai();
		}
		else{
			wdpaitype = PaiType.PAIX_NULL;
			UIbuttopt.Self.Showtis(1);
		}
	}
    public void No_wdbutt_click()
    {
        foreach (Pk pk in UI_wdpai)
        {
            pk.Visible = false;
        }
        wdpaitype = PaiType.PAIX_NULL;
        UIbuttopt.Self.Losepaid(PaiCheckType.WD_check);
        butt[2].gameObject.SetActiveRecursively(true);
        butt[5].gameObject.SetActiveRecursively(false);
        IsZd_pai = false;
    }
    /// <summary>
    /// 尾道牌型验证
    /// </summary>
    /// <returns></returns>
    bool wd_check(ref List<Pk> tmp_pai)
    {
        bool flag = false;
        if (tmp_pai.Count == 5)
        {
            wdpaitype = PkHelp.Self.Get_paitype(ref tmp_pai);
            if (tdpaitype == PaiType.PAIX_NULL && zdpaitype == PaiType.PAIX_NULL)
            {
                flag = true;
            }
            else if (zdpaitype != PaiType.PAIX_NULL)
            {
                if (zdpaitype < wdpaitype)
                {
                    flag = true;
                }
                else if (zdpaitype == wdpaitype)
                {
                    if (PkHelp.Self.Cont_paizu(wdpaitype, UI_zdpai, tmp_pai) != 3)
                    {
                        flag = true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else if (tdpaitype != PaiType.PAIX_NULL)
            {
                if (tdpaitype < wdpaitype)
                {
                    flag = true;
                }
                else if (tdpaitype == wdpaitype)
                {
                    if (PkHelp.Self.Cont_paizu(wdpaitype, UI_tdpai, tmp_pai) == 2)
                    {
                        flag = true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }
        else
        {
            return false;
        }
        return flag;
    }

    /// <summary>
    /// 确认出牌
    /// </summary>
	public void chupai_click(){
        // Marks this round as a normal submission; SpecButtClick sets the flag to true instead.
        Handspai.Self.currlunspec = false;
		// All three rows must have a type; otherwise tip 2 is shown and nothing is sent.
		if(tdpaitype != PaiType.PAIX_NULL && zdpaitype != PaiType.PAIX_NULL && wdpaitype != PaiType.PAIX_NULL){
			//可以发送请求
            GameMsg.Self.SendMsg_4_21(0, tdpaitype, UI_tdpai, zdpaitype, UI_zdpai, wdpaitype, UI_wdpai);

		}
		else
        {
            UIbuttopt.Self.Showtis(2);
        }
	}
    /// <summary>
    /// 取消所有已经配的牌
    /// </summary>
    public  void No_losepai()
    {
        // Each cancel sets IsZd_pai, and the tail cancel runs last, so IsZd_pai ends up false.
        No_tdbutt_click ();
        No_zdbutt_click();
        No_wdbutt_click();
        UIbuttopt.Self.Hidemypai();
    }
    /// <summary>
    /// 在特殊牌底下的特殊出牌处理
    /// </summary>
    private void SpecButtClick()
    {
        // Clears every placed row first, then copies the special hand straight into the slots
        // without any row checks.
        No_losepai();
        PaiType specpaitype = SpeciaPaitype.GetSpecPaitype(Specpaitype);
        long spectype = SpeciaPaitype.PostServer(specpaitype);
        List<Pk> Spectypepais = HandpaiFX.Self.be_spec_pai;
        Handspai.Self.currlunspec = true;
       // Cards 0-2 of be_spec_pai go to the head slots, 3-7 to the middle and 8-12 to the tail.
       // The list must hold at least 13 cards.
       for(byte i = 0;i < 13;i++){
			if(i < 3){
                UI_tdpai[i].RealVal = Spectypepais[i].RealVal ;
			}
			else if(i < 8){
                UI_zdpai[i - 3].RealVal = Spectypepais[i].RealVal;
			}
			else if(i < 13){
                UI_wdpai[i - 8].RealVal = Spectypepais[i].RealVal;
			}
		}
        // A special hand is sent with every row type set to PAIX_NULL; the special code is carried
        // in the first argument.
        GameMsg.Self.SendMsg_4_21(spectype, PaiType.PAIX_NULL, UI_tdpai, PaiType.PAIX_NULL, UI_zdpai, PaiType.PAIX_NULL, UI_wdpai);
    }
}
