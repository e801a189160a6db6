public delegate void Event_MessageArrivaled(MessageDate msg);
public delegate void Event_LoginGame(int ret, Player p);
public delegate void Event_DecodeMsg_2_11(int ret, int opt, CurrRoomInfo roomInfo, string desc);
public delegate void Event_Desk(int type, string desc);
public delegate void Event_Player_Change(Player p, int type);
public delegate void Event_SetSound(int type, bool On_Off, float value);
public delegate void Event_ChangeDeskColor(byte type, int index);

/// <summary>
/// 大厅消息处理: decodes the hall's replies into Desk, Player and Room, raises the events the table listens
/// to, and hands every message on to event_MessageArrivaled. The layouts are listed in the README.
/// </summary>
public class MessageLogic
{
    public static event Event_MessageArrivaled event_MessageArrivaled;
    public static event Event_LoginGame event_LoginGame;
    public static event Event_DecodeMsg_2_11 event_DecodeMsg_2_11;
    public static event Event_Desk event_Desk;
    public static event Event_Player_Change event_DeskPlayerChangeInfo;
    public static event Event_SetSound event_SetSound;
    public static event Event_ChangeDeskColor event_ChangeDeskColor;

    /// <summary>
    /// 3 once the login has succeeded.
    /// </summary>
    public static int m_LoginState = 0;
    /// <summary>
    /// True from the deal until the score board is over.
    /// </summary>
    public static bool IsInGameing = false;
    /// <summary>
    /// The kind of the room entered (RoomId), which decides what follows the score board; 0 for a plain room.
    /// </summary>
    public static byte G_SuanFenOverState = 0;

    public static void DealMessage(MessageDate msg)
    {
        if (msg.MessageCmd == 1 && msg.MessageSCmd == 1)
        {
            DecodeMsg_1_1(msg);
        }
        else if (msg.MessageCmd == 2 && msg.MessageSCmd == 11)
        {
            DecodeMsg_2_11(msg);
        }
        else if (msg.MessageCmd == 3 && msg.MessageSCmd == 2)
        {
            DecodeMsg_3_2(msg);
        }
        else if (msg.MessageCmd == 3 && msg.MessageSCmd == 3)
        {
            DecodeMsg_3_3(msg);
        }
        if (event_MessageArrivaled != null)
        {
            event_MessageArrivaled(msg);
        }
    }

    /// <summary>
    /// 登录返回
    /// </summary>
    private static void DecodeMsg_1_1(MessageDate msg)
    {
        byte ret = msg.ReadByte();
        Player p = Desk.Players[0];
        if (ret == 1)
        {
            ReadPlayer(msg, p);
            m_LoginState = 3;
        }
        if (event_LoginGame != null)
        {
            event_LoginGame(ret, p);
        }
    }

    /// <summary>
    /// 进出房间返回
    /// </summary>
    private static void DecodeMsg_2_11(MessageDate msg)
    {
        byte ret = msg.ReadByte();
        byte opt = msg.ReadByte();
        CurrRoomInfo roomInfo = new CurrRoomInfo();
        roomInfo.roomIndex = msg.ReadInt32();
        byte roomKind = msg.ReadByte();
        string desc = msg.ReadString();
        if (ret == 1)
        {
            Room.currRoomInfo = roomInfo;
            G_SuanFenOverState = roomKind;
        }
        if (event_DecodeMsg_2_11 != null)
        {
            event_DecodeMsg_2_11(ret, opt, roomInfo, desc);
        }
    }

    /// <summary>
    /// 桌子状态
    /// </summary>
    private static void DecodeMsg_3_2(MessageDate msg)
    {
        byte type = msg.ReadByte();
        Desk.DeskType = msg.ReadByte();
        Desk.DeskPwd = msg.ReadInt32();
        Desk.BaseRate = msg.ReadInt64();
        Desk.Owner = msg.ReadInt32();
        Desk.SetMySiteId(msg.ReadByte());
        string desc = msg.ReadString();
        if (event_Desk != null)
        {
            event_Desk(type, desc);
        }
    }

    /// <summary>
    /// 桌上玩家变化: 20 the base bet changed, 21 a player left, any other type a player came or changed.
    /// </summary>
    private static void DecodeMsg_3_3(MessageDate msg)
    {
        byte type = msg.ReadByte();
        Player p = Desk.Players[0];
        if (type == 20)
        {
            Desk.BaseRate = msg.ReadInt64();
        }
        else
        {
            byte playerIndex = Desk.GetPlayerIndexBySiteId(msg.ReadByte());
            p = Desk.Players[playerIndex];
            ReadPlayer(msg, p);
        }
        if (event_DeskPlayerChangeInfo != null)
        {
            event_DeskPlayerChangeInfo(p, type);
        }
        if (type == 21)
        {
            Desk.Leave(p.PlayerIndex);
        }
    }

