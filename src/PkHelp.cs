/*
 * Classifies card groups, compares groups of the same kind and picks rows automatically when the
 * countdown ends. Get_paitype reorders a group through paiorder so that the largest same-rank
 * group leads, then runs the Is_ tests from strongest to weakest. Most Cont_ comparers read fixed
 * positions of that order. UIdaojishi splits the hand through Take_maxpaizu, which scores every
 * five-card subset. Separately, ALLHANPAI keeps rank and suit counts that Addpaizu and Losepaizu
 * adjust.
 */
using UnityEngine;
using System.Collections.Generic;

public class PkHelp : MonoBehaviour {
	
	private List<int> Mypai;
	/// <summary>
	/// Counts indexed by suit index and rank. Rows 0 to 3 are per suit from Getpaihuase and row 4
	/// covers all suits. Column 16 counts cards per suit, and column 1 copies column 14 so that
	/// rank 14 can also be read below 2.
	/// </summary>
	private byte[,] ALLHANPAI = new byte[5, 17];
	private List<byte> yid = new List<byte>();
	private List<int> sant = new List<int>();
	private List<List<byte>> sunz = new List<List<byte>>();
	private List<byte> tongh = new List<byte>();
	private List<byte> sit = new List<byte>();
	private List<byte> wux = new List<byte>();
	
	private static PkHelp self = null;
	public static PkHelp Self{
		get{
			return self;
		}
	}
	
	/// <summary>
	/// Only the first instance to start becomes Self, and Self is null until a Start runs.
	/// </summary>
	void Start() {
		if(self == null)
			self = this;
	}
	
	public void Init() {
		Mypai = null;
		ALLHANPAI = new byte[5, 17];
	}
	
	/// <summary>
	/// Ignored while a list is held, so after Init only the first call counts. The caller's list
	/// object itself is kept.
	/// </summary>
	public void SetMypai(List<int> mypai) {
		if(Mypai == null){
			Mypai = new List<int>();
			Mypai = mypai ;
		}
	}
	
	void AddHandpai(){
		if(Mypai != null){
			foreach(int pai in Mypai) 
			{
				byte val = Getpaival(pai);
				byte huase = Getpaihuase(pai);
				ALLHANPAI[huase, val]++; 
				ALLHANPAI[4, val]++; 
				ALLHANPAI[huase, 16]++; 
			}
			for(int i = 0; i < 5; i++){
				ALLHANPAI[i, 1] = ALLHANPAI[i, 14];
			} 
		}
	}
	
	public void Addpaizu(List<Pk> paizu){
		foreach(Pk pai in paizu)
		{
			byte val = Getpaival(pai.RealVal);
			byte huase = Getpaihuase(pai.RealVal);
			ALLHANPAI[huase, val]++; 
			ALLHANPAI[4, val]++; 
			ALLHANPAI[huase, 16]++; 
		}
		for(int i = 0; i < 5; i++){
			ALLHANPAI[i, 1] = ALLHANPAI[i, 14];
		}
	}
	
	/// <summary>
	/// Must only remove cards that were added earlier, so that the byte counters stay at zero or
	/// above.
	/// </summary>
	public void Losepaizu(List<Pk> paizu) {
		foreach(Pk pai in paizu)
		{
			byte val = Getpaival(pai.RealVal);
			byte huase = Getpaihuase(pai.RealVal);
			ALLHANPAI[huase, val]--; 
			ALLHANPAI[4, val]--; 
			ALLHANPAI[huase, 16]--; 
		}
		for(int i = 0; i < 5; i++){
			ALLHANPAI[i, 1] = ALLHANPAI[i, 14];
		}
	}
	
	private byte Getpaival(int pai) {
		if((pai & 0x1F) == 0x0F)
		{
			return 0x02;
		}
		else
			return (byte)(pai & 0x1F);
	}

	/// <summary>
	/// Maps the single-bit suit codes 0x01, 0x02, 0x04 and 0x08 to indices 0 to 3. Any other code
	/// passes through unchanged.
	/// </summary>
	private byte Getpaihuase(int pai)    {
		byte huase = (byte)((pai >> 5) & 0x0F);		//原色值用来显示
		if(huase == 0x01)//方块
		{
			huase = 0x00;
		}
		else if(huase == 0x02)//梅花
		{
			huase = 0x01;
		}
		else if(huase == 0x04)//红心
		{
			huase = 0x02;
		}
		else if(huase == 0x08)//桃心
		{
			huase = 0x03;
		}
		return huase;
	}	
	
