/// <summary>
/// Hand types, weakest first; the special hands follow the ordinary ones. Sent to the server as a byte.
/// </summary>
public enum PaiType
{
    PAIX_NULL = 0,
    PAIX_SANP,      //散牌
    PAIX_YID,       //一对
    PAIX_LIANGD,    //两对
    PAIX_SANT,      //三条
    PAIX_SUNZ,      //顺子
    PAIX_TONGH,     //同花
    PAIX_HUL,       //葫芦
    PAIX_SHIT,      //铁支
    PAIX_TONGHS,    //同花顺
    PAIX_QINGL,     //青龙
    PAIX_ZHAL,      //杂龙
    PAIX_SEH,       //十二皇
    PAIX_STHS,      //三同花顺
    PAIX_SFTX,      //三分天下
    PAIX_QUAND,     //全大
    PAIX_QUANX,     //全小
    PAIX_QYS,       //全一色
    PAIX_SGCS,      //双怪冲三
    PAIX_STST,      //四套三条
    PAIX_WDST,      //五对三条
    PAIX_LDB,       //六对半
    PAIX_SSZ,       //三顺子
    PAIX_STH,       //三同花
}

/// <summary>
/// Where a hand card is: free, in the head, middle or tail row, or picked. The rows' values are also the
/// row numbers of the comparison message 4_50.
/// </summary>
public enum PaiCheckType
{
    No_check = 0,
    TD_check = 1,
    ZD_check = 2,
    WD_check = 3,
    TIM_check = 4,
}

/// <summary>
/// Sound tracks, the index into SoundHelper.targets; track 5 is the players' voices.
/// </summary>
public enum SoundType
{
    backSound = 0,
    uiSound = 1,
    deskSound = 2,
    effectSound = 3,
    majiangSound = 4,
}

/// <summary>
/// A seat's state in a round, as the reconnect message 4_60 gives it.
/// </summary>
public enum PlayState
{
    ChapaiCmd_35 = 35,      //理牌中
    ChuPai_39 = 39,         //已出牌
}

/// <summary>
/// The result of a seat on the score board (4_52); 3 is a win.
/// </summary>
public enum PlayerType
{
    Loser_oth_2 = 2,
}

public enum WinLorT
{
    Winner_1 = 1,
}

public enum PaiZuId
{
    TeDun_0 = 0,
    ZhongDun_1 = 1,
    WeiDun_2 = 2,
}

/// <summary>
/// The kind of room the hall puts the player in; in a score-board room the player sits and readies again by
/// himself after each board.
/// </summary>
public enum RoomId
{
    ScoreBoard_8 = 8,
}

/// <summary>
/// A seated player's state, sent with 4_1.
/// </summary>
public enum CustomerState
{
    Custom_State_Connected = 1,
    Custom_State_Ready = 2,
}

/// <summary>
/// A player's state at the desk: Access is in the room without a seat, Arena is playing.
/// </summary>
public enum AccountState
{
    Access = 0,
    Arena = 3,
}

/// <summary>
/// What 3_1 asks the hall: sit down (or join the matching), or stand up (or cancel it).
/// </summary>
public enum AccountOperate
{
    ACCNT_FREE = 1,
    ACCNT_UP = 2,
}

public enum EnterAndLeaveDeskCmd
{
    ACTION_OUT_ROOM = 2,
}
