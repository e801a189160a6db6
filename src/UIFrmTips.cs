using UnityEngine;
using System.Collections;
/// <summary>
/// 特殊提示类
/// </summary>
public class UIFrmTips : MonoBehaviour {
	UILabel lbTip;
	private static UIFrmTips self = null;
	public static UIFrmTips Self { get { return self; } }
	void Start () {
		if(self == null)
			self = this;
		lbTip = gameObject.transform.FindChild("lbTip").GetComponent<UILabel>();
		HideTip();
	}
	/// <summary>
	/// 显示提示
	/// </summary>
	/// <param name="type">提示类型</param>
	/// <param name="time">提示时间</param>
	public void ShowTip(int type, float time)
	{
        gameObject.SetActiveRecursively(true);
		if(type == 1)//理牌提示
		{
			lbTip.text = GameString.cnString.Tp_paidui;
		}
		else if(type == 2)//离开提示
		{
            // These checks only log; a null label still throws on the next line.
            if (lbTip == null)
            {
                Debug.Log("meizd label");
            }
            if(GameString.cnString.Tp_likai == null)
            {
                Debug.Log("meizd Tp_likai");
            }
			lbTip.text = GameString.cnString.Tp_likai;
		}
		else if(type == 3)//等待游戏开局
		{
			lbTip.text = GameString.cnString.Tp_wait;
		}
        // This is a separate if, not else-if, so type 4 is still handled after the branches above;
        // unknown types show the previous text.
        if (type == 4)
        {
            lbTip.text = GameString.cnString.gametip_exitDesk;
        }
		// A time of 0 or less keeps the tip up until HideTip is called; an earlier tip's hide timer
		// is cancelled so that it cannot close this one.
		StopAllCoroutines();
		if(time > 0)
			StartCoroutine(Hide(time));
	}
    IEnumerator Hide(float tm)
    {
        yield return new WaitForSeconds(tm);
        HideTip();
    }
	public void HideTip()
	{
		gameObject.SetActiveRecursively(false);
	}
}
