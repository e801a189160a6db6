/*
 * Shows a countdown overlay, and when it runs out takes an action chosen by the option it was
 * started with. ShowOper places and shows the overlay and starts the playAni coroutine, which
 * updates the number once per whole second. In the last seconds it also flashes the background and
 * plays a tick. flaAni marks a running countdown: ShowOper is ignored while it is set, and Hide
 * acts only while it is set. Calling Hide during the countdown also stops the coroutine before it
 * reaches its expiry action.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 倒计时处理类
/// </summary>
public class UIDaoJiShi : MonoBehaviour {
    public UILabel zi;
    public Animation zi_ani;
    public UISlicedSprite back;
    /// <summary>
    /// 1 and 2 select the expiry action in playAni; Hide sets it back to 0.
    /// </summary>
    byte opt =0;
    public bool flaAni = true;
    float ExpAniTime = 1f;
    public Vector3 jishipos = new Vector3(380,150,0);
    private static UIDaoJiShi uidjs = null;
    public static UIDaoJiShi Self { get { return uidjs; } }
	// Use this for initialization
	void Start () {
        if (uidjs == null)
            uidjs = this;
        Hide();
	}
	
    public void Hide()
    {
        if (flaAni)
        {
            gameObject.SetActiveRecursively(false);
            flaAni = false;
            opt = 0;
        }
    }
    public void ShowOper(byte djopt,float tm)
    {
        if (!flaAni)
        {
            if (djopt == 1)
            {
                transform.localPosition = jishipos;
            }
            else
            {
                transform.localPosition = new Vector3(0, 0, 0);
            }
            gameObject.SetActiveRecursively(true);
            flaAni = true;
            opt = djopt;
            ExpAniTime = tm;
            StartCoroutine(playAni(tm));
        }
    }
    IEnumerator playAni(float time)
    {
        zi.transform.localScale = new Vector3(30, 30, 0);
        float begTime = Time.time;
        float deltaTime = 0;
        float smoothval = 0;
        int lastTime = 0;
        while (deltaTime < time && flaAni)
        {
            deltaTime = Time.time - begTime;
            smoothval = 1 - deltaTime / ExpAniTime;
            // Adding 1 before the truncation shows the current second counting down. With
            // ExpAniTime 10, an elapsed time of 0.3 gives (int)10.7 = 10, and an elapsed time of
            // 9.9 gives 1.
            int leftTime = (int)(ExpAniTime - deltaTime + 1);
            if (!transform.active)
            {
                break;
            }
            // The label changes only when the second changes. At an elapsed time of 0 with a time
            // of 10, leftTime is 11, and that first value is skipped instead of shown.
            if (leftTime <= time && leftTime != lastTime)
            {
                if (leftTime < 8)
                {
                    StartCoroutine(BackAnim());
                    zi_ani.Play();
                    SoundHelper.Self.PlaySound("jishi",SoundType.uiSound);
                }
                zi.text = leftTime.ToString();
                lastTime = leftTime;
            }
            yield return 3;
        }
        // This is false if Hide ran during the countdown, and then no expiry action is taken.
        if (flaAni)
        {
            switch (opt)
            {
                case 1:
                    PkHelp.Self.UIdaojishi();
                    break;
                case 2:
                    // Unless the local player's state is Access, this sends the ACCNT_UP
                    // operation. In a type-1 desk whose owner is someone else, it also sends the
                    // out-room action to leave the room.
                    if (Desk.Players[0].State != (byte)AccountState.Access)
                    {
                        if (Desk.DeskType == 0)
                        {
                            MessageLogic.SendMsg_3_1((byte)AccountOperate.ACCNT_UP, 0, 0);//匹配中取消匹配
                        }
                        else if (Desk.DeskType == 1 && Desk.Owner != Desk.Players[0].Uid)
                        {
                            MessageLogic.SendMsg_3_1((byte)AccountOperate.ACCNT_UP, 0, 0);
                            MessageLogic.SendMsg_2_11((byte)EnterAndLeaveDeskCmd.ACTION_OUT_ROOM, Room.currRoomInfo.roomIndex, 0, 0, 0, 0);//退出
                        }
                    }
                    UIMainOper.Self.ShowGameOper(1);
                    break;
            }
            Hide();
        }
        
    }

    /// <summary>
    /// Fades the green and blue channels from 255 to 0 and back, over 0.5 s each way, tinting the
    /// background red for one second at alpha 125. playAni starts one pulse per second, so pulses
    /// do not pile up.
    /// </summary>
    IEnumerator BackAnim()
    {
        float time = 0.5f;
        float val = 0;
        float smoothval = 0;
        float bTime = Time.time;
        byte col = 0;
        while (val < time)
        {
            val = Time.time - bTime;
            smoothval = val / time;
            col = (byte)Mathf.Lerp(255, 0, smoothval);
            back.color = new Color32(255, col, col, 125);
            yield return 2;
        }
        val = 0;
        smoothval = 0;
        bTime = Time.time;
        while (val < time)
        {
            val = Time.time - bTime;
            smoothval = val / time;
            col = (byte)Mathf.Lerp(0, 255, smoothval);
            back.color = new Color32(255, col, col, 125);
            yield return 2;
        }
    }
}
