/*
 * Builds and manages the 52 card objects of the deck shown on the table. Start clones Preset under
 * KeyPoint[0] and places the cards on a rising circle computed by Paidui. Init restores that
 * layout, Xipai shows every card, and each Fapai hides the next card. index counts the cards
 * dealt, and Tou exposes the next card's transform.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DeskPai : PaiParameter
{
    private const int deskN = 52;
    private const int deskpaiR = 1;

    public GameObject Preset;
    private List<Pk> Allpai = new List<Pk>();

    // 绑定牌面数据与位置
    private Dictionary<Vector3, Vector3> Paipos = new Dictionary<Vector3, Vector3>();
    /// <summary>
    /// Next card to deal; Fapai stops advancing once it reaches the card count.
    /// </summary>
    private int index ;
    /// <summary>
    /// Valid only while index is below the card count.
    /// </summary>
    public Transform Tou{
        get
        {
            return Allpai[index].transform;
        }
    }
	
  
    void Start()
    {
        Paipos = Paidui(deskN, deskpaiR, KeyPoint[0].position);
        for (int i = 0; i < deskN; i++)
        {
            GameObject final = Instantiate(Preset) as GameObject;
            final.transform.parent = KeyPoint[0];
            final.transform.localScale = new Vector3(1, 1, 1);
            final.transform.localRotation = Quaternion.identity;
            Pk tmp = final.GetComponent<Pk>();
            tmp.Visible = false;
            Allpai.Add(tmp);
        }
        SetPos();
    }

    private void SetPos()
    {
        int jj = 0;
        // Keys and Values are walked in the dictionary's shared order, so card jj gets the
        // position and rotation of the same entry.
        foreach (Vector3 item in Paipos.Keys)
        {
            Allpai[jj].transform.localPosition = item;
            jj++;
        }
        jj = 0;
        foreach (Vector3 item in Paipos.Values)
        {
            Allpai[jj].transform.localRotation = Quaternion.Euler(item);
            jj++;
        }
    }

    public Dictionary<Vector3, Vector3> Paidui(int n, int r, Vector3 yuandian)
    {
        Dictionary<Vector3, Vector3> tmpdic = new Dictionary<Vector3, Vector3>();
        // Integer division happens before the float conversion: for 52 cards, 360 / 45 = 8
        // degrees, so card 45 comes back to angle 0.
        float luodu = (360 / (n - 7));
        float paioffright = (360 / (n - 7));

        for (int i = 0; i < n; i++)
        {
            float jiaox = Mathf.Sin(luodu * i * Mathf.PI / 180) * r;
            float jiaoz = Mathf.Cos(luodu * i * Mathf.PI / 180) * r;
            float dewx = yuandian.x + jiaox;
            float dewz = yuandian.z + jiaoz;
            // Height rises by 0.001 per card, which also makes every key distinct, so Add never
            // meets a duplicate.
            Vector3 final = new Vector3(dewx, i * 0.001f, dewz);
            Vector3 paioffall = new Vector3(0, i * paioffright + 90, 0);
            tmpdic.Add(final, paioffall);
        }
        return tmpdic;
    }

    public void Init()
    {
        foreach (Pk tmp in Allpai)
        {
            tmp.Init();
        }
        index = 0;
        SetPos();
    }

	public void Xipai(float time)
    {
		StartCoroutine (XipaiAnim (time));
	}

	/// <summary>
	/// 飞牌
	/// </summary>
	/// <param name="time">洗牌时间</param>
	/// <returns></returns>
	IEnumerator XipaiAnim(float time)
    {		
		int leng = Allpai.Count;
		for (int i = 0;i < leng;i++)
        {
			Allpai[i].Visible = true;
		}
        yield return null;
	}

    public void Fapai()
    {
        if (index < Allpai.Count)
        {
            // The post-increment hides the current card and then moves index to the next one.
            Allpai[index++].Visible = false;
        }
    }
}
