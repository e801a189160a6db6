/*
 * Displays a summary and a detail frame for each of the PaiParameter.cnPlayerNum seats, reading
 * every value from Desk.Players. Start caches each seat's name, coin, background and collider from
 * child user{i}. From child frm{i} it caches the detail frame's labels, head, VIP sprite and five
 * level icons, then hides all of them. ShowUserInfo enables a seat's summary and fills its frame
 * without showing it. The hover handlers and sm_click_user show or hide frames, and the click
 * toggle treats an enabled collider as the mark of a filled seat.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIUserInfo : MonoBehaviour
{
    UIAtlas logoAtlas;
    /// <summary>
    /// Every per-seat array is indexed by seat 0..cnPlayerNum-1, so callers must pass a byte in
    /// that range.
    /// </summary>
    UILabel[] userNames=new UILabel[PaiParameter.cnPlayerNum];
    UILabel[] coin = new UILabel[PaiParameter.cnPlayerNum];
    UISprite[] backImg = new UISprite[PaiParameter.cnPlayerNum];
    Collider[] enableCollider = new Collider[PaiParameter.cnPlayerNum];
    //-----------------
    UILabel[] uInfo_Name = new UILabel[PaiParameter.cnPlayerNum];
    UILabel[] uInfo_Coin = new UILabel[PaiParameter.cnPlayerNum];
    UILabel[] uInfo_Quan = new UILabel[PaiParameter.cnPlayerNum];
    UISprite[] uInfo_Head = new UISprite[PaiParameter.cnPlayerNum];
    UISprite[] uInfo_Viplv = new UISprite[PaiParameter.cnPlayerNum];
    UILabel[] uInfo_id = new UILabel[PaiParameter.cnPlayerNum];
    List<UISprite>[] uInfo_Icon = new List<UISprite>[PaiParameter.cnPlayerNum];
    Transform[] frm = new Transform[PaiParameter.cnPlayerNum];
    private static UIUserInfo self = null;
    public static UIUserInfo Self { get { return self; } }    
    void Start()
    {
        if (self == null) 
        {
            self = this;
        }



        Transform user;
        for (int i = 0; i < PaiParameter.cnPlayerNum; i++)
        {
            user = transform.FindChild("user" + i);
            userNames[i] = user.FindChild("name").GetComponent<UILabel>();
            coin[i] = user.FindChild("coin").GetComponent<UILabel>();
            backImg[i] = user.FindChild("back").GetComponent<UISprite>();
            // This collider's enabled flag is what sm_click_user later reads to decide which seats
            // get a frame.
            enableCollider[i] = user.collider;
            coin[i].enabled = false;
            userNames[i].enabled = false;
            backImg[i].enabled = false;
            enableCollider[i].enabled = false;
        }

        //---------------------------
        for (byte i = 0; i < PaiParameter.cnPlayerNum; i++)
        {
            frm[i] = transform.FindChild("frm"+i);
            uInfo_id[i] = frm[i].FindChild("lbid").GetComponent<UILabel>();
            uInfo_Name[i] = frm[i].FindChild("lbName").GetComponent<UILabel>();
            uInfo_Coin[i] = frm[i].FindChild("lbCoin").GetComponent<UILabel>();
            uInfo_Quan[i] = frm[i].FindChild("lbQuan").GetComponent<UILabel>();
            uInfo_Head[i] = frm[i].FindChild("headimg").GetComponent<UISprite>();
            uInfo_Viplv[i] = frm[i].FindChild("lvimg").GetComponent<UISprite>();
            uInfo_Icon[i] = new List<UISprite>();
            // Each frame holds exactly five icon sprites, lvico0..lvico4, and showUserInfoFrm
            // writes all five by index.
            for (int j = 0; j < 5; j++)
            {
                UISprite icon = frm[i].FindChild("lvico" + j).GetComponent<UISprite>();
                uInfo_Icon[i].Add(icon);
            }
            // Frames start hidden and appear only through ShowFrm on hover or click.
            HideFrm(i);
        }
    }
    void HideFrm(byte playerIndex)
    {
        frm[playerIndex].gameObject.SetActiveRecursively(false);
    }
    void ShowFrm(byte playerIndex)
    {
        frm[playerIndex].gameObject.SetActiveRecursively(true);
    }
    public void Init()
    {
        for (int i = 0; i < PaiParameter.cnPlayerNum; i++)
        {

        }
    }
    public void ShowUserInfo(byte playerIdx)
    {
        // The summary coin shows m_Coin0; the frame also shows m_Coin5 and derives the VIP display
        // from m_Coin6.
        userNames[playerIdx].text = Desk.Players[playerIdx].shortNick;
        this.coin[playerIdx].text = Desk.Players[playerIdx].m_Coin0.ToString();


        this.coin[playerIdx].enabled = true;
        userNames[playerIdx].enabled = true;
        backImg[playerIdx].enabled = true;
        enableCollider[playerIdx].enabled = true;


        // This fills the frame's contents but leaves it inactive until ShowFrm.
        showUserInfoFrm(playerIdx);
    }
    /// <summary>
    /// Frame contents and visibility are left unchanged. Disabling the collider also removes the
    /// seat from the frames that sm_click_user shows.
    /// </summary>
    public void HideUser(byte playerIdx)
    {
        coin[playerIdx].enabled = false;
        userNames[playerIdx].enabled = false;
        backImg[playerIdx].enabled = false;
        enableCollider[playerIdx].enabled = false;
    }
    void showUserInfoFrm(byte playerIdx)
    {
        long coin = Desk.Players[playerIdx].m_Coin6;
        uInfo_id[playerIdx].text = string.Format("ID:{0}",Desk.Players[playerIdx].Uid);
        uInfo_Name[playerIdx].text = Desk.Players[playerIdx].shortNick;
        uInfo_Coin[playerIdx].text = Desk.Players[playerIdx].m_Coin0.ToString();
        uInfo_Quan[playerIdx].text = Desk.Players[playerIdx].m_Coin5.ToString();
        uInfo_Head[playerIdx].spriteName = Desk.Players[playerIdx].HeadImgName;
       
        // The VIP badge and the icon count come from two different GameSDK functions applied to
        // the same m_Coin6 value.
        int vipLev = GameSDK.GetVipLevelByCoin6(coin);
        // For a non-negative level numIcon lies in 1..5. For example, level 7 gives 7 % 5 + 1 = 3,
        // so icons 0..2 get ico0 and icons 3..4 get ico6.
        int numIcon = GameSDK.GetVIPLevel(coin) % 5 + 1;
        uInfo_Viplv[playerIdx].spriteName = "lv" + vipLev;
        string icosprName = "ico0";
        for(int i=0;i<numIcon;i++)
        {
            uInfo_Icon[playerIdx][i].spriteName = icosprName;
        }
        for (int i= numIcon; i < 5;i++ )
        {
            uInfo_Icon[playerIdx][i].spriteName = "ico6";
        }
            
            


    }
    void sm_mousein_user0()
    {
        ShowFrm(0);
    }
    void sm_mousein_user1()
    {
        ShowFrm(1);
    }
    void sm_mousein_user2()
    {
        ShowFrm(2);
    }
    void sm_mousein_user3()
    {
        ShowFrm(3);
    }
    void sm_mouseout_user0()
    {
        HideFrm(0);
    }
    void sm_mouseout_user1()
    {
        HideFrm(1);
    }
    void sm_mouseout_user2()
    {
        HideFrm(2);
    }
    void sm_mouseout_user3()
    {
        HideFrm(3);
    }
    public void Hide_playfrm()
    {
        for (byte i = 0; i < PaiParameter.cnPlayerNum; i++)
        {
            HideFrm(i);
        }
    }

    /// <summary>
    /// Seat 0's frame acts as the toggle state. If it is visible, every frame is hidden; otherwise
    /// frames open only for seats whose collider is enabled, that is, seats passed to ShowUserInfo
    /// and not hidden since.
    /// </summary>
    void sm_click_user()
    {
        if (frm[0].gameObject.active)
        {
            for (byte i = 0; i < PaiParameter.cnPlayerNum; i++)
            {
                HideFrm(i);
            }
        }
        else 
        {
            for (byte i = 0; i < PaiParameter.cnPlayerNum; i++)
            {
                if (enableCollider[i].enabled) 
                {
                    ShowFrm(i);
                }
            }
        }
    }
}
