/*
 * Daqiang pairs one dqplayindex with bdqplayindex and ewzfdians lists that allani reads together
 * by index; SuanFSJ groups per-player result fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiSuanfen : MonoBehaviour {

    public UiSuanfen()
    {

    }
}
public class Daqiang
{
    public byte dqplayindex;//打枪主人
    public List<byte> bdqplayindex = new List<byte>();//被打枪人
    public List<int> ewzfdians = new List<int>();//再外面的分数。
}
public class SuanFSJ
{
    public byte playindex;
    public byte win;
    public int defen;
    public long coin=0;
}