	/// <summary>
	/// Tests run from strongest down because a stronger kind also passes weaker tests: five
	/// consecutive cards of one suit pass Is_paitype_TongH and Is_paitype_SunZ as well. Through
	/// ref, the list is replaced by its reordered copy.
	/// </summary>
	public PaiType Get_paitype(ref List<Pk> paizu) {
		paiorder(ref paizu);
		if(Is_paitype_TongHS(paizu))
			return PaiType.PAIX_TONGHS;
		else if (Is_paitype_SiT(paizu))
			return PaiType.PAIX_SHIT;
		else if (Is_paitype_HuL(paizu))
			return PaiType.PAIX_HUL;
		else if (Is_paitype_TongH(paizu))
			return PaiType.PAIX_TONGH;
		else if (Is_paitype_SunZ(paizu))
			return PaiType.PAIX_SUNZ;
		else if (Is_paitype_SanT(paizu))
			return PaiType.PAIX_SANT;
		else if (Is_paitype_LiangD(paizu))
			return PaiType.PAIX_LIANGD;
		else if (Is_paitype_YiD(paizu))
			return PaiType.PAIX_YID;
		else
			return PaiType.PAIX_SANP;
	}
	
	/// <summary>
	/// Counts cards per rank, sorts the rank and count pairs by count and then by rank, both
	/// descending, and rebuilds the list group by group. Cards of one rank keep their input order.
	/// Example: ranks 5,9,5,12,9 give (9,2),(5,2),(12,1), so 9,9,5,5,12.
	/// </summary>
	private void paiorder(ref List<Pk> paizu){
		byte[] val = new byte[16] ;
		int count = paizu.Count;
		byte[,] paiold = new byte[2, count];
		List<Pk> paiorder = new List<Pk>() ;
		
		for(int m = 0; m < count; m++)
		{
			val[paizu[m].Paival] = (byte)(val[paizu[m].Paival] + 1);
		}
		
		int l = 0;
		for(byte i = 1; i < 15; i++)
		{
			if(val[i] > 0)
			{
				paiold[0, l] = i;
				paiold[1, l] = val[i];
				l++;
			}
		}
		
		for(int i = 0; i < count; i++)
		{
			for(int o = count - 1; o > i; o--)
			{
				if( paiold[1, i] < paiold[1, o])
				{
					byte temp;
					temp = paiold[0, i];
					paiold[0, i] = paiold[0, o];
					paiold[0, o] = temp;
					temp = paiold[1, i];
					paiold[1, i] = paiold[1, o];
					paiold[1, o] = temp;
				}
				else if(paiold[1, i] == paiold[1, o] && paiold[0, i] < paiold[0, o]) 
				{
					byte temp;
					temp = paiold[0, i];
					paiold[0, i] = paiold[0, o];
					paiold[0, o] = temp;
					temp = paiold[1, i];
					paiold[1, i] = paiold[1, o];
					paiold[1, o] = temp;
				}
			}
		}
		
		
		for(int i = 0; i < count; i++) 
		{
			if(paiold[1, i] > 0)
			{
				foreach(Pk pai in paizu)
				{
					if(pai.Paival == paiold[0, i])
					{
						paiorder.Add(pai);
					}
				}
			}
		}
		paizu = paiorder;
	}
	
	/// <summary>
	/// Reads indices 0 to 4, so the group needs five cards. After paiorder, distinct ranks come in
	/// descending order, so 14,5,4,3,2 is the other accepted run.
	/// </summary>
	public bool Is_paitype_TongHS(List<Pk> paizu) 
	{
		bool isit = false;
		if(paizu.Count > 3 && (paizu[0].Huase == paizu[1].Huase) && (paizu[1].Huase == paizu[2].Huase) && (paizu[2].Huase == paizu[3].Huase) 
		   && (paizu[3].Huase == paizu[4].Huase)) 
		{
			if(paizu[0].Paival - paizu[1].Paival == 1 && paizu[1].Paival - paizu[2].Paival == 1 && paizu[2].Paival  -  paizu[3].Paival == 1 
			   && paizu[3].Paival - paizu[4].Paival == 1)
			{
				isit = true;
			}
			else if(paizu[0].Paival == 14 && paizu[1].Paival == 5 && paizu[2].Paival == 4 && paizu[3].Paival == 3 && paizu[4].Paival == 2)
			{
				isit = true;
			}
		}
		return isit;
	}
	
