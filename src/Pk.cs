/*
 * Drives one card's view. RealVal unpacks a packed integer into a rank and a suit code and picks
 * the sprites. PaiCheck, ISelected and Insulate move the card, resize its collider, tint an
 * overlay and set eventsate, which gates the static mouse events. The MoveTo overloads either snap
 * the card or start a coroutine that interpolates over a duration. PaiCheck stores its field
 * before reacting, and ISelected reads that field, so the order of these setters matters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Pk : MonoBehaviour
{
	public UISlicedSprite tmp_back;
	public UISlicedSprite tmp_face;
	public UISlicedSprite tmp_paival;
	public UISlicedSprite tmp_dhua;
	public UISlicedSprite tmp_xhua;
	public UISlicedSprite tmp_col;
	
	public Transform pai;
	public BoxCollider col;
	
	/// <summary>
	/// Packed card value: the low five bits hold the rank and bits five to eight hold the suit
	/// code. Set it through RealVal so the sprites follow.
	/// </summary>
	private int realVal;
	
	private PaiCheckType paicheck;
	
	public bool eventsate = false;//允许点击切换选中
	
	private bool insulate = false;//隔离状态
	
	private bool visible = false;
	/// <summary>
	/// Reads the low five bits as the rank, except that 0x0F reads as 2. Example: 0x8F gives 0x0F,
	/// so 2, while 0x2E gives 14.
	/// </summary>
	public byte Paival{
		get {
			if((realVal & 0x1F) == 0x0F){
				return 0x02;
			}
			else
				return (byte)(realVal & 0x1F);
		}
	}
	
	/// <summary>
	/// Reads bits five to eight as the suit code. Example: 0x8F &gt;&gt; 5 is 4. GetpaiValRes picks
	/// suit sprites only for 0x01, 0x02, 0x04 and 0x08.
	/// </summary>
	public byte Huase{
		get{
			return (byte)((realVal >> 5) & 0x0F); 
		}
	}
	
	public int RealVal{
		get{
			return realVal;
		}
		set{
			realVal = value;
			GetpaiValRes(realVal);
		}
	}
	
	public PaiCheckType PaiCheck{
		set{
			paicheck = value;
			SetPaiCheck(paicheck);
		}
		get{
			return paicheck;
		}
	}
	
	/// <summary>
	/// In No_check, insulation is cleared only when it is set, so a card that is not insulated
	/// keeps the overlay color Color gave it. ISelected false then moves the card back, because
	/// paicheck already holds No_check.
	/// </summary>
	private void SetPaiCheck(PaiCheckType paistate){
		switch(paistate){
			case PaiCheckType.No_check:
				if(insulate){Insulate = false;}//要先判断特殊效果
				ISelected = false;
				eventsate = true;
				break; 
			case PaiCheckType.TD_check:
				Insulate = true;
				break;
			case PaiCheckType.ZD_check:
				Insulate = true;
				break;
			case PaiCheckType.WD_check:
				Insulate = true;
				break;
			case PaiCheckType.TIM_check:
				ISelected = true;
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// Suit codes 0x01 and 0x04 add the _2 suffix to the rank sprite name. Other codes keep the
	/// name bare, and an unknown code leaves the suit sprites unchanged.
	/// </summary>
	private void GetpaiValRes(int val){
		byte n = Huase;
		string s_h = string.Empty;//用于得到牌值后缀
		tmp_dhua.transform.localScale = new Vector3(66,81,1);
		// The small suit icon is shown again, since ranks above 15 hide it.
		tmp_xhua.enabled = true;
		if(n == 0x01){//方块
	        tmp_xhua.spriteName = "xfang";
			s_h = "_2";
			tmp_dhua.spriteName = "dfang";
		}
		else if(n == 0x02){//梅花
			tmp_xhua.spriteName = "xmei";
			tmp_dhua.spriteName = "dmei";
	    }
		else if(n == 0x04){//红心
	        tmp_xhua.spriteName = "xxin";
			tmp_dhua.spriteName = "dxin";
			s_h = "_2";
	    }
		else if(n == 0x08){//桃心
	        tmp_xhua.spriteName = "xtao";
			tmp_dhua.spriteName = "dtao";
	    }

		tmp_paival.transform.localScale = new Vector3(18, 30, 1);
		if(Paival < 14)
		{//2-13
			tmp_paival.spriteName = Paival.ToString() + s_h;
			// Ranks 11 to 13 replace the large suit art with a letter sprite and enlarge it.
			if(Paival > 10){
				if(Paival == 11){
					tmp_dhua.spriteName = "J";
				}else if(Paival == 12){
					tmp_dhua.spriteName = "Q";
				}else if(Paival == 13){
					tmp_dhua.spriteName = "K";
				}
				tmp_dhua.transform.localScale = new Vector3(80,115,1);
			}
		}
		else if(Paival < 16){
			// For rank 14 the modulo result is replaced on the next line by "1". Example: suit
			// 0x04 gives "1_2".
			tmp_paival.spriteName = (Paival % 13).ToString() + s_h;
			if(Paival == 14)
				tmp_paival.spriteName = "1" + s_h;
		}
		else{
			// Ranks 16 and 17 have no small suit icon and use taller rank art.
			if(Paival == 16){
				tmp_paival.spriteName = "14";
			}else if(Paival == 17){
				tmp_paival.spriteName = "15";
			}
			tmp_xhua.enabled = false;
			tmp_dhua.transform.localScale = new Vector3(80,115,1);
			tmp_paival.transform.localScale = new Vector3(18, 65, 1);
		}
	}
	
	public bool To2D{
		set {
			if(value){
				Visible = value;
				LayerHelper.SetLayer(this.transform,true);
			}
		}
	}
	public bool To3D{
		set {
			if(value){
				Visible = value;
				LayerHelper.SetLayer(this.transform,false);
			}
		}
	}
	/// <summary>
	/// Rotates the pai child, not this object, 180 degrees about x when true and back to identity
	/// when false. PaiZTurn adds 90 degrees about y.
	/// </summary>
	public bool TurnRound{
		set{
			if(value){
				pai.localRotation = Quaternion.Euler(180,0,0);
			}
			else{
				pai.localRotation = Quaternion.Euler(0,0,0);
			}
		}
	}
	public bool PaiZTurn{
		set{
			if(value){
				pai.localRotation = Quaternion.Euler(180,90,0);
			}
			else{
				pai.localRotation = Quaternion.Euler(0,90,0);
			}
		}
	}
	public void XuanMaterial(bool isalphal){
	}
	
	
	/// <summary>
	/// Selecting shifts local x to -0.1 and widens the collider from 0.7 to 0.8, with its center
	/// offset by 0.05. Deselecting restores these only in No_check, so a card in any other check
	/// state stays where it is.
	/// </summary>
	public bool ISelected{
		set{
			if(value){
				this.transform.localPosition = new Vector3(-0.1f,this.transform.localPosition.y,this.transform.localPosition.z);
				col.size = new Vector3(0.8f,0.01f,0.6f);
				col.center = new Vector3(0.05f,0,0);
			}
			else{
				if(paicheck == PaiCheckType.No_check){
					this.transform.localPosition = new Vector3(0f,this.transform.localPosition.y,this.transform.localPosition.z);
					col.size = new Vector3(0.7f,0.01f,0.6f);
					col.center = new Vector3(0f,0,0);
				}
			}
		}
	}
	
	/// <summary>
	/// Insulating snaps x to 0, shows the overlay at alpha 100 of 255 and blocks mouse events.
	/// Clearing makes the overlay fully transparent and enables events again. The collider is not
	/// touched.
	/// </summary>
	public bool Insulate{
		set{
			insulate = value;
			if(insulate){
				this.transform.localPosition = new Vector3(0f,this.transform.localPosition.y,this.transform.localPosition.z);
				tmp_col.color = new Color32(255,255,255,100);
				eventsate = false;
			}
			else{
				tmp_col.color = new Color32(255,255,255,0);
				eventsate = true;
			}
		}
	}
	
	public bool Color{
		set{
			if(value){
				tmp_col.enabled = false;
			}
			else{
				tmp_col.enabled = true;
				tmp_col.color = new Color32(255,255,255,100);
			}
		}
	}
	
	public bool Visible{
		get{
			return visible;
		}
		set{
			visible = value;
			if(gameObject.active != value){
				if(value){
					gameObject.SetActiveRecursively(true);
				}
				else
					gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	/// <summary>
	/// PaiCheck No_check sets eventsate to true, so the next line turns it back off. The card ends
	/// hidden, deselected and rotated 180 degrees.
	/// </summary>
	public void Init(){
		this.PaiCheck = PaiCheckType.No_check;
		this.eventsate = false;
		this.Visible = false;
		this.TurnRound = true;
	}
	
	/// <summary>
	/// A coroutine can't run on an inactive object, so a time of zero or less, or an inactive card,
	/// snaps straight to topos in world space.
	/// </summary>
	public void MoveTo(  Vector3 topos ,  float   time  ){
		
		if(time > 0 && gameObject.active){
			StartCoroutine(moveTrans( topos , time));
		}else  {
			this.transform.position = topos;
		}
	}

	/// <summary>
	/// Lerp clamps its factor to 1, so the frame on which the elapsed time reaches time lands
	/// exactly on toPos. Example: time 0.5 with frames at 0.2, 0.45 and 0.6 gives factors 0.4, 0.9,
	/// then 1.2 clamped to 1.
	/// </summary>
	IEnumerator   moveTrans(Vector3 toPos , float time ){
		float val = 0;
		float smoothval = 0f;
		float bTime = Time.time;
		Vector3 fpos = this.transform.position;
		while(val < time){
			val = Time.time - bTime;
			smoothval = val / time;
			this.transform.position = Vector3.Lerp( fpos , toPos , smoothval );
			yield return 2;
		}
	}

	
	
	
	/// <summary>
	/// Keeps x and y from frompos and takes only z from topos. Unlike the first overload, it works
	/// in local position.
	/// </summary>
	public void MoveTo(  Vector3 frompos  ,Vector3 topos ,  float   time  ){
		topos = new Vector3(frompos.x,frompos.y,topos.z);
		if(time > 0 && gameObject.active){
			StartCoroutine(moveTrans(frompos , topos , time));
		}else  {
			this.transform.localPosition = topos;
		}
	}
	

	
	IEnumerator   moveTrans(Vector3 frompos, Vector3 topos , float time ){
		float val = 0;
		float smoothval = 0f;
		float bTime = Time.time;
		while(val < time){
			val = Time.time - bTime;
			smoothval = val / time;
			this.transform.localPosition = Vector3.Lerp( frompos , topos , smoothval );
			yield return 2;
		}
		
	}
	
	
	public void MoveTo(   Transform fromTrans  ,Transform toTrans ,  float  time  ){
		if(time > 0 && gameObject.active){
			StartCoroutine(moveTrans( fromTrans  ,toTrans , time));
		}else  {
			this.transform.position = toTrans.position;
			this.transform.rotation = toTrans.rotation;
			this.transform.localScale = toTrans.localScale;
		}
	}

	
	/// <summary>
	/// Start and end values are read once, so moving either transform later doesn't change the
	/// path.
	/// </summary>
	IEnumerator   moveTrans(Transform fromTrans ,  Transform toTrans , float time ){
		float val = 0;
		float smoothval = 0f;
		float bTime = Time.time;
		Vector3 fpos = fromTrans.position;
		Vector3 tpos = toTrans.position;
		Vector3 fscale = fromTrans.localScale;
		Vector3 tscale = toTrans.localScale;
		
		Quaternion fqua = fromTrans.rotation;
		Quaternion tqua = toTrans.rotation;
		
		while(val < time){
			val = Time.time - bTime;
			smoothval = val / time;
			this.transform.position = Vector3.Lerp( fpos , tpos , smoothval );
			this.transform.rotation = Quaternion.Slerp( fqua , tqua , smoothval );
			this.transform.localScale = Vector3.Lerp( fscale , tscale , smoothval );
			yield return 2;
		}
	}
	
	public void PlayAlpha(byte fromalpha,  byte  toalpha ,  float time) {
		XuanMaterial(true);
        if(time > 0 && gameObject.active){
			StartCoroutine(AlphaAnim(fromalpha , toalpha , time));
		}
    }
	
	/// <summary>
	/// Waits out the duration, then hides the card if toalpha is 0.
	/// </summary>
	IEnumerator AlphaAnim(byte fromalpha,byte toalpha, float time) {
		float val = 0;
		float smoothval = 0f;
		float bTime = Time.time;
		while(val < time){
			val = Time.time - bTime;
			smoothval = val / time;
			yield return 2;
		}
		if(toalpha == 0){
			Visible = false;
		}
    }
	
	/// <summary>
	/// The events are static, so one subscriber hears every card and receives the card as its
	/// argument. Unity calls the mouse methods below only for objects that have a collider.
	/// </summary>
	public delegate void paiEvent(Pk self);
	public static event paiEvent paiClick;
	public static event paiEvent paiMouseIn;
	public static event paiEvent paiMouseOut;
	
	void OnMouseDown() {
		if(eventsate){
			if(paiClick != null){
				paiClick(this);
			}
		}
    }
	

	void OnMouseEnter(){
		if(eventsate){
			if(paiMouseIn != null){
				paiMouseIn(this);
			}
		}
    }
	
	void OnMouseExit(){
		if(eventsate){
			if(paiMouseOut != null){
				paiMouseOut(this);
			}
		}
    }
	
}
