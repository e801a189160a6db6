/*
 * Shows a three-page tutorial overlay when a player with no recorded wins or losses logs in. The
 * login handler turns off the hall UI camera and a behaviour on it while the overlay is up. Page
 * clicks slide the panel and scale the pages in a coroutine, and the login click hides the overlay
 * and turns the camera and behaviour back on.
 */
using UnityEngine;
using System.Collections;

public class Now_Teach : MonoBehaviour 
{
	public Transform[] tran;
	public Transform[] page;
	public Transform panel;
	/// <summary>
	/// Blocks page clicks while a slide is running; moveScale clears it when the slide ends.
	/// </summary>
	private bool inanim;
	private static Now_Teach teach = null;
	private int lastindex;
    private int index;
	
	public static Now_Teach Self
	{
		get { return teach; }
	}
	// Use this for initialization
	void Start () 
	{
		if (teach == null)
		{
			teach = this;
		}
		// The handler is added on every Start and removed in OnDestroy.
		MessageLogic.event_LoginGame += new Event_LoginGame(MessageLogic_event_LoginGame);
        Hide();
	}

	void OnDestroy()
	{
		MessageLogic.event_LoginGame -= new Event_LoginGame(MessageLogic_event_LoginGame);
	}

    void MessageLogic_event_LoginGame(int ret, Player p)
    {
        if (ret == 1 && p.GameLoseNum + p.GameWinNum == 0)
        {
            UIHall.static_hallUICamera.enabled = false;
            UIHall.static_hallUICamera.gameObject.GetComponent<MonoBehaviour>().enabled = false;
            Show();
        }
    }

    void Hide()
    {
        foreach (Transform tr in tran)
        {
            tr.gameObject.SetActive(false);
        }
    }

    public void Show()
    {
        foreach (Transform tr in tran)
        {
            tr.gameObject.SetActive(true);
        }
    }

    void nextpage_click()
    {
        if(!inanim && index < 2)
        {
            inanim = true;
            index ++;
            // Pages sit 550 units apart, so page 2 puts the panel at x = -1100; index stays within
            // 0 to 2.
            Vector3 pos = new Vector3(-1 * index * 550, 32,0);
            MoveTo(pos, 0.3f);
        }
    }
    void lastpage_click()
    {
        if (!inanim && index > 0)
        {
            inanim = true;
            index--;
            Vector3 pos = new Vector3(-1 * index * 550, 32, 0);
            MoveTo(pos, 0.3f);
        }
    }
    void GameLongin_click()
    {
        Hide();
        UIHall.static_hallUICamera.enabled = true;
        UIHall.static_hallUICamera.gameObject.GetComponent<MonoBehaviour>().enabled = true;
    }
    public void MoveTo(Vector3 pos, float time)
    {
        // Coroutines cannot start on an inactive object, so in that case, or with no time, the
        // panel jumps straight to the target.
        if (time > 0 && gameObject.active)
        {
            StartCoroutine(moveScale(pos,time));
        }
        else
        {
            panel.localPosition = pos;
        }
    }
    private IEnumerator moveScale(Vector3 endPos, float time)
    {
        float val = 0;
        float smoothval = 0;
        float bTime = Time.time;
        Vector3 begPos = panel.localPosition;
        Vector3 minscale = new Vector3(10f, 10f, 10f);
        Vector3 maxscale = new Vector3(17f, 17f, 17f);
        while (val < time)
	    {
            val = Time.time - bTime;
            smoothval = val / time;
            // The page being left shrinks from scale 17 to 10 while the new page grows from 10 to
            // 17. Lerp clamps its factor, so the last frame lands exactly on the targets.
            page[lastindex].localScale = Vector3.Lerp(maxscale, minscale, smoothval);
            page[index].localScale = Vector3.Lerp(minscale, maxscale, smoothval);     
		    panel.localPosition = Vector3.Lerp(begPos,endPos,smoothval);
            yield return 2;
	    }
        inanim = false;
        lastindex = index;
    }
}