	/// <summary>
	/// After paiorder a rank held four times leads, so positions 0 and 3 are enough to check.
	/// </summary>
	public bool Is_paitype_SiT(List<Pk> paizu)
	{
		bool isit = false;
		if(paizu.Count > 3 && (paizu[0].Paival == paizu[3].Paival))
		{
			isit = true;
		}
		return isit;
	}
	
	public bool Is_paitype_HuL(List<Pk> paizu)
	{
		bool isit = false;
		if(paizu.Count > 3 && (paizu[0].Paival == paizu[1].Paival && paizu[1].Paival == paizu[2].Paival && paizu[3].Paival == paizu[4].Paival))
		{
			isit = true;
		}
		return isit;
	}
	
	public bool Is_paitype_TongH(List<Pk> paizu)
	{
		bool isit = false;
		if(paizu.Count > 3 && (paizu[0].Huase == paizu[1].Huase) && (paizu[1].Huase == paizu[2].Huase) && (paizu[2].Huase == paizu[3].Huase) 
		   && (paizu[3].Huase == paizu[4].Huase))
		{
			isit = true;
		}
		return isit;
	}
	
	public bool Is_paitype_SunZ(List<Pk> paizu)
	{
		bool isit = false;
		if(paizu.Count > 3)
		{
			if(paizu[0].Paival - paizu[1].Paival == 1 && paizu[1].Paival - paizu[2].Paival == 1 && paizu[2].Paival  -  paizu[3].Paival == 1 
			   && paizu[3].Paival - paizu[4].Paival == 1)
			{
				isit = true;
			}
			else if(paizu[0].Paival == 14 && paizu[1].Paival == 5 && paizu[2].Paival == 4 && paizu[3].Paival == 3 && paizu[4].Paival == 2)
			{
				isit = true;
			}
		}
		return isit;
	}
	
	/// <summary>
	/// Has no count check, so it also classifies three-card groups. It and Is_paitype_YiD are the
	/// only tests a three-card group can pass.
	/// </summary>
	public bool Is_paitype_SanT(List<Pk> paizu)
	{
		bool isit = false;
		if(paizu[0].Paival == paizu[1].Paival && paizu[1].Paival == paizu[2].Paival)
		{
			isit = true;
		}
		return isit;
	}
	
	public bool Is_paitype_LiangD(List<Pk> paizu)
	{
		bool isit = false;
		if(paizu.Count > 3 && paizu[0].Paival == paizu[1].Paival && paizu[2].Paival == paizu[3].Paival)
		{
			isit = true;
		}
		return isit;
	}
	
	public bool Is_paitype_YiD(List<Pk> paizu)
	{
		bool isit = false;
		if(paizu[0].Paival == paizu[1].Paival)
		{
			isit = true;
		} 
		return isit;
	}
	
	
	
	/// <summary>
	/// 倒计时结束代为出牌: the tail is the strongest five of the hand, the middle the strongest five of the
	/// rest and the head the last three, so no row is stronger than the row below it.
	/// </summary>
	public void UIdaojishi() {
		Handspai.Self.currlunspec = false;
		// The copy lets Take_maxpaizu remove cards without touching the player's hand. After the
		// two removals, tdpai holds what is left.
		List<Pk> tdpai = new List<Pk>(Handspai.Self.Mypai);
		List<Pk> wdpai = Take_maxpaizu(tdpai);
		List<Pk> zdpai = Take_maxpaizu(tdpai);
		// Each Get_paitype call also reorders its list before the lists are sent.
		PaiType tdpaitype = Get_paitype(ref tdpai);
		PaiType zdpaitype = Get_paitype(ref zdpai);
		PaiType wdpaitype = Get_paitype(ref wdpai);
		GameMsg.Self.SendMsg_4_21(0, tdpaitype, tdpai, zdpaitype, zdpai, wdpaitype, wdpai);
	}
	
