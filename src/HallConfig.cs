/// <summary>
/// Holds static game settings that other code reads: a desk count fixed at four by equal minimum
/// and maximum, flags that switch optional UI frames on or off, platform identifier strings, and
/// OptSafebox, which simply returns MessageLogic.IsInGameing.
/// </summary>
public class HallConfig
{
    public const int DESK_MINNUM = 4;
    public const int DESK_MAXNUM = 4;
    public static bool UIFrmTimePrize_Enable = false;
    public static bool UIFrmChat_Enable = true;
    public static bool UIFrmChatBtns_Enable = true;
    public const string Android_Msg_Obj = "com.utils.Utils";

    /// <summary>
    /// 包名
    /// </summary>
    public static string packageName = "com.galsania.bdshissyfp.bdshissyfpProxyActivity";
    public const string URL_Iphone_payBack_ = "http://www.jalrevex.com/Mobile/charge/iphoneBack.html";
    /// <summary>
    /// 安全箱的密钥
    /// </summary>
    public const string tmpKey = "YOUR_SAFEBOX_KEY";
    public static bool OptSafebox()
    {
        return MessageLogic.IsInGameing;
    }
}
