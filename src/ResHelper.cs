/*
 * Caches card textures in static state. The first GetPukeRes call loads one texture per byte in
 * paikey from Resources, named by the key in decimal, and later calls read the dictionary.
 * ChineseString loads a text asset on every call and logs an error when it is missing.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResHelper : MonoBehaviour 
{
	private static Dictionary<byte, Texture> PukeRes = new Dictionary<byte,Texture>();
	
	private static bool paiInited = false;
	
	private static readonly byte[] paikey = {
		0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 
		0x0F, 0x10, 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18, 0x19, 0x1A, 0x1B, 0x1C, 0x1D, 
		0x1E, 0x1F, 0x20, 0x21, 0x22, 0x23, 0x24, 0x25, 0x26, 0x27, 0x28, 0x29, 0x2A, 0x2B, 0x2C, 
		0x2D, 0x2E, 0x2F, 0x30, 0x31, 0x32, 0x33, 0x34, 0x35, 0x36, 0x37, 0x38};
	
	private static void InitPukeRes(){
		// The flag stops a second pass, which would fail because Dictionary.Add rejects keys it
		// already holds.
		if(!paiInited){
			foreach(byte id in paikey){
				string idstr = id.ToString();
				PukeRes.Add(id,(Texture)Resources.Load("PkTexture/"+idstr));
			}
			paiInited = true;
		}
	}
	
	public static Texture GetPukeRes(byte val){
		InitPukeRes();
		if(PukeRes.ContainsKey(val)){
			return PukeRes[val];
		}
		return null;
	}
	
	public static TextAsset ChineseString() {
		TextAsset txt = (TextAsset)Resources.Load("Chinese/chineseString");
		if(txt == null){
			Debug.LogError("load Chinese/chineseString false");
		}
		return txt;
	}
	
}
