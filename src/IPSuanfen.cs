/*
 * Runs the end-of-round score screen for the four seats. Start finds each seat's play_N panel with
 * its points, coins, name and total labels, then hides them. Setplaydef stores the round's result
 * list, and Suanfen starts SuanfenAnim, which reveals points, then coins, then running coin totals
 * in timed steps, using the rolling digit animation in numberAni. When the screen closes it clears
 * the table display and, outside teaching mode, sends the next message or shows the next menu,
 * depending on the desk and game-over state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IPSuanfen : MonoBehaviour
{
    private static IPSuanfen self = null;

    public static IPSuanfen Self
    {
        get { return self; }
    }

    private List<SuanFSJ> alldefen;
    private UILabel[] dians = new UILabel[PaiParameter.cnPlayerNum];
    private UILabel[] defen = new UILabel[PaiParameter.cnPlayerNum];
    private UILabel[] nick = new UILabel[PaiParameter.cnPlayerNum];
    private Transform[] heji = new Transform[PaiParameter.cnPlayerNum];
    /// <summary>
    /// Running coin total per seat. Each round's result adds to it, and only playcoininit clears
    /// it, so the total shown can span several rounds.
    /// </summary>
    private long[] playallcoin = new long[PaiParameter.cnPlayerNum];
    private Transform[] play = new Transform[PaiParameter.cnPlayerNum];
    /// <summary>
    /// When set and the player is still at a desk, closing the score screen sends message 4_100.
    /// </summary>
    public bool needSend4_100 = false;

    // Use this for initialization
    void Start()
    {
        if (self == null)
        {
            self = this;
        }

        string PlayName = "play_";

        for (int i = 0; i < PaiParameter.cnPlayerNum; i++)
        {
            // Each seat panel must exist under play_N, with a mianban child that holds shui, coin,
            // name and heji.
            play[i] = transform.FindChild(PlayName + i.ToString());
            Transform tran = play[i].FindChild("mianban");
            dians[i] = tran.FindChild("shui").GetComponent<UILabel>();
            defen[i] = tran.FindChild("coin").GetComponent<UILabel>();
            nick[i] = tran.FindChild("name").GetComponent<UILabel>();
            heji[i] = tran.FindChild("heji");
        }

        Hide();
    }

    void Hide()
    {
        foreach (UILabel lab in dians)
        {
            lab.text = string.Empty;
        }
        foreach (UILabel lab in defen)
        {
            lab.text = string.Empty;
        }
        for (int i = 0; i < PaiParameter.cnPlayerNum; i++)
		{
            // Names come from Desk.Players, so those entries must be filled before Start and
            // before every Hide.
            nick[i].text = Desk.Players[i].Nick;
		}
        foreach (Transform tran in play)
        {
            tran.gameObject.SetActiveRecursively(false);
        }
    }

    public void playcoininit()
    {
        for (int i = 0; i < PaiParameter.cnPlayerNum; i++)
        {
            playallcoin[i] = 0;
        }
    }

    public void Setplaydef(List<SuanFSJ> playdefen)
    {
        if (!GameRun.Self.TeachState)
        {
            // Outside teaching mode, MessageLogic is told that scoring has begun. The list is kept
            // for SuanfenAnim, so this must run before Suanfen.
            MessageLogic.OnGameSuanFen();
        }
        alldefen = playdefen;
    }

    public void Suanfen()
    {
        StartCoroutine(SuanfenAnim());
    }

    IEnumerator SuanfenAnim()
    {
        Hide();
        foreach (Transform tmp in play)
        {
            tmp.gameObject.SetActiveRecursively(true);
        }
        // Totals stay hidden until the third step.
        foreach (Transform tmp in heji)
        {
            tmp.gameObject.SetActiveRecursively(false);
        }
       
        yield return new WaitForSeconds(0.5f);
        foreach (SuanFSJ tmp in alldefen)
        {
            // A win value of 3 marks a winner, counted up with "+"; Loser_oth_2 is counted with
            // "-"; any other entry shows a plain "0".
            if (tmp.win == 3)
            {
                dians[tmp.playindex].bColor = PaiParameter.Wfcol;
                dians[tmp.playindex].eColor = PaiParameter.Wbcol;
                Playcoin(dians[tmp.playindex], 0, tmp.defen, "+",0.3f);
            }
            else if (tmp.win == (byte)PlayerType.Loser_oth_2)
            {
                Playcoin(dians[tmp.playindex], 0, tmp.defen, "-", 0.3f);
                dians[tmp.playindex].bColor = PaiParameter.Lfcol;
                dians[tmp.playindex].eColor = PaiParameter.Lbcol;
            }
            else
            {
                dians[tmp.playindex].text = "0";
                dians[tmp.playindex].bColor = PaiParameter.Wfcol;
                dians[tmp.playindex].eColor = PaiParameter.Wbcol;
            }
        }


        yield return new WaitForSeconds(0.5f);
        foreach (SuanFSJ tmp in alldefen)
        {
            if (tmp.win == 3)
            {
                defen[tmp.playindex].bColor = PaiParameter.Wfcol;
                defen[tmp.playindex].eColor = PaiParameter.Wbcol;
                if (tmp.coin > 0)
                {
                    Playcoin(defen[tmp.playindex], 0, tmp.coin, "+", 0.3f);
                }
                else
                {
                    defen[tmp.playindex].text = "0";
                }
                // Winners add their coins to the running total and losers subtract theirs; other
                // entries leave it unchanged.
                playallcoin[tmp.playindex] += tmp.coin;
            }
            else if (tmp.win == (byte)PlayerType.Loser_oth_2)
            {
                // As for a winner, zero coins show "0" with no counting animation.
                if (tmp.coin > 0)
                {
                    Playcoin(defen[tmp.playindex], 0, tmp.coin, "-", 0.3f);
                }
                else
                {
                    defen[tmp.playindex].text = "0";
                }
                defen[tmp.playindex].bColor = PaiParameter.Lfcol;
                defen[tmp.playindex].eColor = PaiParameter.Lbcol;
                playallcoin[tmp.playindex] -= tmp.coin;
            }
            else
            {
                defen[tmp.playindex].text = "0";
                defen[tmp.playindex].bColor = PaiParameter.Wfcol;
                defen[tmp.playindex].eColor = PaiParameter.Wbcol;
            }
            // The coin sound plays once for each entry in the result list.
            SoundHelper.Self.PlaySound("addcoin", SoundType.uiSound);
        }

        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < PaiParameter.cnPlayerNum; i++)
        {

            heji[i].gameObject.SetActiveRecursively(true);
            UILabel lab = heji[i].FindChild("heji").GetComponent<UILabel>();
           
            // A zero total shows "0" without a sign, a positive total gets "+", and a negative
            // total already carries its "-" and uses the loser colours.
            if (playallcoin[i] >= 0)
            {
                if (playallcoin[i] == 0)
                {
                    lab.text = playallcoin[i].ToString();
                }
                else
                {
                    lab.text = "+" + playallcoin[i].ToString();
                }
                lab.bColor = PaiParameter.Wfcol;
                lab.eColor = PaiParameter.Wbcol;
            }
            else
            {
                lab.text = playallcoin[i].ToString();
                lab.bColor = PaiParameter.Lfcol;
                lab.eColor = PaiParameter.Lbcol;
            }
        }


        // The finished screen stays up for 5 s before it closes.
        yield return new WaitForSeconds(5f);
        Hide();
        //清空牌显示
        Bipai.Self.Init();
        UIfanjiandj.Self.Hide_caifubelv();
        // This block is skipped in teaching mode. At a desk, only message 4_100 may be sent. Away
        // from a desk, a ScoreBoard_8 state sends 3_1 with ACCNT_FREE; otherwise a zero from
        // OnGameOver reopens the game menu. OnSuanFenOver runs in every non-teaching case.
        if (!GameRun.Self.TeachState)
        {
            if (Desk.IsInDesk())
            {
                if (needSend4_100)
				{
                    GameMsg.Self.SendMsg_4_100();
                }
            }
            else if (MessageLogic.G_SuanFenOverState == (byte)RoomId.ScoreBoard_8)
            {
                MessageLogic.SendMsg_3_1((byte)AccountOperate.ACCNT_FREE, 0, 0);
            }
            else if (MessageLogic.OnGameOver() == 0)
            {
                UIMainOper.Self.ShowGameOper(1);
            }
            MessageLogic.OnSuanFenOver();
        }
        // Cleared last, even in teaching mode.
        GameRun.Self.issuanfen = false;
    }
    void Playcoin(UILabel label, long num1, long num2, string Bstr,float time)
    {
        StartCoroutine(numberAni(label, num1, num2, Bstr, time));
    }
    /// <summary>
    /// Rolls the label from num1 to num2 one digit at a time, rightmost first. Both numbers are
    /// zero-padded to the same length and the total time is split per digit: going from 0 to 250
    /// gives "000" and "250", with 0.1 s per digit. A rolling digit runs from its start value
    /// toward its target plus 20, taken mod 10, with 0 shown as 1. When its time is up, the digit
    /// takes its target value and the next digit to the left starts.
    /// </summary>
    IEnumerator numberAni(UILabel label, long num1, long num2, string Bstr, float time)
    {
        long endNum = num2;

        float maxNumTime = 0.4f;
        bool bPlayer = false;
        #region 计算数字各位 并把数字补齐了位数
        string str1 = num1.ToString();
        string str2 = num2.ToString();
        int len1 = str1.Length;
        int len2 = str2.Length;
        string tmpstr = string.Empty;
        int len0;
        if (len1 > len2)
        {
            len0 = len1;
            for (int i = 0; i < len0 - len2; i++)
            {
                tmpstr += "0";
            }
            str2 = tmpstr + str2;
        }
        else
        {
            len0 = len2;
            for (int i = 0; i < len0 - len1; i++)
            {
                tmpstr += "0";
            } 
            str1 = tmpstr + str1;
        }
        if (len0 > 0)
        {
            time = time / len0;
        }
        else
        {
            time = 0.3f;
        }
        int[] bEachNum = new int[len0];
        int[] eEachNum = new int[len0];
        for (int i = 0; i < len0; i++)
        {
            bEachNum[i] = int.Parse(str1[i].ToString());
        }
        for (int i = 0; i < len0; i++)
        {
            eEachNum[i] = int.Parse(str2[i].ToString());
        }
        #endregion
        int currlen = len0 - 1;
        // Equal numbers skip the rolling, so the loop only waits out the time and leaves the label
        // unchanged.
        if (num1 != num2)
        {
            bPlayer = true;
        }
        float passTime = 0;
        float smoothval = 0;
        float midTime = Time.time;
        while (passTime < time)
        {
            passTime = Time.time - midTime;
            if (bPlayer)
            {
                string numStr = string.Empty;
                smoothval = passTime / time;
                if (passTime < time)
                {
                    int tmpnum = bEachNum[currlen];
                    int num = (int)Mathf.Lerp(bEachNum[currlen], eEachNum[currlen] + 20, smoothval);
                    num = num % 10;
                    if (num == 0)
                    {
                        num = 1;
                    }
                    bEachNum[currlen] = num;
                    for (int i = 0; i < bEachNum.Length; i++)
                    {
                        numStr += bEachNum[i];
                    }
                    bEachNum[currlen] = tmpnum;
                }
                else
                {
                    bEachNum[currlen] = eEachNum[currlen];
                    currlen--;
                    if (currlen <= -1)
                    {
                        numStr = endNum.ToString();
                        bPlayer = false;
                    }
                    else
                    {
                        // Restarting the clock keeps the while loop going for the next digit. Once
                        // every digit is done, passTime stays past time and the loop ends.
                        passTime = 0;
                        midTime = Time.time;
                        for (int i = 0; i < bEachNum.Length; i++)
                        {
                            numStr += bEachNum[i];
                        }
                    }
                    // The leftmost digit rolls for maxNumTime, 0.4 s, instead of the shared
                    // per-digit time.
                    if (currlen == 0)
                    {
                        time = maxNumTime;
                    }
                }
                // Parsing drops the padding zeros, so "050" is shown as 50 after the prefix.
                long showNum = long.Parse(numStr);
                label.text = Bstr + showNum.ToString();
            }
            yield return 2;
        }
        yield return 1;
    }
}