    private static void ReadPlayer(MessageDate msg, Player p)
    {
        p.Uid = msg.ReadInt32();
        p.Nick = msg.ReadString();
        p.State = msg.ReadByte();
        p.m_Coin0 = msg.ReadInt64();
        p.m_Coin5 = msg.ReadInt64();
        p.m_Coin6 = msg.ReadInt64();
        p.HeadImgName = msg.ReadString();
        p.GameWinNum = msg.ReadInt32();
        p.GameLoseNum = msg.ReadInt32();
    }

    /// <summary>
    /// 坐下或站起: operate is an AccountOperate; 0 for desk and seat lets the hall choose.
    /// </summary>
    public static void SendMsg_3_1(byte operate, int deskIndex, int siteIndex)
    {
        MessageDate msg = new MessageDate();
        MessageManage.InitMessageHead(msg, 3, 1);
        msg.WriteDate(operate);
        msg.WriteDate(deskIndex);
        msg.WriteDate(siteIndex);
        MessageManage.SendMessage(msg);
    }

    /// <summary>
    /// 进出房间: action is an EnterAndLeaveDeskCmd.
    /// </summary>
    public static void SendMsg_2_11(byte action, int roomIndex, int deskIndex, int siteIndex, int deskPwd, int deskType)
    {
        MessageDate msg = new MessageDate();
        MessageManage.InitMessageHead(msg, 2, 11);
        msg.WriteDate(action);
        msg.WriteDate(roomIndex);
        msg.WriteDate(deskIndex);
        msg.WriteDate(siteIndex);
        msg.WriteDate(deskPwd);
        msg.WriteDate(deskType);
        MessageManage.SendMessage(msg);
    }

    /// <summary>
    /// 大厅声音设置: type 1 the effects, 2 the music; on or off, and the volume.
    /// </summary>
    public static void SetSound(int type, bool On_Off, float value)
    {
        if (event_SetSound != null)
        {
            event_SetSound(type, On_Off, value);
        }
    }

    /// <summary>
    /// 大厅桌面颜色设置
    /// </summary>
    public static void ChangeDeskColor(byte type, int index)
    {
        if (event_ChangeDeskColor != null)
        {
            event_ChangeDeskColor(type, index);
        }
    }

    public static void OnGameStart()
    {
        IsInGameing = true;
    }

    public static void OnGameSuanFen()
    {
        IsInGameing = true;
    }

    public static void OnSuanFenOver()
    {
        IsInGameing = false;
    }

    /// <summary>
    /// Ends the game; 0 when the player picks what comes next, else the room kind that goes on by itself.
    /// </summary>
    public static int OnGameOver()
    {
        IsInGameing = false;
        return G_SuanFenOverState;
    }
}

/// <summary>
/// The desk this client sits at; seat 0 is always this client.
/// </summary>
public class Desk
{
    private static Player[] players = null;
    private static byte mySiteId = 0;
    private static bool inDesk = false;

    public static byte DeskType = 0;
    public static int DeskPwd = 0;
    public static long BaseRate = 0;
    public static int Owner = 0;

    public static Player[] Players
    {
        get
        {
            if (players == null)
            {
                players = new Player[HallConfig.DESK_MAXNUM];
                for (byte i = 0; i < players.Length; i++)
                {
                    players[i] = new Player(i);
                }
            }
            return players;
        }
    }

    public static bool IsInDesk()
    {
        return inDesk;
    }

    public static void SetMySiteId(byte siteId)
    {
        mySiteId = siteId;
        inDesk = true;
    }

    /// <summary>
    /// A player left: another seat is emptied; when it is this client, it is no longer at the desk.
    /// </summary>
    public static void Leave(byte playerIndex)
    {
        if (playerIndex == 0)
        {
            inDesk = false;
        }
        else
        {
            Players[playerIndex] = new Player(playerIndex);
        }
    }

    /// <summary>
    /// Server seat to local seat, counted from this client's seat.
    /// </summary>
    public static byte GetPlayerIndexBySiteId(byte siteId)
    {
        return (byte)((siteId - mySiteId + HallConfig.DESK_MAXNUM) % HallConfig.DESK_MAXNUM);
    }
}

public class Player
{
    public byte PlayerIndex;
    public byte State = 0;
    public int Uid = 0;
    public string Nick = string.Empty;
    public long m_Coin0 = 0;
    public long m_Coin5 = 0;
    public long m_Coin6 = 0;
    public string HeadImgName = string.Empty;
    public int GameWinNum = 0;
    public int GameLoseNum = 0;

    public Player(byte playerIndex)
    {
        PlayerIndex = playerIndex;
    }

    /// <summary>
    /// The nick cut to six characters for the seat labels.
    /// </summary>
    public string shortNick
    {
        get { return Nick.Length > 6 ? Nick.Substring(0, 6) + ".." : Nick; }
    }
}

public class Room
{
    public static CurrRoomInfo currRoomInfo = new CurrRoomInfo();
}

public class CurrRoomInfo
{
    public int roomIndex;
}
