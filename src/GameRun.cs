/*
 * Runs the client side of a four-seat card round. On Start it claims the static singleton, fetches
 * the sibling Handspai and DeskPai components, and subscribes to card mouse events and
 * MessageLogic desk events; OnDestroy removes those handlers. The message handlers show or hide UI
 * panels and send follow-up requests through GameMsg. G_Fapai starts the Playdeskpai coroutine,
 * which shuffles, deals 52 cards round-robin, enables card input and then sends a message.
 * G_Reconnect restores the hand and each player's state without the dealing animation.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using paiEvent = Pk.paiEvent;

public class GameRun : MonoBehaviour
{
    /// <summary>
    /// Only the first GameRun to run Start sets this; a later instance leaves it pointing at the
    /// earlier one.
    /// </summary>
    static GameRun self = null;

    public static GameRun Self
    {
        get
        {
            return self;
        }
    }
    
    DeskPai playerDeskpai;
    Handspai playerHandpai;
    public bool issuanfen;
    /// <summary>
    /// Starts at 1 and is never assigned in this class; case 4 of the desk handler skips its prompt
    /// only when it equals 3.
    /// </summary>
    private int currGameState = 1;

    public int CurrGameState
    {
        get { return currGameState; }
    }
    bool teachstate = false;
    public bool TeachState
    {
        get { return teachstate; }
        set { teachstate = value; }
    }
    public Material deskMian;

    #region Unity回调
    // Use this for initialization
    void Start()
    {
        if (self == null)
        {
            self = this;
        }
       
        // Both components must sit on this same GameObject, since the dealing and reconnect code
        // calls them without null checks.
        playerHandpai = transform.GetComponent<Handspai>();
        playerDeskpai = transform.GetComponent<DeskPai>();

        // These static events outlive the scene, so OnDestroy removes the handlers again.
        Pk.paiClick += new paiEvent(pk_Mouse_Click);
        Pk.paiMouseIn += new paiEvent(pk_MouseIn);
        Pk.paiMouseOut += new paiEvent(pk_MouseOver);

        MessageLogic.event_DecodeMsg_2_11 += new Event_DecodeMsg_2_11(MessageLogic_event_DecodeMsg_2_11);
        MessageLogic.event_Desk += new Event_Desk(MessageLogic_event_Desk);
        MessageLogic.event_DeskPlayerChangeInfo += new Event_Player_Change(MessageLogic_event_DeskPlayerChangeInfo);
        MessageLogic.event_ChangeDeskColor += new Event_ChangeDeskColor(MessageLogic_event_ChangeDeskColor);
    }

    void OnDestroy()
    {
        // Removing a freshly created delegate works because delegate removal matches on target and
        // method, so each line undoes the matching addition in Start.
        Pk.paiClick -= new paiEvent(pk_Mouse_Click);
        Pk.paiMouseIn -= new paiEvent(pk_MouseIn);
        Pk.paiMouseOut -= new paiEvent(pk_MouseOver);

        MessageLogic.event_DecodeMsg_2_11 -= new Event_DecodeMsg_2_11(MessageLogic_event_DecodeMsg_2_11);
        MessageLogic.event_Desk -= new Event_Desk(MessageLogic_event_Desk);
        MessageLogic.event_DeskPlayerChangeInfo -= new Event_Player_Change(MessageLogic_event_DeskPlayerChangeInfo);
        MessageLogic.event_ChangeDeskColor -= new Event_ChangeDeskColor(MessageLogic_event_ChangeDeskColor);
    }

    void MessageLogic_event_DecodeMsg_2_11(int ret, int opt, CurrRoomInfo roomInfo, string desc)
    {
        // Only ret 1 together with opt 2 hides the panels; any other pair is ignored.
        if (ret == 1 && opt == 2)
        {
            UIMainOper.Self.Hide();
            UIDaoJiShi.Self.Hide();
            UIFrmTips.Self.HideTip();
        }
    }

    void MessageLogic_event_Desk(int type, string desc)
    {
        switch (type)
        {
            case 1:
                // When the score-over state equals ScoreBoard_8, SendMsg_4_1(true) goes out before
                // the desk-type branch, and SendMsg_4_40 is sent afterwards on both branches.
                if (MessageLogic.G_SuanFenOverState == (byte)RoomId.ScoreBoard_8)
                {
                    GameMsg.Self.SendMsg_4_1(true);
                }
                if (Desk.DeskType == 0)
                {
                    UIMainOper.Self.Hide();
                    UIFrmTips.Self.HideTip();
                }
                else
                {
                    UIFrmTips.Self.ShowTip(3, 0f);
                    UIMainOper.Self.ShowGameOper(1);
                }
                GameMsg.Self.SendMsg_4_40();
                break;
            case 2:
                GameMsg.Self.SendMsg_4_1(true);
                break;
            case 3:
                UIfanjiandj.Self.Hide();
                break;
            case 4:

                // The panel and tip appear only when the state is not 3 and issuanfen is false,
                // with tip 2 for a DeskPwd of 0 and tip 4 otherwise. playcoininit runs either way.
                if (CurrGameState != 3)
                {
                    if (!issuanfen)
                    {
                        UIMainOper.Self.ShowGameOper(1);
                        if (Desk.DeskPwd == 0)
                        {
                            UIFrmTips.Self.ShowTip(2, 4);
                        }
                        else
                        {
                            UIFrmTips.Self.ShowTip(4, 4);
                        }
                    }
                }
                IPSuanfen.Self.playcoininit();
                break;
            case 5:
                UIFrmTips.Self.ShowTip(1, -1);
                UIMainOper.Self.Hide();
                break;
            default:
                break;
        }
    }

    void MessageLogic_event_DeskPlayerChangeInfo(Player p, int type)
    {
        switch (type)
        {
            case 20:
                UIfanjiandj.Self.Showfanjdj(Desk.BaseRate);
                break;
            case 21:
                // On type 21 the player at index 0 is never hidden; any type other than 20 or 21
                // shows that player's info.
                if (p.PlayerIndex != 0)
                {
                    UIUserInfo.Self.HideUser(p.PlayerIndex);
                }
                break;
            default:
                UIUserInfo.Self.ShowUserInfo(p.PlayerIndex);
                break;
        }
    }

    void MessageLogic_event_ChangeDeskColor(byte type, int index)
    {
        // Only type 1 with index 0 to 3 changes the colour; any other value leaves the material as
        // it is. Because deskMian is a material reference, every renderer using it changes.
        if (index < 4)
        {
            if (type == 1)
            {
                if (index == 0)
                {
                    deskMian.color = new Color32(16, 70, 38, 255);
                }
                else if (index == 1)
                {
                    deskMian.color = new Color32(25, 75, 91, 255);
                }
                else if (index == 2)
                {
                    deskMian.color = new Color32(14, 54, 84, 255);
                }
                else if (index == 3)
                {
                    deskMian.color = new Color32(48, 28, 74, 255);
                }
            }
        }
    }

    void pk_Mouse_Click(Pk pk)
    {
        // A click passes the card to UIbuttopt, while the mouse-in and mouse-out handlers below do
        // nothing.
        UIbuttopt.Self.AddLosetmp_pai(pk);
    }

    void pk_MouseIn(Pk pk)
    {

    }

    void pk_MouseOver(Pk pk)
    {

    }
    public void G_Init()
    {
        uitypetishi.Self.Hide();
        UiShowSpe.Self.Hide();
        UIbipai.Self.init();
        UIbipai.Self.Hide_jifen();
        Bipai.Self.Init();
        UIfanjiandj.Self.Hide_caifubelv();
        UIchupOk.Self.Hide();
    }

    

    #endregion

    #region 响应消息操作，播放动画

    /// <summary>
    /// Sets the hand values in both playerHandpai and PkHelp before splitting them, then replays
    /// each listed player's saved state through Reconnect.
    /// </summary>
    public void G_Reconnect(List<Playsate> playsate, List<int> mypaival)
    {
        MessageLogic.OnGameStart();
        UIMainOper.Self.Hide();
        UIFrmTips.Self.HideTip();
        UIChuapai.Self.init();
        playerHandpai.SetMyPaiValue(mypaival);
        PkHelp.Self.SetMypai(mypaival);
        HandpaiFX.Self.FenX_mypai();
        foreach (Playsate s in playsate)
        {
            playerHandpai.Reconnect(s.playindex, s.sate);
        }
    }

    public void G_PlayerReady(byte playerindex, byte state)
    {
        // playerindex indexes Desk.Players directly, with no range check.
        Desk.Players[playerindex].State = state;
    }

    public void G_Fapai(List<int> paival)
    {
        MessageLogic.OnGameStart();

        UIMainOper.Self.Hide();
        UIFrmTips.Self.HideTip();

        PkHelp.Self.Init();
        UIChuapai.Self.init();

        playerHandpai.SetMyPaiValue(paival);
        PkHelp.Self.SetMypai(paival);
        // The deal runs as a coroutine, so G_Fapai returns before any card has moved.
        StartCoroutine(Playdeskpai());
    }

    public void G_playChupai(byte playindex, byte ret)
    {
        // Any ret other than 1 does nothing. For the local seat (index 0), the countdown, button
        // and play panels are hidden first.
        if (ret == 1)
        {
            if (playindex == 0)
            {
                UIDaoJiShi.Self.Hide();
                UIbuttopt.Self.Hide();
                UIChuapai.Self.Hide();
            }
            SoundHelper.Self.PlaySound("fapai", SoundType.majiangSound);
            UIchupOk.Self.Showplayok(playindex);
            playerHandpai.PlayChupai(playindex);
        }
    }

    #endregion

    #region 协同
    IEnumerator Playdeskpai()
    {
        // Yielding a plain value such as 1 or 2 waits one frame in a Unity coroutine.
        yield return 1;
        HandpaiFX.Self.FenX_mypai();

        yield return 1;

        float xipaitime = 2;
        playerDeskpai.Xipai(xipaitime);
        yield return new WaitForSeconds(0.5f);
        byte playindex = 0;
        // i % 4 cycles the seats 0,1,2,3,0 and so on, giving each seat 13 of the 52 cards. The
        // sound plays only on seat 0, so it plays 13 times, and each card leaves from Tou one
        // frame apart.
        for (int i = 0; i < 52; i++)
        {
            playindex = (byte)(i % 4);
            if (playindex == 0)
            {
                SoundHelper.Self.PlaySound("fapai", SoundType.majiangSound);
            }
            Transform fromtran = playerDeskpai.Tou;
            playerHandpai.Fapai(playindex, fromtran);
            playerDeskpai.Fapai();
            yield return 2;
        }
        playerDeskpai.Init();
        yield return new WaitForSeconds(1f);
        playerHandpai.SettleHandpai();
        yield return new WaitForSeconds(0.5f);
        // Card events are enabled only after the hands are settled, and the message goes out last.
        playerHandpai.Setpaievent(true);
        GameMsg.Self.SendMsg_4_10();
    }

    /// <summary>
    /// Repeats the final settle-and-enable steps of Playdeskpai without shuffling or dealing.
    /// </summary>
    IEnumerator RecAnim()
    {
        playerHandpai.SettleHandpai();
        yield return new WaitForSeconds(0.5f);
        playerHandpai.Setpaievent(true);
    }



    #endregion

}
