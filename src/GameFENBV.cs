/*
 * Sizes and positions the hand camera and several UI elements to suit the screen's aspect ratio.
 * Start calls SetMainScreen once, so the layout is set when the object starts. SetMainScreen takes
 * width divided by height and checks it against 16:9, 16:10, 3:2 and 4:3 in that order. The first
 * match applies a fixed set of positions and scales, and any other ratio falls to a default set.
 * Every branch also writes the countdown position into UIDaoJiShi.Self, so that singleton must
 * already exist when this runs.
 */
using UnityEngine;

public class GameFENBV : MonoBehaviour 
{
    public Camera main_camera;       //主摄像机
	public Camera hand_camera;		//手牌相机

	/// <summary>
	/// The fields below are scene transforms assigned in the inspector; only the 4:3 branch uses
	/// daojishi, gamesatebutt, Teach_butt and fangdi.
	/// </summary>
	public Transform chupaimb ;

	public Transform buttmb ;

	public Transform suanfmb;

	public Transform daojs ;

	public Transform tishi;

	public Transform daojishi;

	public Transform gamesatebutt;

	public Transform[] Teach_butt;

	public Transform fangdi;

	void Start()
	{
		SetMainScreen();
	}

	void SetMainScreen()
	{
		// Float casts matter here: integer division would give 1 for 1920/1080. Traced, 1920/1080
		// = 1.777, which is within 0.1 of 1.77 and takes the first branch.
		float rate = (float)Screen.width/(float)Screen.height;
		if(Mathf.Abs(rate - 1.77f) < 0.1f)
		{
			hand_camera.orthographicSize = 1.2f;
			hand_camera.transform.localPosition = new Vector3(0,4,-1.65f);
			chupaimb.localPosition = new Vector3(150,0,-20);
			chupaimb.localScale = new Vector3(1.3f,1.3f,1);
			buttmb.localPosition = new Vector3(0,150,-5);
			buttmb.localScale = new Vector3(1.1f,1.1f,1);
			suanfmb.localScale = new Vector3(1,1,1);
			tishi.localPosition = new Vector3(0,48,-50);
			tishi.localScale = new Vector3(0.8f,0.8f,1);
			UIDaoJiShi.Self.jishipos = new Vector3(408,150,0);
		}
		else if(Mathf.Abs(rate - 1.6f) < 0.05f)
		{
			hand_camera.orthographicSize = 1.3f;
			hand_camera.transform.localPosition = new Vector3(0,4,-1.6f);
			chupaimb.localPosition = new Vector3(140,0,-20);
			chupaimb.localScale = new Vector3(1.2f,1.2f,1);
			buttmb.localPosition = new Vector3(0,150,-5);
			buttmb.localScale = new Vector3(1f,1f,1);
			suanfmb.localScale = new Vector3(1,1,1);
			tishi.localPosition = new Vector3(0,48,-50);
			tishi.localScale = new Vector3(0.8f,0.8f,1);
			UIDaoJiShi.Self.jishipos = new Vector3(365,147,0);
		}
		else if(Mathf.Abs(rate - 1.5f) < 0.1f) 
		{
			hand_camera.orthographicSize = 1.4f;
			hand_camera.transform.localPosition = new Vector3(0,4,-1.55f);
			chupaimb.localPosition = new Vector3(130,0,-20);
			chupaimb.localScale = new Vector3(1.1f,1.1f,1);
			buttmb.localPosition = new Vector3(0,150,-5);
			buttmb.localScale = new Vector3(0.9f,0.9f,0.9f);
			suanfmb.localScale = new Vector3(0.8f,0.8f,1);
			tishi.localPosition = new Vector3(0,48,-50);
			tishi.localScale = new Vector3(0.8f,0.8f,1);
			UIDaoJiShi.Self.jishipos = new Vector3(337,147,0);
		}
		else if(Mathf.Abs(rate - 1.33f) < 0.1f)
		{
			main_camera.fieldOfView = 15;
			hand_camera.orthographicSize = 1.6f;
			hand_camera.transform.localPosition = new Vector3(0,4,-1.45f);
			chupaimb.localPosition = new Vector3(118,0,-20);
			chupaimb.localScale = new Vector3(1f,1f,1);
			buttmb.localPosition = new Vector3(0,150,-5);
			buttmb.localScale = new Vector3(0.8f,0.8f,0.8f);
			suanfmb.localScale = new Vector3(0.8f,0.8f,1);
			tishi.localPosition = new Vector3(0,48,-50);
			tishi.localScale = new Vector3(0.8f,0.8f,1);
			UIDaoJiShi.Self.jishipos = new Vector3(282,155,0);
			daojishi.localScale = new Vector3(1,1,1);
			gamesatebutt.localScale = new Vector3(1.2f,1.2f,1);
			// Teach_butt needs at least two elements here, or this line throws.
			Teach_butt[0].transform.localPosition = new Vector3(342,0,0);
			Teach_butt[1].transform.localPosition = new Vector3(-342,0,0);
			fangdi.transform.localPosition = new Vector3(-175,-29,0);
		}
		else
		{
			hand_camera.orthographicSize = 1.2f;
			hand_camera.transform.localPosition = new Vector3(0,4,-1.65f);
			chupaimb.localPosition = new Vector3(150,0,-20);
			chupaimb.localScale = new Vector3(1.3f,1.3f,1);
			buttmb.localPosition = new Vector3(0,150,-5);
			buttmb.localScale = new Vector3(1.1f,1.1f,1);
			suanfmb.localScale = new Vector3(1,1,1);
			tishi.localPosition = new Vector3(0,48,-50);
			tishi.localScale = new Vector3(0.8f,0.8f,1);
			UIDaoJiShi.Self.jishipos = new Vector3(380,150,0);
		}
	}
}