	/// <summary>
	/// Takes the strongest five cards out of the list and returns them.
	/// </summary>
	private List<Pk> Take_maxpaizu(List<Pk> pais) {
		List<Pk> maxpaizu = null;
		PaiType maxtype = PaiType.PAIX_NULL;
		// Each bit of mask picks one card, so all 2^n subsets are tried and only the five-card
		// ones are scored. Example: 13 cards give 8192 masks and 1287 candidates. The list needs
		// at least five cards, or maxpaizu stays null.
		for(int mask = 0; mask < (1 << pais.Count); mask++)
		{
			List<Pk> paizu = new List<Pk>();
			for(int i = 0; i < pais.Count; i++)
			{
				if((mask & (1 << i)) != 0)
					paizu.Add(pais[i]);
			}
			if(paizu.Count != 5)
				continue;
			PaiType type = Get_paitype(ref paizu);
			// A higher PaiType value replaces the current best. An equal type replaces it only
			// when Cont_paizu returns 3, so the first of several equal groups is kept.
			if(maxpaizu == null || type > maxtype || (type == maxtype && Cont_paizu(type, paizu, maxpaizu) == 3))
			{
				maxpaizu = paizu;
				maxtype = type;
			}
		}
		foreach(Pk pai in maxpaizu)
		{
			pais.Remove(pai);
		}
		return maxpaizu;
	}
	
	public int Cont_paizu(PaiType type, List<Pk> paizu_0,  List<Pk> paizu_1 ){//1表示平局, 3表示paizu_0胜, 2表示paizu_1胜
		int res = 0;
		// paiorder reassigns only these parameters, so the caller's lists keep their order.
		paiorder(ref paizu_0);
		paiorder(ref paizu_1);
		switch(type)
		{
		case PaiType.PAIX_TONGHS:
			res = Cont_TongHS(paizu_0 , paizu_1);
			break;
		case PaiType.PAIX_SHIT:
			res = Cont_SiT(paizu_0 , paizu_1);
			break;
		case PaiType.PAIX_HUL:
			res = Cont_HuL(paizu_0 , paizu_1);
			break;
		case PaiType.PAIX_TONGH:
			res = Cont_TongH(paizu_0 , paizu_1);
			break;
		case PaiType.PAIX_SUNZ:
			res = Cont_SunZ(paizu_0 , paizu_1);
			break;
		case PaiType.PAIX_SANT:
			res = Cont_SanT(paizu_0 , paizu_1);
			break;
		case PaiType.PAIX_LIANGD:
			res = Cont_LiangD(paizu_0 , paizu_1);
			break;
		case PaiType.PAIX_YID:
			res = Cont_YiD(paizu_0 , paizu_1);
			break;
		case PaiType.PAIX_SANP:
			res = Cont_SanP(paizu_0 , paizu_1);
			break;
		default :
			break;
		}
		
		return res;
	}
	
	private int Cont_WuX( List<Pk> paizu_0,  List<Pk> paizu_1){
		int res = 0;
		if(paizu_0[0].Paival > paizu_1[0].Paival){
			res = 3;
		}
		else if(paizu_0[0].Paival < paizu_1[0].Paival){
			res = 2;
		}else
			res = 1;
		return res;
	}
	
	/// <summary>
	/// The top cards decide. On equal tops the result is a tie unless paizu_1 starts with 14, in
	/// which case the second card decides, so 14,5,4,3,2 loses to 14,13,12,11,10.
	/// </summary>
	private int Cont_TongHS( List<Pk> paizu_0,  List<Pk> paizu_1)
	{
		int res = 0;
		if(paizu_0[0].Paival > paizu_1[0].Paival){
			res = 3;
		}
		else if(paizu_0[0].Paival < paizu_1[0].Paival){
			res = 2;
		}
		else{
			if(paizu_1[0].Paival != 14) res = 1 ;
			else if(paizu_0[1].Paival > paizu_1[1].Paival) res = 3 ;
			else if(paizu_0[1].Paival < paizu_1[1].Paival) res = 2;
			else
				res = 1;
		}
		return res;
		
	}
	
