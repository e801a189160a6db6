/*
 * Controls a group of UI transforms from the tran array through a static Self, which the first
 * instance to start sets. Start hides every entry. Showtishi then activates entries 0, 2, 3 and 4,
 * leaving entry 1 inactive, so tran needs at least five elements. Shezhibutt_sfclick toggles one
 * entry's collider and its "Background" sprite together.
 */
using UnityEngine;

public class GameState : MonoBehaviour 
{
	public Transform[] tran;
    private static GameState gamest = null;
    public static GameState Self { get { return gamest; } }
	// Use this for initialization
	void Start () 
    {
        if (gamest == null)
        {
            gamest = this;
        }
        Hide();
	}
	

    public void Hide()
    {
        foreach(Transform i in tran)
        {
            i.gameObject.SetActiveRecursively(false);
        }
    }

    public void Showtishi()
    {
        tran[0].gameObject.SetActiveRecursively(true);
        tran[2].gameObject.SetActiveRecursively(true);
        tran[3].gameObject.SetActiveRecursively(true);
        tran[4].gameObject.SetActiveRecursively(true);
    }

    void Shezhibutt_sfclick(byte buttindex, bool isclick)
    {
        Collider tempCOLLIDER = tran[buttindex].GetComponent<Collider>();
        UISlicedSprite tempbuttsp = tran[buttindex].FindChild("Background").GetComponent<UISlicedSprite>();
        // When clickable, the collider is on and the sprite is "butt". When not, the collider is
        // off and the sprite is "onbutt", so input and look change together.
        if (isclick)
        {
            tempCOLLIDER.enabled = true;
            tempbuttsp.spriteName = "butt";
        }
        else
        {
            tempCOLLIDER.enabled = false;
            tempbuttsp.spriteName = "onbutt";
        }
    }
}
