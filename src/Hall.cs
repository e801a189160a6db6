using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 大厅配置: where the game server is (this machine unless set) and the sound bundle.
/// </summary>
public class GameConfig
{
    public static string ServerIp = "127.0.0.1";
    public static int ServerPort = 7100;
    public static string SoundResPath = "file://sound.unity3d";
}

/// <summary>
/// VIP levels from the coins in m_Coin6.
/// </summary>
public class GameSDK
{
    /// <summary>
    /// Coins needed for each VIP step, lowest first; five steps make one VIP level.
    /// </summary>
    public static long[] VipSteps = { 1000, 2000, 5000, 10000, 20000, 50000, 100000, 200000, 500000, 1000000,
        2000000, 5000000, 10000000, 20000000, 50000000 };

    public static int GetVIPLevel(long coin6)
    {
        int level = 0;
        while (level < VipSteps.Length && coin6 >= VipSteps[level])
        {
            level++;
        }
        return level;
    }

    public static int GetVipLevelByCoin6(long coin6)
    {
        return GetVIPLevel(coin6) / 5;
    }
}

public class HallResHelper
{
    public static TextAsset LoadTextAsset(string path)
    {
        return (TextAsset)Resources.Load(path);
    }
}

public class XMlDesSer
{
    public static T XmlDeserialize<T>(string xml)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        using (StringReader reader = new StringReader(xml))
        {
            return (T)serializer.Deserialize(reader);
        }
    }
}

/// <summary>
/// 大厅界面: sits on the hall's UI camera and makes it known to the table.
/// </summary>
public class UIHall : MonoBehaviour
{
    public static Camera static_hallUICamera = null;

    void Awake()
    {
        static_hallUICamera = GetComponent<Camera>();
    }
}

/// <summary>
/// A tip bubble with a child label lbTip, shown for some seconds.
/// </summary>
public class UIGameTip : MonoBehaviour
{
    private int shown = 0;

    void Start()
    {
        gameObject.SetActiveRecursively(false);
    }

    public void ShowTip(string msg, float time)
    {
        gameObject.SetActiveRecursively(true);
        transform.FindChild("lbTip").GetComponent<UILabel>().text = msg;
        shown++;
        StartCoroutine(Hide(time, shown));
    }

    System.Collections.IEnumerator Hide(float time, int tip)
    {
        yield return new WaitForSeconds(time);
        // A later tip keeps its own time.
        if (tip == shown)
        {
            gameObject.SetActiveRecursively(false);
        }
    }
}