	/// <summary>
	/// After paiorder, index 0 is the rank held four times and index 4 is the remaining card.
	/// </summary>
	private int Cont_SiT(List<Pk> paizu_0, List<Pk> paizu_1)
	{
		int res = 0;
		if(paizu_0[0].Paival > paizu_1[0].Paival){
			res = 3;
		}
		else if(paizu_0[0].Paival < paizu_1[0].Paival){
			res = 2;
		}
		else{
			if(paizu_0[4].Paival > paizu_1[4].Paival) res = 3 ;
			else if(paizu_0[4].Paival < paizu_1[4].Paival) res = 2;
			else
				res = 1;
		}
		return res;
		
	}
	
	/// <summary>
	/// Index 0 is the rank held three times and index 3 is the pair.
	/// </summary>
	private int Cont_HuL(List<Pk> paizu_0, List<Pk> paizu_1)
	{
		int res = 0;
		if(paizu_0[0].Paival > paizu_1[0].Paival){
			res = 3;
		}
		else if(paizu_0[0].Paival < paizu_1[0].Paival){
			res = 2;
		}
		else{
			if(paizu_0[3].Paival > paizu_1[3].Paival) res = 3 ;
			else if(paizu_0[3].Paival < paizu_1[3].Paival) res = 2;
			else
				res = 1;
		}
		return res;
		
	}
	
	/// <summary>
	/// Lists the ranks that appear twice, high to low, then the ranks that appear once. The list
	/// with fewer entries wins, and equal lengths are compared entry by entry. Example: 13,9,7,4,2
	/// against 13,9,6,5,3 differs at the third entry, 7 over 6, giving 3. Both groups are counted
	/// over paizu_0's length.
	/// </summary>
	private int Cont_TongH(List<Pk> paizu_0, List<Pk> paizu_1)
	{
		int res = 0;
		byte[] val_0 = new byte[16];
		byte[] val_1 = new byte[16];
		List<byte[]> order_0 = new List<byte[]>() ;
		List<byte[]> order_1 = new List<byte[]>() ;
		int count = paizu_0.Count;
		for(int m = 0; m < count; m++)
		{
			val_0[paizu_0[m].Paival] ++;
			val_1[paizu_1[m].Paival] ++;
		}
		
		for(byte i = 0x0E; i > 0x01; i--)	
		{	
			if(val_0[i] == 2) 
			{
				byte[] tempp = new byte[2]{val_0[i], i};
				order_0.Add(tempp);
			}
			
			if(val_1[i] == 2) 
			{
				byte[] tempp = new byte[2]{val_1[i], i};
				order_1.Add(tempp);
			}
		}
		
		for(byte i = 0x0E; i > 0x01; i--)
		{	
			if(val_0[i] == 1) 
			{
				byte[] tempp = new byte[2]{val_0[i], i};
				order_0.Add(tempp);
			}	
			
			if(val_1[i] == 1) 
			{
				byte[] tempp = new byte[2]{val_1[i], i};
				order_1.Add(tempp);
			}
		}
		
		int eid_0 = order_0.Count;
		int eid_1 = order_1.Count;
		
		if(eid_0 < eid_1){
			res = 3;
		}
		else if(eid_0 == eid_1){
			for(int m = 0; m < eid_0; m++){
				if(order_0[m][1] > order_1[m][1]){
					res = 3;
					break; 
				}
				else if(order_0[m][1] < order_1[m][1]){
					res = 2;
					break; 
				}
				else if(m == (eid_0 - 1))
				   res = 1;
			}
		}
		else
			res = 2;
		
		return res;
	}
	
	/// <summary>
	/// Same rule as Cont_TongHS.
	/// </summary>
	private int Cont_SunZ( List<Pk> paizu_0, List<Pk> paizu_1)
	{
		int res = 0;
		if(paizu_0[0].Paival > paizu_1[0].Paival){
			res = 3;
		}
		else if(paizu_0[0].Paival < paizu_1[0].Paival){
			res = 2;
		}
		else{
			if(paizu_1[0].Paival != 14) res = 1 ;
			else if(paizu_0[1].Paival > paizu_1[1].Paival) res = 3 ;
			else if(paizu_0[1].Paival < paizu_1[1].Paival) res = 2;
			else
				res = 1;
		}
		return res;
	}
	
