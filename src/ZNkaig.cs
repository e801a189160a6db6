/*
 * Tracks two flags, Znkaig and Souf, set from byte codes where 1 means true and any other value
 * false, plus a checkbox state that Charbox copies into playchec. ChecSend4_41 sends only while
 * Souf is true. It sends 1 if playchec is checked and 2 if not, once when playchec differs from
 * Znkaig and again when iscf is set, so one call can send twice. Hide and Show toggle all tran
 * transforms; tran[0] stays active in both and only moves between two positions.
 */
using UnityEngine;

public class ZNkaig : MonoBehaviour {
    public Transform[] tran;
    public UICheckbox chec;
    private static ZNkaig zhkg=null;
    bool znkaig=false;
    public bool Znkaig
    {
        set
        {
            znkaig = value;
        }
        get
        {
            return znkaig;
        }
    }
    bool playchec = false;
    bool souf = false;
    public bool Souf
    {
        set { 
            souf=value;
        }
        get
        {
            return souf;
        }
    }
    public static ZNkaig Self
    {
        get {
            return zhkg;
        }
    }
   public bool iscf=false;
	// Use this for initialization
	void Start () {
        if (zhkg == null)
        {
            zhkg = this;
        }
        Hide_all();
	}
	
    public void Hide_all()
    {
        Hide();
        // Unlike Hide alone, this also deactivates tran[0].
        tran[0].gameObject.SetActiveRecursively(false);
    }
    public void Allkaig(byte ret)
    {
        if (ret == 1)
        {
            Souf = true;
        }
        else
        {
            Souf = false;
        }
    }
    public void Hide() {
        foreach (Transform tmp in tran)
        {
            tmp.gameObject.SetActiveRecursively(false);
        }
        tran[0].gameObject.SetActiveRecursively(true);
        tran[0].localPosition = new Vector3(-45.0f, 100, 0);
    }
    public void Show()
    {
        foreach (Transform tmp in tran)
        {
            tmp.gameObject.SetActiveRecursively(true);
        }
        tran[0].localPosition = new Vector3(-50, -55, 0);
    }
    private void Charbox()
    {
        playchec = chec.isChecked;
    }
    public void SetZnkaig(byte ret)
    {
        if (ret == 1)
        {
            Znkaig = true;
        }
        else
        {
            Znkaig = false;
        }
        // Receiving a value also clears iscf, so afterwards ChecSend4_41 sends only on a mismatch.
        if (iscf)
        {
            iscf = false;
        }
    }
    //发送4_41
    public void ChecSend4_41()
    {
        if (Souf) {
            if (znkaig != playchec)
            {
                if (playchec)
                {
                    GameMsg.Self.SendMsg_4_41(1);
                }
                else
                {
                    GameMsg.Self.SendMsg_4_41(2);
                }
            }
            if(iscf){
                if (playchec)
                {

                    GameMsg.Self.SendMsg_4_41(1);
                }
                else
                {
                    GameMsg.Self.SendMsg_4_41(2);
                }
            }
         }
    }
}
