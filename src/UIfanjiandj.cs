/*
 * Shows and hides the three panels back, fanjiandj and caifubl, and the first started instance is
 * reachable as Self. Showfanjdj and Showcaifu each turn on back plus one panel and write a number
 * into a child UILabel named coin or caifu. They leave the other panel as it was, so Hide is what
 * resets all three.
 */
using UnityEngine;

public class UIfanjiandj : MonoBehaviour
{
	public Transform back;
	public Transform fanjiandj;
    public Transform caifubl;
    private static UIfanjiandj uifanjidj=null;
    public static UIfanjiandj Self
    {
        get
        {
            return uifanjidj;
        }
    }
    void Start()
    {
        if (uifanjidj == null) { 
            uifanjidj=this;
        }
        Hide();
    }
    public void Hide()
    {
        back.gameObject.SetActiveRecursively(false);
        fanjiandj.gameObject.SetActiveRecursively(false);
        caifubl.gameObject.SetActiveRecursively(false);
    }
    public void Show()
    {
        back.gameObject.SetActiveRecursively(true);
        fanjiandj.gameObject.SetActiveRecursively(true);
        caifubl.gameObject.SetActiveRecursively(true);
    }
    public void Showfanjdj(long dj)
    {
        back.gameObject.SetActiveRecursively(true);
        fanjiandj.gameObject.SetActiveRecursively(true);
        UILabel coin=fanjiandj.FindChild("coin").GetComponent<UILabel>();
        coin.text = dj.ToString();
    }
    public void Hide_caifubelv()
    {
        caifubl.gameObject.SetActiveRecursively(false);
    }
    public void Showcaifu(int caifu)
    {
        back.gameObject.SetActiveRecursively(true);
        caifubl.gameObject.SetActiveRecursively(true);
        UILabel coin=caifubl.FindChild("caifu").GetComponent<UILabel>();
        // A caifu of 3 shows as X3.
        coin.text = "X" + caifu.ToString();
    }
}
