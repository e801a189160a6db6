/*
 * Shows and hides a three-button operation bar (begin, ready, leave) and turns clicks on it into
 * server messages. Start fills the fixed button and label arrays from named children and hides
 * every button, so ShowGameOper only works after Start has run. ShowGameOper picks which buttons
 * appear from a mode byte and the desk type. Each click handler sends messages only when
 * MessageLogic.m_LoginState is 3, then calls Hide, which also hides the UIDaoJiShi countdown. The
 * first instance to start becomes the static Self.
 */
using UnityEngine;

public class UIMainOper : MonoBehaviour
{
    const int cnButtonNum = 3;
    /// <summary>
    /// Slot order is fixed: 0 begin, 1 ready, 2 leave; allBtnLabel uses the same indices.
    /// </summary>
    UIImageButton[] AllBtn = new UIImageButton[cnButtonNum];
    UILabel[] allBtnLabel= new UILabel[cnButtonNum];
    private static UIMainOper self = null;
    public static UIMainOper Self { get { return self; } }    
    void Start()
    {
        // Only the first instance sets Self; later instances still run Start but are not reachable
        // through Self.
        if (self == null) 
        {
            self = this;
        }
        AllBtn[0] = transform.FindChild("btnBegin").GetComponent<UIImageButton>();
        AllBtn[1] = transform.FindChild("btnReady").GetComponent<UIImageButton>();
        AllBtn[2] = transform.FindChild("btnLeave").GetComponent<UIImageButton>();        

        int index = 0;
        foreach (var item in AllBtn)
        {
            // The label is taken from the button's children, so each label index matches its
            // button's index in AllBtn.
            allBtnLabel[index] = item.GetComponentInChildren<UILabel>();
            item.gameObject.SetActiveRecursively( false);
            index++;
        }
    }    

    /// <summary>
    /// type 1 shows only the begin button and type 2 shows ready and leave. With m_LoginState 3,
    /// any other type changes nothing; any other login state hides the bar.
    /// </summary>
    public void ShowGameOper(byte type)
    {
        if (MessageLogic.m_LoginState == 3)
        {
            if (type == 1)
            {
                // DeskType 1 labels the begin slot btn_QuitDesk; any other desk type labels it
                // btn_Start.
                if (Desk.DeskType == 1)
                {
                    allBtnLabel[0].text = GameString.cnString.btn_QuitDesk;
                }
                else
                {
                    allBtnLabel[0].text = GameString.cnString.btn_Start;
                }
                AllBtn[0].gameObject.SetActiveRecursively(true);
                AllBtn[1].gameObject.SetActiveRecursively(false);
                AllBtn[2].gameObject.SetActiveRecursively(false);
            }
            else if (type == 2)//准备或者换桌
            {
                AllBtn[0].gameObject.SetActiveRecursively(false);
                AllBtn[1].gameObject.SetActiveRecursively(true);
                AllBtn[2].gameObject.SetActiveRecursively(true);
                if (Desk.DeskType == 1)
                {
                    allBtnLabel[2].text = GameString.cnString.btn_QuitDesk;
                }
                else
                {
                    allBtnLabel[2].text = GameString.cnString.btn_ChangeDesk;
                }
                //准备阶段显示倒计时
                if (Desk.DeskType == 0 || Desk.Owner != Desk.Players[0].Uid)
                {
                    UIDaoJiShi.Self.ShowOper(2, 8);
                }
            }
        }
        else 
        {
            Hide();
        }
    }
    public void Hide()
    {
        foreach (var item in AllBtn)
        {
            // Only active buttons are switched off, but the countdown is hidden in every case.
            if (item.gameObject.active)
            {
                item.gameObject.SetActiveRecursively(false);
            }
        }
        UIDaoJiShi.Self.Hide();
    }
    //--------------------------------------------------------
    void sm_Begin_Click()
    {
        // Seat 0 in Access state sends ACCNT_FREE. In any state other than Access or Arena,
        // DeskType 0 sends SendMsg_4_1(true), while other desk types send ACCNT_UP and then leave
        // the current room by its index. Arena sends nothing, yet Hide still runs, so ShowGameOper
        // must be called again to bring the bar back.
        if (MessageLogic.m_LoginState == 3)
        {
            if (Desk.Players[0].State == (byte)AccountState.Access)
            {
                //坐下
                MessageLogic.SendMsg_3_1((byte)AccountOperate.ACCNT_FREE, 0, 0);
            }
            else if (Desk.Players[0].State != (byte)AccountState.Arena)
            {

                if (Desk.DeskType == 0)
                {
                    GameMsg.Self.SendMsg_4_1(true);
                }
                else
                {
                    //坐起
                    MessageLogic.SendMsg_3_1((byte)AccountOperate.ACCNT_UP, 0, 0);

                    MessageLogic.SendMsg_2_11((byte)EnterAndLeaveDeskCmd.ACTION_OUT_ROOM, Room.currRoomInfo.roomIndex, 0, 0, 0, 0);
                }
            }
        }
        Hide();
    }
    /// <summary>
    /// This works like the begin click, except that every state other than Access or Arena sends
    /// SendMsg_4_1(true) whatever the desk type.
    /// </summary>
    void sm_Ready_Click()
    {
        if (MessageLogic.m_LoginState == 3)
        {
            if (Desk.Players[0].State == (byte)AccountState.Access)
            {
                //坐下
                MessageLogic.SendMsg_3_1((byte)AccountOperate.ACCNT_FREE, 0, 0);
            }
            else if (Desk.Players[0].State != (byte)AccountState.Arena)
            {
                GameMsg.Self.SendMsg_4_1(true);
            }
        }
        Hide();
    }
    void sm_Leave_Click()
    {
        // Any state other than Access, Arena included, first sends ACCNT_UP. DeskType 0 then sends
        // ACCNT_FREE, and other desk types leave the room. Access state only sends ACCNT_FREE.
        if (MessageLogic.m_LoginState == 3)
        {
            if (Desk.Players[0].State != (byte)AccountState.Access)
            {
                //坐起
                MessageLogic.SendMsg_3_1((byte)AccountOperate.ACCNT_UP, 0, 0);

                if (Desk.DeskType == 0)
                {
                    MessageLogic.SendMsg_3_1((byte)AccountOperate.ACCNT_FREE, 0, 0);
                }
                else
                {
                    MessageLogic.SendMsg_2_11((byte)EnterAndLeaveDeskCmd.ACTION_OUT_ROOM, Room.currRoomInfo.roomIndex, 0, 0, 0, 0);
                }
            }
            else if (Desk.Players[0].State == (byte)AccountState.Access) 
            {
                //坐下
                MessageLogic.SendMsg_3_1((byte)AccountOperate.ACCNT_FREE, 0, 0);
            }
        }
        Hide();
    }
}