	/// <summary>
	/// Five against five compares every position. Otherwise every branch of the while loop breaks,
	/// so only index 0 is compared, and on equal ranks the group longer than three wins.
	/// </summary>
	private int Cont_SanT(List<Pk> paizu_0, List<Pk> paizu_1)
	{
		int res = 0;
		if(paizu_0.Count > 3 && paizu_1.Count > 3)
		{
			for(byte i = 0; i < 5; i++){
				if(paizu_0[i].Paival > paizu_1[i].Paival){
					res = 3;
					break;
				}
				else if(paizu_0[i].Paival < paizu_1[i].Paival){
					res = 2;
					break;
				}
				else if(i == 4)
					res = 1;
			}	
		}
		else 
		{
			byte i = 0;
			while(i < 3)
			{
				if(paizu_0[i].Paival > paizu_1[i].Paival){
					res = 3;
					break;
				}
				else if(paizu_0[i].Paival < paizu_1[i].Paival){
					res = 2;
					break;
				}
				else if(paizu_0.Count > 3){
					res = 3;
					break;
				}	
				else if(paizu_1.Count > 3){
					res = 2;
					break;
				}
				else {
					res = 1;
					break;
				}
			}
		}
		return res;
	}
	
	/// <summary>
	/// After paiorder the positions run higher pair, lower pair, then single, so a left-to-right
	/// scan decides.
	/// </summary>
	private int Cont_LiangD(List<Pk> paizu_0, List<Pk> paizu_1)
	{
		int res = 0;
		for(byte i = 0; i < 5; i++){
			if(paizu_0[i].Paival > paizu_1[i].Paival){
				res = 3;
				break;
			}
			else if(paizu_0[i].Paival < paizu_1[i].Paival){
				res = 2;
				break;
			}
			else if(i == 4)
				res = 1;
		}
		return res;
	}
	
	/// <summary>
	/// With a three-card group only the first three positions count, and when they match, the group
	/// with more than three cards wins. Example: 12,12,7 against 12,12,7,5,3 returns 2.
	/// </summary>
	private int Cont_YiD(List<Pk> paizu_0, List<Pk> paizu_1)
	{
		int res = 0;
		if(paizu_0.Count > 3 && paizu_1.Count > 3)
		{
			for(byte i = 0; i < 5; i++){
				if(paizu_0[i].Paival > paizu_1[i].Paival){
					res = 3;
					break;
				}
				else if(paizu_0[i].Paival < paizu_1[i].Paival){
					res = 2;
					break;
				}
				else if(i == 4)
					res = 1;
			}	
		}
		else 
		{
			for(byte i = 0; i < 3; i++)
			{
				if(paizu_0[i].Paival > paizu_1[i].Paival){
					res = 3;
					break;
				}
				else if(paizu_0[i].Paival < paizu_1[i].Paival){
					res = 2;
					break;
				}
				else if(i == 2){
					if(paizu_0.Count > 3){
						res = 3;
						break;
					}	
					else if(paizu_1.Count > 3){
						res = 2;
						break;
					}
					else {
						res = 1;
						break;
					}
				}
				
			}
		}
		return res;
	}
	
	/// <summary>
	/// Same rule as Cont_YiD.
	/// </summary>
	private int Cont_SanP(List<Pk> paizu_0, List<Pk> paizu_1)
	{
		int res = 0;
		if(paizu_0.Count > 3 && paizu_1.Count > 3)
		{
			for(byte i = 0; i < 5; i++){
				if(paizu_0[i].Paival > paizu_1[i].Paival){
					res = 3;
					break;
				}
				else if(paizu_0[i].Paival < paizu_1[i].Paival){
					res = 2;
					break;
				}
				else if(i == 4)
					res = 1;
			}	
		}
		else 
		{
			for(byte i = 0; i < 3; i++)
			{
				if(paizu_0[i].Paival > paizu_1[i].Paival){
					res = 3;
					break;
				}
				else if(paizu_0[i].Paival < paizu_1[i].Paival){
					res = 2;
					break;
				}
				else if(i == 2){
					if(paizu_0.Count > 3){
						res = 3;
						break;
					}	
					else if(paizu_1.Count > 3){
						res = 2;
						break;
					}
					else {
						res = 1;
						break;
					}
				}
				
			}
		}
		return res;
	}
	
}
