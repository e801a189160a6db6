/*
 * At start, builds 13 card objects from paipre under each player's transform, spaces them in a row
 * with Initpos, and keeps them per player in SpecTypeShow. ShowSpeTypePai activates one player's
 * transform and loads 13 values with Visible kept off. ShowPaiIndex later turns Visible on for
 * that player's cards. Hide deactivates every player transform.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiShowSpe : MonoBehaviour {
	public Transform[] players;
    public GameObject paipre;
    Vector3[] PaiPos = new Vector3[13];
    List<Pk>[] SpecTypeShow = new List<Pk>[PaiParameter.cnPlayerNum];
    private static UiShowSpe self = null;
    public static UiShowSpe Self
    {
        get
        {
            return self;
        }
    }
	// Use this for initialization
	void Start () {
        if (self == null)
        {
            self = this;
        }
        for (int kk = 0; kk < PaiParameter.cnPlayerNum; kk++)
        {
            SpecTypeShow[kk] = new List<Pk>();
            for (byte i = 0; i < 13; i++)
            {
                GameObject obj = (GameObject)Instantiate(paipre);
                obj.transform.parent = players[kk];
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localScale = new Vector3(1.0f, 1, 1);
                // The zero position set here is replaced by Initpos once all cards exist.
                obj.transform.localPosition = new Vector3(0, 0, 0);
                Pk pp = obj.GetComponent<Pk>();
                pp.Visible = false;
                pp.eventsate = false;
                SpecTypeShow[kk].Add(pp);
            }
        }
        Initpos();
        Hide();
	}
    private void Initpos()
    {
        int PaiNum = 13;
        float JIANXIJU = 0.1f;
        float OFF = 25;
        int a = PaiNum / 2;
        // PaiNum is 13, so a is 6 and the odd branch runs: Z goes from -150 to +150 in steps of
        // 25, centred on card 6, and Y rises 0.1 per card, e.g. card 0 at (0, 0, -150) and card 12
        // at (0, 1.2, 150).
        if (PaiNum % 2 == 0)
        {
            for (int t = 0; t < PaiNum; t++)
            {
                this.PaiPos[t] = new Vector3(0f, t * JIANXIJU, (t - a + 0.5f) * OFF);
            }
        }
        else
        {
            for (int r = 0; r < PaiNum; r++)
            {
                this.PaiPos[r] = new Vector3(0f, r * JIANXIJU, (r - a) * OFF);
            }
        }
        for (int t = 0; t < PaiParameter.cnPlayerNum; t++)
        {
            for (int r = 0; r < PaiNum; r++)
            {
                // Needs SpecTypeShow filled first, so Start builds the cards before calling this.
                this.SpecTypeShow[t][r].transform.localPosition = PaiPos[r];
            }
        }
    }
    public void Hide()
    {
        foreach (Transform tran in players)
        {
            tran.gameObject.SetActiveRecursively(false);
        }
    }
    /// <summary>
    /// 一次只能显示一家牌型
    /// </summary>
    public void ShowSpeTypePai(byte playindex,List<int> paival)
    {
        players[playindex].gameObject.SetActiveRecursively(true);
        for (int i = 0; i < 13; i++)
        {
            // paival needs at least 13 entries; values are set while the cards stay hidden until
            // ShowPaiIndex.
            SpecTypeShow[playindex][i].RealVal = paival[i];
            SpecTypeShow[playindex][i].Visible = false;
        }
    }

    public void ShowPaiIndex(byte playindex)
    {
        players[playindex].gameObject.SetActiveRecursively(true);
        foreach (Pk pa in SpecTypeShow[playindex])
        {
            pa.Visible = true;
        }
    }
}
