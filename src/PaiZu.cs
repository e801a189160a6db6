/*
 * Holds one seat's three table piles of 3, 5 and 5 cards, found by name under the tdpai, zdpai and
 * wdpai children. Setpaizu copies a hand's card values and pile types in, Showpaid reveals one
 * pile at a time, SetpaizuColor marks winning piles, and MoveTo tweens a whole pile between two
 * transforms. Init and Posinit put piles back at the local positions recorded in Start and at unit
 * scale, and Hide clears visibility, pile flips and highlighting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PaiZu : MonoBehaviour
{
    public PaiType tdpaitype;//特殊牌
    public List<Pk> tdpai;//特殊牌

    public PaiType zdpaitype;//中墩牌型
    public List<Pk> zdpai;//中墩

    public PaiType wdpaitype;//尾牌牌型
    public List<Pk> wdpai;//尾敦

    public Transform[] paitran = new Transform[3];

    /// <summary>
    /// Local position of each pile container as set up in the scene, read once in Start.
    /// </summary>
    Vector3[] InitPos = new Vector3[3];

    // Use this for initialization
    void Start()
    {
        paitran[0] = transform.FindChild("tdpai");
        InitPos[0] = paitran[0].localPosition;
        string desk_S = "desk_";
        for (int i = 0; i < 3; i++)
        {
            // Children must be named desk_0 onward, and each card is added to the end of the
            // existing list.
            Pk pk = paitran[0].FindChild(desk_S + i.ToString()).GetComponent<Pk>();
            tdpai.Add(pk);
        }

        paitran[1] = transform.FindChild("zdpai");
        InitPos[1] = paitran[1].localPosition;
        for (int i = 0; i < 5; i++)
        {
            Pk pk = paitran[1].FindChild(desk_S + i.ToString()).GetComponent<Pk>();
            zdpai.Add(pk);

        }

        paitran[2] = transform.FindChild("wdpai");
        InitPos[2] = paitran[2].localPosition;
        for (int i = 0; i < 5; i++)
        {
            Pk pk = paitran[2].FindChild(desk_S + i.ToString()).GetComponent<Pk>();
            wdpai.Add(pk);

        }
        Hide();
    }

    public void NoVal()
    {
        // Replaces the pile lists with empty ones; after that, Hide, Showpaid, Setpaizu and the
        // colour methods touch no cards.
        tdpai = new List<Pk>();
        zdpai = new List<Pk>();
        wdpai = new List<Pk>();
    }

    public void Init()
    {
        // Unlike Posinit, this resets all three piles at once before hiding them.
        paitran[0].localPosition = InitPos[0];
        paitran[1].localPosition = InitPos[1];
        paitran[2].localPosition = InitPos[2];
        paitran[0].localScale = new Vector3(1, 1, 1);
        paitran[1].localScale = new Vector3(1, 1, 1);
        paitran[2].localScale = new Vector3(1, 1, 1);
        Hide();
    }

    public void Hide()
    {
        // Restoring the colour first means a pile highlighted in the last round looks normal again
        // when it is next shown.
        HideColor();
        foreach (Pk pk in tdpai)
        {
            pk.Visible = false;
            pk.PaiZTurn = false;
        }
        foreach (Pk pk in zdpai)
        {
            pk.Visible = false;
            pk.PaiZTurn = false;
        }
        foreach (Pk pk in wdpai)
        {
            pk.Visible = false;
            pk.PaiZTurn = false;
        }
    }

    public void Posinit(byte paiindex)
    {
        switch (paiindex)
        {
            case (byte)PaiZuId.TeDun_0:
                paitran[0].localPosition = InitPos[0];
                paitran[0].localScale = new Vector3(1, 1, 1);
                break;
            case (byte)PaiZuId.ZhongDun_1:
                paitran[1].localPosition = InitPos[1];
                paitran[1].localScale = new Vector3(1, 1, 1);
                break;
            case (byte)PaiZuId.WeiDun_2:
                paitran[2].localPosition = InitPos[2];
                paitran[2].localScale = new Vector3(1, 1, 1);
                break;
            default:
                break;
        }

    }

    public void Setpaizu(Playhandpai paizu)
    {
        tdpaitype = paizu.tdpaitype;
        // Values are copied in order: extra values are ignored, and missing ones leave the
        // remaining cards with their old values. The same holds for the middle and last piles.
        int i = 0;
        foreach (Pk pk in tdpai)
        {
            if (i < paizu.tdpai.Count)
            {
                pk.RealVal = paizu.tdpai[i++];
            }
        }
        zdpaitype = paizu.zdpaitype;
        i = 0;
        foreach (Pk pk in zdpai)
        {
            if (i < paizu.zdpai.Count)
            {
                pk.RealVal = paizu.zdpai[i++];
            }
        }
        wdpaitype = paizu.wdpaitype;
        i = 0;
        foreach (Pk pk in wdpai)
        {
            if (i < paizu.wdpai.Count)
            {
                pk.RealVal = paizu.wdpai[i++];
            }
        }
    }

    public void Showpaid(byte paidindex)
    {
        switch (paidindex)
        {
            case (byte)PaiZuId.TeDun_0:
                foreach (Pk pk in tdpai)
                {
                    pk.Visible = true;
                }
                break;
            case (byte)PaiZuId.ZhongDun_1:
                foreach (Pk pk in zdpai)
                {
                    pk.Visible = true;
                }
                break;
            case (byte)PaiZuId.WeiDun_2:
                foreach (Pk pk in wdpai)
                {
                    pk.Visible = true;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 显示特殊牌型
    /// </summary>
    public void ShowSpecType()
    {
        // Shows all three piles together with PaiZTurn set, whereas Showpaid reveals one pile
        // without the flip.
        foreach (Pk pai in tdpai)
        {
            pai.PaiZTurn = true;
            pai.Visible = true;
        }
        foreach (Pk pai in zdpai)
        {
            pai.PaiZTurn = true;
            pai.Visible = true;
        }
        foreach (Pk pai in wdpai)
        {
            pai.PaiZTurn = true;
            pai.Visible = true;
        }
    }

    /// <summary>
    /// 获得牌型
    /// </summary>
    public PaiType Getpaitype(byte paiindex)
    {
        // An index that matches no pile returns PAIX_SANP.
        PaiType tmptype = PaiType.PAIX_SANP;
        switch (paiindex)
        {
            case (byte)PaiZuId.TeDun_0:
                tmptype = tdpaitype;
                break;
            case (byte)PaiZuId.ZhongDun_1:
                tmptype = zdpaitype;
                break;
            case (byte)PaiZuId.WeiDun_2:
                tmptype = wdpaitype;
                break;
            default:
                break;
        }
        return tmptype;
    }

    void HideColor()
    {
        // Color true is the normal state here; SetpaizuColor sets it to false on winning piles
        // only.
        foreach (Pk pk in tdpai)
        {
            pk.Color = true;
        }
        foreach (Pk pk in zdpai)
        {
            pk.Color = true;
        }
        foreach (Pk pk in wdpai)
        {
            pk.Color = true;
        }
    }

    public void SetpaizuColor(byte paiindex, byte wein)
    {
        switch (paiindex)
        {
            case (byte)PaiZuId.TeDun_0:
                // Only a Winner_1 result changes the pile; other results keep the colours left by
                // the last HideColor.
                if (wein == (byte)WinLorT.Winner_1)
                {
                    foreach (Pk pk in tdpai)
                    {
                        pk.Color = false;
                    }
                }
                break;
            case (byte)PaiZuId.ZhongDun_1:
                if (wein == (byte)WinLorT.Winner_1)
                {
                    foreach (Pk pk in zdpai)
                    {
                        pk.Color = false;
                    }
                }
                break;
            case (byte)PaiZuId.WeiDun_2:
                if (wein == (byte)WinLorT.Winner_1)
                {
                    foreach (Pk pk in wdpai)
                    {
                        pk.Color = false;
                    }
                }
                break;
            default:
                break;
        }
    }

    public void MoveTo(byte paidindex, Transform fromtran, Transform totran, float time)
    {
        // paidindex indexes paitran directly, so it must be 0 to 2. Coroutines cannot run on an
        // inactive object, so in that case, or with no time, the pile jumps to the target.
        if (time > 0 && gameObject.active)
        {
            StartCoroutine(moveTrans(paidindex, fromtran, totran, time));
        }
        else
        {
            paitran[paidindex].position = totran.position;
            paitran[paidindex].localScale = totran.localScale;
        }
    }

    private IEnumerator moveTrans(byte paidindex, Transform fromTrans, Transform toTrans, float time)
    {
        float val = 0;
        float smoothval = 0;
        float bTime = Time.time;
        // Start and end values are read once, so later moves of the two transforms do not affect a
        // tween that is already running.
        Vector3 fpos = fromTrans.position;
        Vector3 tpos = toTrans.position;
        Vector3 fscale = fromTrans.localScale;
        Vector3 tscale = toTrans.localScale;
        Quaternion fqua = fromTrans.rotation;
        Quaternion tqua = toTrans.rotation;
        while (val < time)
        {
            val = Time.time - bTime;
            smoothval = val / time;
            // Vector3.Lerp clamps its factor to 1, so the last frame places the pile exactly at
            // the target position and scale.
            paitran[paidindex].position = Vector3.Lerp(fpos, tpos, smoothval);
            paitran[paidindex].localScale = Vector3.Lerp(fscale, tscale, smoothval);
            yield return 2;
        }
    }
}
