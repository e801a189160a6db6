/*
 * Deals, lays out, sorts and plays out the 13-card hands of all seats, using card objects created
 * once. Start builds one list of hidden cards per seat under that seat's KeyPoint anchor, with
 * seat 0 as the local hand. Init resets a seat, and SetMyPaiValue or SetOtherPlayerPai fill in
 * card values. Fapai reveals the next card and starts SethandpaiPos to fan out the cards dealt so
 * far. SettleHandpai sorts the local hand and lays it out again, PlayChupai sends cards to the
 * table, and Reconnect rebuilds the view from a server play state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Handspai : PaiParameter
{
    /// <summary>
    /// Set by the first instance to run Start; later instances leave it unchanged.
    /// </summary>
    private static Handspai self = null;

    public static Handspai Self
    {
        get { return self; }
    }

    const int paiNum = 13;
    const float z_pyi = 0.25f;
    /// <summary>
    /// Vertical step between stacked cards; SethandpaiPos overwrites it on every call, with 0.01
    /// for seat 0 and 0.001 for the other seats.
    /// </summary>
    float y_pyi = 0.005f;

    public GameObject PrefPai;
    public GameObject hanpaiPrefPai;

    /// <summary>
    /// One list of 13 cards per seat; index 0 is the local player, as Mypai returns.
    /// </summary>
    List<Pk>[] Allpkpai = new List<Pk>[cnPlayerNum];
    Vector3[] paiPos = new Vector3[paiNum];
    /// <summary>
    /// Per seat, the list position of the next card Fapai will deal; Init sets it back to 0.
    /// </summary>
    byte[] index = new byte[cnPlayerNum];
    public bool currlunspec;

    public List<Pk> Mypai
    {
        get { return Allpkpai[0]; }
    }

    // Use this for initialization
    void Start()
    {
        if (self == null)
        {
            self = this;
        }

        for (int i = 0; i < cnPlayerNum; i++)
        {
            index[i] = 0;
            Allpkpai[i] = new List<Pk>();
            for (int j = 0; j < paiNum; j++)
            {
                GameObject prefab;

                // Seat 0 uses its own prefab for the local player's hand, while the other seats
                // share PrefPai.
                if (i == 0)
                {
                    prefab = hanpaiPrefPai;
                }
                else
                {
                    prefab = PrefPai;
                }
                GameObject go = Instantiate(prefab) as GameObject;
                go.transform.parent = KeyPoint[i];
                go.transform.localPosition = new Vector3(0, 0, 0);
                go.transform.localScale = new Vector3(1, 1, 1);
                go.transform.localRotation = Quaternion.identity;
                Pk pk = go.GetComponent<Pk>();
                // Cards stay hidden at the anchor's origin until they are dealt.
                pk.Visible = false;
                Allpkpai[i].Add(pk);
            }
        }
    }

    public void Init(byte playindex)
    {
        // Input on the local hand is turned off whichever seat is being reset.
        Setpaievent(false);
        foreach (Pk pk in Allpkpai[playindex])
        {
            pk.Init();
        }
        index[playindex] = 0;
    }

    public void SetMyPaiValue(List<int> mypaival)
    {
        int i = 0;
        foreach (int paivalue in mypaival)
        {
            // Values past the 13th are ignored, and a shorter list leaves the remaining cards with
            // their old values.
            if (i < paiNum)
            {
                Allpkpai[0][i++].RealVal = paivalue;
            }
        }
    }

    public void SetOtherPlayerPai(byte playindex, List<int> paival)
    {
        int i = 0;
        foreach (int paivalue in paival)
        {
            if (i < paiNum)
            {
                Allpkpai[playindex][i++].RealVal = paivalue;
            }
        }
    }

    Pk Find_hidepai(byte playindex)
    {
        Pk pk = new Pk();
        foreach (Pk pai in Allpkpai[playindex])
        {
            if (pai.Visible == false)
            {
                pk = pai;
                return pk;
            }
        }
        return pk;
    }

    /// <summary>
    /// 发牌
    /// </summary>
    public void Fapai(byte playindex, Transform fromtran)
    {
        // Takes the seat's next undealt card, so at most 13 calls per seat fit between Init calls.
        // The card flies from fromtran to its own slot in 0.1 s, and the layout coroutine waits
        // the same 0.1 s before placing it.
        Pk pk = Allpkpai[playindex][index[playindex]];
        pk.Visible = true;
        pk.To3D = true;
        Transform totran = pk.transform;
        pk.MoveTo(fromtran, totran, 0.1f);
        StartCoroutine(SethandpaiPos(index[playindex], playindex));
        index[playindex]++;
    }
    //移动位置
    public IEnumerator SethandpaiPos(byte index, byte playindex)
    {
        yield return new WaitForSeconds(0.1f);
        // Seat 0 cards are shown face up in 2D with a larger vertical step; cards of the other
        // seats are face down in 3D.
        if (playindex == 0)
        {
            Allpkpai[playindex][index].TurnRound = false;
            Allpkpai[playindex][index].To2D = true;
            y_pyi = 0.01f;
        }
        else
        {
            Allpkpai[playindex][index].TurnRound = true;
            Allpkpai[playindex][index].To3D = true;
            y_pyi = 0.001f;
        }
        // The count of cards to place from here on. Cards are centred on z = 0 in steps of z_pyi:
        // for an odd count of 3, mid = 1, which gives z = -0.25, 0 and 0.25.
        index++;
        byte amo_index = 0;
        // For an even count no card sits at z = 0. With 4 cards, mid = 2: cards 0 and 1 get -0.5
        // and -0.25, and cards 2 and 3 get 0.25 and 0.5 because of the extra z_pyi.
        if (index % 2 == 0)
        {
            amo_index = (byte)(index / 2);
            for (int i = 0; i < index; i++)
            {
                float z = 0;
                if (i < amo_index)
                {
                    z = (i - amo_index) * z_pyi;
                }
                else
                {
                    z = (i - amo_index) * z_pyi + z_pyi;
                }

                // Each later card also rises by y_pyi, so overlapping cards stack in dealing
                // order.
                Allpkpai[playindex][i].transform.localPosition = new Vector3(0, y_pyi * i, z);
            }
        }
        else
        {
            amo_index = (byte)(index / 2);
            for (int i = 0; i < index; i++)
            {
                float z = (i - amo_index) * z_pyi;
                Allpkpai[playindex][i].transform.localPosition = new Vector3(0, y_pyi * i, z);
            }
        }
    }
    /// <summary>
    /// 出牌
    /// </summary>
    public void PlayChupai(byte playerindex)
    {
        if (playerindex == 0)
        {
            // When currlunspec is set, the local cards stay face up and no play-out animation
            // runs; otherwise they are flipped, switched to 3D and gathered.
            if (currlunspec)
            {
                foreach (Pk pk in Allpkpai[0])
                {
                    pk.PaiCheck = PaiCheckType.No_check;
                    pk.eventsate = false;
                    pk.TurnRound = false;
                }
            }
            else
            {
                foreach (Pk pk in Allpkpai[0])
                {
                    pk.PaiCheck = PaiCheckType.No_check;
                    pk.eventsate = false;
                    pk.TurnRound = true;
                    pk.To3D = true;
                }
                StartCoroutine(ChupaiAnim(playerindex));
            }

        }
        else
        {
            StartCoroutine(ChupaiAnim(playerindex));
        }
    }

    IEnumerator ChupaiAnim(byte playerindex)
    {
        Vector3 totrans = new Vector3(0, 0, 0);
        int singlecount = 0;
        int doublecount = 0;
        // Cards are gathered from both ends toward the middle, one per frame. Steps i = 0, 1, 2
        // and 3 pick cards 12, 0, 11 and 1, and i = 12 picks card 6, so each of the 13 cards is
        // moved once toward the anchor origin over 0.3 s.
        for (int i = 0; i < paiNum; i++)
        {
            if (i % 2 == 0)
            {
                doublecount = 12 - i/2;
                Allpkpai[playerindex][doublecount].MoveTo(Allpkpai[playerindex][doublecount].transform.localPosition, totrans, 0.3f);
            }
            else
            {
                singlecount = i - i/2 - 1;
                Allpkpai[playerindex][singlecount].MoveTo(Allpkpai[playerindex][singlecount].transform.localPosition, totrans, 0.3f);
            }
            // Yielding a plain value resumes the coroutine on the next frame.
            yield return 1;
        }
    }

    /// <summary>
    /// 整理
    /// </summary>
    public void SettleHandpai()
    {
        // Positions are recorded before the sort reorders the list.
        Gethandpaipos();
        ClearPai();
        // Passing 12 makes the count 13, so the whole sorted hand is laid out in its new list
        // order after 0.1 s.
        StartCoroutine(SethandpaiPos(12, 0));
    }

    /// <summary>
    /// 对手牌重新排序
    /// </summary>
    void ClearPai()
    {
        // For each slot i, every later card that beats it is swapped in, so slot i ends up with
        // the highest remaining card. The hand ends sorted by descending Paival, with equal Paival
        // ordered by descending Huase.
        for (int i = 0; i < paiNum; i++)
        {
            for (int k = 12; k > i; k--)
            {
                if (Allpkpai[0][i].Paival < Allpkpai[0][k].Paival)
                {
                    Pk tmppai = Allpkpai[0][i];
                    Allpkpai[0][i] = Allpkpai[0][k];
                    Allpkpai[0][k] = tmppai;
                }
                else if (Allpkpai[0][i].Paival == Allpkpai[0][k].Paival && Allpkpai[0][i].Huase < Allpkpai[0][k].Huase)
                {
                    Pk tmppai = Allpkpai[0][i];
                    Allpkpai[0][i] = Allpkpai[0][k];
                    Allpkpai[0][k] = tmppai;
                }
            }
        }
    }

    //得到手牌位置
    void Gethandpaipos()
    {
        for (int i = 0; i < paiNum; i++)
        {
            paiPos[i] = Allpkpai[0][i].transform.position;
        }
    }

    //设置抠牌事件
    public void Setpaievent(bool isevent)
    {
        foreach (Pk pk in Allpkpai[0])
        {
            pk.eventsate = isevent;
        }
    }

    /// <summary>
    /// 其他人打牌时
    /// </summary>
    /// <param name="playindex">逻辑索引</param>
    public void SettleOther(byte playindex)
    {
        // Only the local hand is refreshed; other seats are left as they are.
        if (playindex == 0)
        {
            foreach (Pk pk in Mypai)
            {
                pk.To2D = true;
                pk.Visible = true;
                pk.TurnRound = false;
            }
        }
    }

    public void Reconnect(byte playindex, byte sate)
    {
        //判断是否处于发牌状态
        if (sate < (byte)PlayState.ChuPai_39)
        {
            // States below ChuPai_39 restore a hand that is still being dealt or arranged: every
            // card is shown, and the local hand becomes face up, 2D and clickable.
            foreach (Pk pk in Allpkpai[playindex])
            {
                pk.Visible = true;
                if (playindex == 0)
                {
                    pk.TurnRound = false;
                    pk.To2D = true;
                    pk.eventsate = true;
                }
            }
            //判断是否是下一轮出牌状态
            if (sate == (byte)PlayState.ChapaiCmd_35)
            {
                // In the ChapaiCmd_35 state the local player also gets the operation buttons and a
                // countdown started with the arguments 1 and 20.
                if (playindex == 0)
                {
                    UIbuttopt.Self.Show();
                    UIDaoJiShi.Self.ShowOper(1, 20);
                }
            }
            // All 13 cards are laid out; for seat 0, SettleHandpai then sorts them and lays them
            // out once more.
            StartCoroutine(SethandpaiPos(12, playindex));

            if (playindex == 0)
            {
                SettleHandpai();
            }
        }
        else if (sate == (byte)PlayState.ChuPai_39)
        {

            // In ChuPai_39 the cards are shown as a played stack and the seat is marked as done;
            // later states change nothing here.
            Show3dpai(playindex);
            UIchupOk.Self.Showplayok(playindex);
        }
    }

    void Show3dpai(byte playindex)
    {
        float y = 0;
        foreach (Pk pk in Allpkpai[playindex])
        {
            pk.Visible = true;
            pk.eventsate = false;
            pk.To3D = true;
            // All cards share one spot, each 0.001 higher than the one before it in list order.
            pk.transform.localPosition = new Vector3(0, 0.001f * y++, 0);
        }

    }
}
