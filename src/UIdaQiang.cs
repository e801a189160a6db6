/*
 * Plays one animated sequence for each Daqiang record handed in through Setplaydq. DQani starts
 * the allani coroutine, which for each record animates the dqplayindex player's fanpao transform,
 * plays particles and reveals dank marks on each bdqplayindex player, then shows score labels.
 * Start must run before DQani, because it fills play_dank and baoz from child objects named with a
 * dank_ or ex_ prefix and an index from 0 to 2. Hide resets transforms, rotations and particles
 * after each record. After the last record the coroutine calls UIbipai.Self.Hide_jifen and then
 * Bipai.Self.SpecAnim.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class UIdaQiang : MonoBehaviour {

	public Transform[] fanpao = new Transform[PaiParameter.cnPlayerNum];
	public Transform[] miaozj=new Transform[PaiParameter.cnPlayerNum];
	public Transform[] dank=new Transform[PaiParameter.cnPlayerNum];
    public Transform quanleda;
    public Transform[] defen;
	/// <summary>
	/// Per player, the three dank_ child transforms, indexed 0 to 2 and filled in Start.
	/// </summary>
	List<Transform>[] play_dank=new List<Transform>[PaiParameter.cnPlayerNum];
    /// <summary>
    /// Per player, the three ParticleSystems from the ex_ children, matched by index to play_dank.
    /// </summary>
    List<ParticleSystem>[] baoz = new List<ParticleSystem>[PaiParameter.cnPlayerNum];

    public List<Daqiang> playdq;
    /// <summary>
    /// Lfcol and Lbcol are the bColor and eColor pair for labels with win 0; Wfcol and Wbcol are
    /// the pair for win 1.
    /// </summary>
    private Color32 Lfcol = new Color32(0, 169, 255, 255);
    private Color32 Lbcol = new Color32(0, 95, 255, 255);
    private Color32 Wfcol = new Color32(230, 227, 0, 255);
    private Color32 Wbcol = new Color32(255, 27, 0, 255);

    private static UIdaQiang self = null;
    public static UIdaQiang Self {
        get {
            return self;
        }
    }
	// Use this for initialization
	void Start () {
        // Only the first started instance becomes Self; a later instance still runs but is not
        // reached through Self.
        if (self == null)
        {
            self = this;
        }
		
		string str = "dank_";
		string str2 = "ex_";
        for (int i = 0; i < PaiParameter.cnPlayerNum; i++)
        {
            play_dank[i] = new List<Transform>();
            baoz[i] = new List<ParticleSystem>();
			// Each player's dank transform needs children dank_0 to dank_2 and ex_0 to ex_2, and
			// each ex_ child must carry a ParticleSystem.
			for(int j=0;j<3;j++){
				play_dank[i].Add(dank[i].FindChild(str+j.ToString()));
                baoz[i].Add(dank[i].FindChild(str2 + j.ToString()).GetComponent<ParticleSystem>());
			}
		}
        // Hide walks play_dank and baoz, so it can only run after both have been built.
        Hide();
	}
	
    IEnumerator allani()
    {
        // playdq must be set through Setplaydq before DQani runs; each entry drives one pass of
        // this loop, which ends with Hide.
        int lunum = playdq.Count;
        for (int i = 0; i < lunum; i++)//局数
        {
            int bdnum = playdq[i].bdqplayindex.Count;
            byte dpplay = playdq[i].dqplayindex;
            fanpao[dpplay].gameObject.SetActiveRecursively(true);
            // With fewer than three bdqplayindex players, each one is handled in turn using slot 0
            // of its lists; e.g. two players take two steps of 0.2 s plus 0.5 s.
            if (bdnum < 3)
            {
                for (int j = 0; j < bdnum; j++)//某一局的动画
                {
                    byte bdpplay = playdq[i].bdqplayindex[j];
                    // fanpao is rotated by Turnjiaodu for this pair before the particle plays; the
                    // sound and the daqiang animation follow 0.2 s later.
                    fanpao[dpplay].localRotation = Quaternion.Euler(Turnjiaodu(dpplay, bdpplay));
                    baoz[bdpplay][0].Play();
                    yield return new WaitForSeconds(0.2f);
                    SoundHelper.Self.PlaySound("daqiang", SoundType.effectSound);
                    fanpao[dpplay].animation.Play("daqiang");
                    play_dank[bdpplay][0].gameObject.SetActiveRecursively(true);
                    yield return new WaitForSeconds(0.5f);
                }
            }
            else
            {
                // With three or more players, fanpao is not rotated; three rounds n = 0 to 2 each
                // play slot n particles for all players together, reveal slot n marks, then stop
                // every particle through Hide_baoz before the 0.5 s pause.
                for (int n = 0; n < 3; n++)//网
                {
                    for (int j = 0; j < bdnum; j++)//某一局的动画
                    {
                        byte bdpplay = playdq[i].bdqplayindex[j];
                        baoz[bdpplay][n].Play();
                    }
                    yield return new WaitForSeconds(0.2f);
                    fanpao[dpplay].animation.Play("daqiang");
                    SoundHelper.Self.PlaySound("daqiang", SoundType.effectSound);
                    for (int j = 0; j < bdnum; j++)//某一局的动画
                    {
                        byte bdpplay = playdq[i].bdqplayindex[j];
                        play_dank[bdpplay][n].gameObject.SetActiveRecursively(true);
                    }
                    Hide_baoz();
                    yield return new WaitForSeconds(0.5f);
                }
                // After the three rounds, quanleda appears and the gaizhang sound follows 0.2 s
                // later.
                yield return new WaitForSeconds(0.8f);
                quanleda.gameObject.SetActiveRecursively(true);
                yield return new WaitForSeconds(0.2f);
                SoundHelper.Self.PlaySound("gaizhang", SoundType.effectSound);
            }
            yield return new WaitForSeconds(1.0f);
            // Each bdqplayindex player gets its ewzfdians value as win 0 and a minus sign, and the
            // sum goes to dqplayindex as win 1; e.g. values 3 and 5 show -3, -5 and +8. ewzfdians
            // needs at least bdnum entries aligned by index.
            int alldefen=0;
            for (int j = 0; j < bdnum; j++)
            {
                alldefen+=playdq[i].ewzfdians[j];
                Showplaydefen(playdq[i].bdqplayindex[j], 0, playdq[i].ewzfdians[j]);
            }
            Showplaydefen(playdq[i].dqplayindex, 1, alldefen);
            yield return new WaitForSeconds(1.5f);
            Hide();
        }
        // After the last record, control passes to UIbipai and Bipai.
        yield return new WaitForSeconds(1.0f);
        UIbipai.Self.Hide_jifen();
        Bipai.Self.SpecAnim();
    }
    /// <summary>
    /// Stops every particle system of every player, not only those just played.
    /// </summary>
    private void Hide_baoz()
    {
        foreach (List<ParticleSystem> baozj in baoz)
        {
            foreach (ParticleSystem par in baozj)
            {
                par.Stop();
            }
        }
    }

    public void DQani()
    {
        StartCoroutine(allani());
    }

    /// <summary>
    /// Keeps a reference to the caller's list; allani reads it while the coroutine runs.
    /// </summary>
    public void Setplaydq(List<Daqiang> dq)
    {
        playdq = dq;
    }

    /// <summary>
    /// Each fanpao needs a child named smoke with a ParticleSystem, whose renderer is turned off
    /// before the fanpao is deactivated; rotations and particles are reset at the end.
    /// </summary>
    void Hide()
    {
        foreach (Transform tran in fanpao)
        {
            ParticleSystem pass = tran.FindChild("smoke").GetComponent<ParticleSystem>();
            pass.renderer.enabled = false;
            tran.gameObject.SetActiveRecursively(false);
        }
        quanleda.gameObject.SetActiveRecursively(false);
        foreach (Transform tran in miaozj)
        {
            tran.gameObject.SetActiveRecursively(false);
        }
        foreach (List<Transform> trans in play_dank)
        {
            foreach (Transform tran in trans)
            {
                tran.gameObject.SetActiveRecursively(false);
            }
        }
        foreach (Transform tran in defen)
        {
            tran.gameObject.SetActiveRecursively(false);
        }
        Initjiaodu();
        Hide_baoz();
    }

    /// <summary>
    /// Sets fanpao entries 0 to 3 back to zero rotation, so fanpao needs at least four entries.
    /// </summary>
    private void Initjiaodu()
    {
        for (int i = 0; i < 4;i++ )
        {
            fanpao[i].localRotation=Quaternion.Euler(0,0,0);
        }
    }
    /// <summary>
    /// With a positive time while this object is active, ZhunXAni lerps zxtmp from fromtran to
    /// totran; otherwise this component's own transform takes totran's position and scale at once.
    /// </summary>
    void ZhunXMove(GameObject zxtmp, Transform fromtran, Transform totran, float time)
    {
        if (time > 0 && gameObject.active)
        {
            StartCoroutine(ZhunXAni(zxtmp, fromtran, totran, time));
        }
        else
        {
            transform.localPosition = totran.localPosition;
            transform.localScale = totran.localScale;
        }
    }
    /// <summary>
    /// smoothval is elapsed time over duration, e.g. time 0.5 gives 0.5 at 0.25 s; the last step
    /// can exceed 1, but Vector3.Lerp clamps it, so zxtmp ends at totran. Yielding an int waits one
    /// frame.
    /// </summary>
    IEnumerator ZhunXAni(GameObject zxtmp, Transform fromtran, Transform totran, float time)
    {
        float val = 0.0f;
        float smoothval = 0.0f;
        float bTime = Time.time;
        Vector3 fpos = fromtran.localPosition;
        Vector3 tpos = totran.localPosition;
        Vector3 fscale = fromtran.localScale;
        Vector3 tscale = totran.localScale;
        while (val < time)
        {
            val = Time.time - bTime;
            smoothval = val / time;
            zxtmp.transform.localPosition = Vector3.Lerp(fpos, tpos, smoothval);
            zxtmp.transform.localScale = Vector3.Lerp(fscale, tscale, smoothval);
            yield return 3;
        }
        yield return new WaitForSeconds(1.0f);
    }
    /// <param name="playindex">playindex</param>
    /// <param name="win">0,1,其中1生效</param>
    /// <param name="dianshu">分数</param>
    public void Showplaydefen(byte playindex,byte win,int dianshu)
    {
        // Any nonzero win takes the second branch with Wfcol/Wbcol and a plus sign; the text comes
        // from a child UILabel named Label.
        defen[playindex].gameObject.SetActiveRecursively(true);
        UILabel defl = defen[playindex].FindChild("Label").GetComponent<UILabel>();
        if(win==0)
        {
            defl.bColor = Lfcol;
            defl.eColor = Lbcol;
            defl.text = "-" + dianshu.ToString();
        }
        else
        {
            defl.bColor = Wfcol;
            defl.eColor = Wbcol;
            defl.text = "+" + dianshu.ToString();
        }
    }
    /// <summary>
    /// Works like Showplaydefen, except that a score of 0 leaves the label text empty while the
    /// colors still follow iswin.
    /// </summary>
    public void ShowSpecDefen(byte playindex,byte iswin,int getdefen)
    {
        defen[playindex].gameObject.SetActiveRecursively(true);
        UILabel defl = defen[playindex].FindChild("Label").GetComponent<UILabel>();
        if (iswin == 0)
        {
            defl.bColor = Lfcol;
            defl.eColor = Lbcol;
            if (getdefen != 0)
            {
                defl.text = "-" + getdefen.ToString();
            }
            else
            {
                defl.text = string.Empty;
            }
        }
        else
        {
            defl.bColor = Wfcol;
            defl.eColor = Wbcol;
            if (getdefen != 0)
            {
                defl.text = "+" + getdefen.ToString();
            }
            else
            {
                defl.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Hides only the score labels and leaves fanpao, marks and particles as they are.
    /// </summary>
    public void OnlyHideDefen(){
        foreach (Transform tran in defen)
        {
            tran.gameObject.SetActiveRecursively(false);
        }
    }
    /// <summary>
    /// Maps Returnret's 0, 1 and 2 to Z angles 0, +30 and -30 when dqplayindex is 0 or 2, and to 0,
    /// +15 and -15 for any other value.
    /// </summary>
    public Vector3 Turnjiaodu(byte dqplayindex, byte bdplayindex)
    {
        Vector3 ret;
        byte returne = Returnret(dqplayindex, bdplayindex);
        if (dqplayindex == 0 || dqplayindex == 2)
        {
            if (returne == 0)
            {
                ret = new Vector3(0, 0, 0);
            }
            else if (returne == 1)
            {
                ret = new Vector3(0, 0, 30);
            }
            else
            {
                ret = new Vector3(0, 0, -30);
            }
        }
        else if (returne == 0)
        {
            ret = new Vector3(0, 0, 0);
        }
        else if (returne == 1)
        {
            ret = new Vector3(0, 0, 15);
        }
        else
        {
            ret = new Vector3(0, 0, -15);
        }
        return ret;
    }
    /// <summary>
    /// For a dqplayindex s from 0 to 3, bdplayindex (s+1) mod 4 gives 2, (s+2) mod 4 gives 0, and
    /// any other value gives 1; e.g. s = 1 gives 2 for 2, 0 for 3 and 1 for 0. Values of
    /// dqplayindex above 2 use the last table.
    /// </summary>
    public byte Returnret(byte dqplayindex, byte bdplayindex)
    {
        byte ret = 0;
        if (dqplayindex == 0)
        {
            if (bdplayindex == 1)
            {
                ret = 2;
            }
            else if (bdplayindex == 2)
            {
                ret = 0;
            }
            else
            {
                ret = 1;
            }
        }
        else if (dqplayindex == 1)
        {
            if (bdplayindex == 2)
            {
                ret = 2;
            }
            else if (bdplayindex == 3)
            {
                ret = 0;
            }
            else
            {
                ret = 1;
            }
        }
        else if (dqplayindex == 2)
        {
            if (bdplayindex == 3)
            {
                ret = 2;
            }
            else if (bdplayindex == 0)
            {
                ret = 0;
            }
            else
            {
                ret = 1;
            }
        }
        else
        {
            if (bdplayindex == 0)
            {
                ret = 2;
            }
            else if (bdplayindex == 1)
            {
                ret = 0;
            }
            else
            {
                ret = 1;
            }
        }
        return ret;
    }
}
