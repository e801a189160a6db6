/*
 * Keeps the first started instance as Self, hides every Allok transform at start, and Showplayok
 * reactivates the single entry at the given index.
 */
using UnityEngine;

public class UIchupOk : MonoBehaviour
{
	public Transform[] Allok;
    private static UIchupOk uichupok = null;
    public static UIchupOk Self
    {
        get
        {
            return uichupok;
        }
    }
    void Start()
    {
        if (uichupok == null)
        {
            uichupok = this;
        }
        Hide();
    }
    public void Hide()
    {
        foreach (Transform tran in Allok)
        {
            tran.active = false;
        } 
    }
    public void Showplayok(byte playindex)
    {
        Allok[playindex].active = true;
    }
}
