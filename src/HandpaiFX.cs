/*
 * Sorts the current hand into per-value and per-suit buckets and lists every candidate group that
 * other code can pull from. FenX_mypai must run first: it resets all state through init, fills the
 * buckets and calls anatomydata, which builds lists of equal-value groups, value runs, same-suit
 * fives and their mixes. The Find_ methods hand out list entries in rotation through byte cursors,
 * and the Iskeep methods report whether a list has any entry. GetFitPaiValList reuses the same
 * buckets to gather the cards of a special hand type; find3ls and find5ls split the values into
 * one three-run and two five-runs through the shared Ssunz table. The classes after the component
 * are plain holders for these groups.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 분석 패
/// </summary>
public class HandpaiFX : MonoBehaviour
{
	/// <summary>
	/// Set by the first instance whose Start runs, so Self returns null until then.
	/// </summary>
	private static HandpaiFX self = null;
	/// <summary>
	/// Indexed directly by Pk.Paival. The initializer leaves every slot null; only init fills them,
	/// so bucket reads need FenX_mypai to have run.
	/// </summary>
	private Paival_Fx[] All_paival = new Paival_Fx[16];//根据牌值将手牌分类
	/// <summary>
	/// Slot 3 holds Huase 8, slot 2 Huase 4, slot 1 Huase 2, and slot 0 any other Huase.
	/// </summary>
	private PaiHa_Fx[] All_paihuas = new PaiHa_Fx[4];//根据黑红梅方将手牌分类
	//通牌信息系列
	private byte need_yid;
	private List<YiD> all_yid = new List<YiD>();

	private byte need_liangd;
	private List<LiangD> all_liangd = new List<LiangD>();

	private byte need_sant;
	private List<SanT> all_sant = new List<SanT>();

	private byte need_sunz;
	private List<SunZ> all_sunz = new List<SunZ>();

	private byte need_tongh;
	private List<TongH> all_tongh = new List<TongH>();

	private byte need_hul;
	private List<HuL> all_hul = new List<HuL>();

	private byte need_sit;
	private List<SiT> all_sit = new List<SiT>();

	private byte need_tonghs;
	private List<TongHS> all_tonghs = new List<TongHS>();

	/// <summary>
	/// Replaced with a new list on each GetFitPaiValList call, so it holds only the latest
	/// special-type pick.
	/// </summary>
	public List<Pk> be_spec_pai = new List<Pk>();//手牌中的一特殊牌

	/// <summary>
	/// Reads the hand from Handspai.Self on every access, so every analysis follows whatever that
	/// list holds at call time.
	/// </summary>
	private List<Pk> Mypai
	{
		get { return Handspai.Self.Mypai; }
		set { }
	}
	public static HandpaiFX Self
	{
		get { return self; }
	}
	void Start()
	{
		if (self == null)
		{
			self = this;
		}
	}
	/// <summary>
	/// 系列参数初始化
	/// </summary>
	void init()
	{
		// Allocates fresh buckets and clears every candidate list and cursor, so nothing from an
		// earlier hand leaks into the next analysis.
		All_paival = new Paival_Fx[16];
		for (byte i = 0; i < 16; i++)
		{
			All_paival[i] = new Paival_Fx();
		}
		All_paihuas = new PaiHa_Fx[4];
		for (byte i = 0; i < 4; i++)
		{
			All_paihuas[i] = new PaiHa_Fx();
		}
		//通牌信息系列初始化
		need_yid = 0;
		all_yid.Clear();

		need_liangd = 0;
		all_liangd.Clear();

		need_sant = 0;
		all_sant.Clear();

		need_sunz = 0;
		all_sunz.Clear();

		need_tongh = 0;
		all_tongh.Clear();

		need_hul = 0;
		all_hul.Clear();

		need_sit = 0;
		all_sit.Clear();

		need_tonghs = 0;
		all_tonghs.Clear();
	}
	byte Getpaival(int pai)
	{
		// Keeps the low five bits of the card code and maps 15 to 2. For example, 0x2E gives 14
		// and 0x0F gives 2.
		if ((pai & 0x1f) == 0xf)
			return 2;
		return (byte)(pai & 0x1f);
	}
	void setpaiorder()
	{
		paiorder();
		// Sorting must come first because the hand positions are laid out afterwards.
		Handspai.Self.SethandpaiPos(12, 0);	//手牌开牌
	}
	//按牌值  从少到多  从大到小排序
	void paiorder()
	{
		// Builds pkorder with higher counts first and, among equal counts, higher values first.
		// For example, two 7s, two 3s and one 13 come out as 7,7,3,3,13.
		byte[] pval = new byte[16];
		//记录每种牌值对应手牌的张数
		int pcount = Mypai.Count;
		// Row 0 holds a value and row 1 its count. Columns past num1 stay zero, so the sort pushes
		// them to the end.
		byte[,] temp = new byte[2, pcount];
		List<Pk> pkorder = new List<Pk>();
		for (byte i = 0; i < pcount; i++)
		{
			pval[Getpaival(Mypai[i].RealVal)]++;
		}
		int num1 = 0;
		// Only values 1 to 14 are collected. Cards of any other value never reach pkorder.
		for (byte i = 1; i < 15; i++)
		{
			if (pval[i] > 0)
			{
				temp[0, num1] = i;
				temp[1, num1] = pval[i];
				num1++;
			}
		}
		// An exchange sort over all pcount columns: column i swaps with a later column that has a
		// larger count, or an equal count and a larger value.
		for (int i = 0; i < pcount; i++)
		{
			for (int j = pcount - 1; j > i; j--)
			{
				if (temp[1, i] < temp[1, j])
				{
					byte t = temp[0, i];
					temp[0, i] = temp[0, j];
					temp[0, j] = t;
					t = temp[1, i];
					temp[1, i] = temp[1, j];
					temp[1, j] = t;
				}
				else if (temp[1, i] == temp[1, j])
				{
					if (temp[0, i] < temp[0, j])
					{
						byte t = temp[0, i];
						temp[0, i] = temp[0, j];
						temp[0, j] = t;
						t = temp[1, i];
						temp[1, i] = temp[1, j];
						temp[1, j] = t;
					}
				}
			}
		}
		// Zero-count columns are skipped. Each remaining value appends every card of that value,
		// in hand order.
		for (int i = 0; i < pcount; i++)
		{
			if (temp[1, i] > 0)
			{
				foreach (Pk pc in Mypai)
				{
					if (Getpaival(pc.RealVal) == temp[0, i])
					{
						pkorder.Add(pc);
					}
				}
			}
		}
		Mypai = pkorder;
	}
	/// <summary>
	/// 拆分分析牌型
	/// </summary>
	public void FenX_mypai()
	{
		// Resetting first keeps buckets, lists and cursors from a previous call out of this
		// analysis.
		init();
		//分类牌值
		foreach (Pk i in Mypai)
		{
			// Only cards in the No_check or TIM_check state are analysed, so other cards appear
			// in no bucket or candidate.
			if (i.PaiCheck == PaiCheckType.No_check || i.PaiCheck == PaiCheckType.TIM_check)
			{
				All_paival[i.Paival].val_pai.Add(i);
			}
		}
		// Walking values 14 down to 2 leaves each suit's hua_pai in descending value order, which
		// the flush windows in anatomydata depend on. Cards in the value 1 or 15 buckets get no
		// suit entry.
		for (byte i = 14; i > 1; i--)
		{
			if (All_paival[i].painum > 0)
			{
				foreach (Pk pc in All_paival[i].val_pai)
				{
					//将手牌分类到四种花色
					if (pc.Huase == 8)
					{
						All_paihuas[3].hua_pai.Add(pc);
						// Row 0 keeps the first card of a value in this suit and row 1 the next. A
						// third card of the same value and suit overwrites the row-1 entry.
						if (All_paihuas[3].tonghs[0, pc.Paival] == null)
						{
							All_paihuas[3].tonghs[0, pc.Paival] = pc;
						}
						else
						{
							All_paihuas[3].tonghs[1, pc.Paival] = pc;
						}
					}
					else if (pc.Huase == 4)
					{
						All_paihuas[2].hua_pai.Add(pc);
						if (All_paihuas[2].tonghs[0, pc.Paival] == null)
						{
							All_paihuas[2].tonghs[0, pc.Paival] = pc;
						}
						else
						{
							All_paihuas[2].tonghs[1, pc.Paival] = pc;
						}
					}
					else if (pc.Huase == 2)
					{
						All_paihuas[1].hua_pai.Add(pc);
						if (All_paihuas[1].tonghs[0, pc.Paival] == null)
						{
							All_paihuas[1].tonghs[0, pc.Paival] = pc;
						}
						else
						{
							All_paihuas[1].tonghs[1, pc.Paival] = pc;
						}
					}
					else
					{
						All_paihuas[0].hua_pai.Add(pc);
						if (All_paihuas[0].tonghs[0, pc.Paival] == null)
						{
							All_paihuas[0].tonghs[0, pc.Paival] = pc;
						}
						else
						{
							All_paihuas[0].tonghs[1, pc.Paival] = pc;
						}
					}
				}
			}
		}
		anatomydata(); //拆分通牌元素
	}
	/// <summary>
	/// 拆分通牌元素
	/// </summary>
	void anatomydata()
	{
		// Each value yields at most one YiD, SanT and SiT, built from the first cards in its
		// bucket, so these lists run from high value to low.
		for (byte paival = 14; paival > 1; paival--)
		{
			if (All_paival[paival].painum >= 2)
			{
				YiD yid = new YiD();
				yid.pai_1 = All_paival[paival].val_pai[0];
				yid.pai_2 = All_paival[paival].val_pai[1];
				all_yid.Add(yid);
			}
			if (All_paival[paival].painum >= 3)//元三气
			{
				SanT yiqi = new SanT();
				yiqi.pai_1 = All_paival[paival].val_pai[0];
				yiqi.pai_2 = All_paival[paival].val_pai[1];
				yiqi.pai_3 = All_paival[paival].val_pai[2];
				all_sant.Add(yiqi);
			}
			if (All_paival[paival].painum >= 4)//同四气
			{
				SiT si = new SiT();
				si.pai_1 = All_paival[paival].val_pai[0];
				si.pai_2 = All_paival[paival].val_pai[1];
				si.pai_3 = All_paival[paival].val_pai[2];
				si.pai_4 = All_paival[paival].val_pai[3];
				all_sit.Add(si);
			}
		}
		// Every unordered pair of YiD entries becomes one LiangD. For example, three YiD give 3
		// LiangD: (0,2), (0,1) and (1,2).
		int num = all_yid.Count;
		for (int i = 0; i < num; i++)
		{
			for (int j = num - 1; j > i; j--)
			{
				LiangD liangdui = new LiangD();
				liangdui.yid_1 = all_yid[i];
				liangdui.yid_2 = all_yid[j];
				all_liangd.Add(liangdui);
			}
		}
		foreach (SanT sa in all_sant)//对元三气进行排列组合（该过程会生成葫芦）
		{
			// YiD entries of the SanT's own value are skipped and the rest are taken lowest value
			// first. For example, a SanT of 9 with YiD of 13, 9 and 4 gives 9+4, then 9+13.
			for (int i = all_yid.Count - 1; i >= 0; i--)
			{
				if (sa.pai_1.Paival != all_yid[i].pai_1.Paival)
				{
					HuL hul = new HuL();
					hul.sant = sa;
					hul.yid = all_yid[i];
					all_hul.Add(hul);
				}
			}
		}
		// i is the top value of a five-value run and goes down to 6, the lowest possible top. Each
		// run uses the first card of every value.
		for (byte i = 14; i > 5; i--)
		{
			// For an ace, 14 to 10 is tried first and the ace-with-5-4-3-2 run only otherwise, so
			// at most one ace run is recorded.
			if (i == 14) // A 234 5
			{
				if (All_paival[i].painum > 0 && All_paival[i - 1].painum > 0 && All_paival[i - 2].painum > 0 && All_paival[i - 3].painum > 0 && All_paival[i - 4].painum > 0) //顺子检查为 AKQJ10
				{
					SunZ sunz = new SunZ();
					sunz.pai_1 = All_paival[i].val_pai[0];
					sunz.pai_2 = All_paival[i - 1].val_pai[0];
					sunz.pai_3 = All_paival[i - 2].val_pai[0];
					sunz.pai_4 = All_paival[i - 3].val_pai[0];
					sunz.pai_5 = All_paival[i - 4].val_pai[0];
					all_sunz.Add(sunz);
				}
				else if (All_paival[i].painum > 0 && All_paival[5].painum > 0 && All_paival[4].painum > 0 && All_paival[3].painum > 0 && All_paival[2].painum > 0) //顺子检查为 5432A
				{
					SunZ sunz = new SunZ();
					sunz.pai_1 = All_paival[i].val_pai[0];
					sunz.pai_2 = All_paival[5].val_pai[0];
					sunz.pai_3 = All_paival[4].val_pai[0];
					sunz.pai_4 = All_paival[3].val_pai[0];
					sunz.pai_5 = All_paival[2].val_pai[0];
					all_sunz.Add(sunz);
				}
			}
			else if (All_paival[i].painum > 0 && All_paival[i - 1].painum > 0 && All_paival[i - 2].painum > 0 && All_paival[i - 3].painum > 0 && All_paival[i - 4].painum > 0)
			{
				SunZ sunz = new SunZ();
				sunz.pai_1 = All_paival[i].val_pai[0];
				sunz.pai_2 = All_paival[i - 1].val_pai[0];
				sunz.pai_3 = All_paival[i - 2].val_pai[0];
				sunz.pai_4 = All_paival[i - 3].val_pai[0];
				sunz.pai_5 = All_paival[i - 4].val_pai[0];
				all_sunz.Add(sunz);
			}
		}
		for (byte i = 0; i < 4; i++)
		{
			if (All_paihuas[i].painum >= 5)
			{
				int paijsu = All_paihuas[i].painum;
				// Windows of five adjacent entries in the descending suit list, painum minus 4 of
				// them. For example, seven cards of a suit give 3 TongH. The values need not be
				// consecutive.
				for (int j = 0; j < paijsu - 4; j++)
				{
					//连续的5张同花
					TongH tongh = new TongH();
					tongh.pai_1 = All_paihuas[i].hua_pai[j];
					tongh.pai_2 = All_paihuas[i].hua_pai[j + 1];
					tongh.pai_3 = All_paihuas[i].hua_pai[j + 2];
					tongh.pai_4 = All_paihuas[i].hua_pai[j + 3];
					tongh.pai_5 = All_paihuas[i].hua_pai[j + 4];
					all_tongh.Add(tongh);
				}
				// Row 1 holds only second copies of a value within the suit, so a row-1 run needs
				// two cards of each of its five values in that suit.
				for (byte m = 0; m < 2; m++)//检查同花顺
				{
					for (byte paino = 14; paino > 5; paino--)
					{
						if (paino == 14)
						{
							if (All_paihuas[i].tonghs[m, paino] != null && All_paihuas[i].tonghs[m, paino - 1] != null && All_paihuas[i].tonghs[m, paino - 2] != null && All_paihuas[i].tonghs[m, paino - 3] != null && All_paihuas[i].tonghs[m, paino - 4] != null)
							{
								TongHS ths = new TongHS();
								ths.pai_1 = All_paihuas[i].tonghs[m, paino];
								ths.pai_2 = All_paihuas[i].tonghs[m, paino - 1];
								ths.pai_3 = All_paihuas[i].tonghs[m, paino - 2];
								ths.pai_4 = All_paihuas[i].tonghs[m, paino - 3];
								ths.pai_5 = All_paihuas[i].tonghs[m, paino - 4];
								all_tonghs.Add(ths);
							}//A2345
							else if (All_paihuas[i].tonghs[m, paino] != null && All_paihuas[i].tonghs[m, 5] != null && All_paihuas[i].tonghs[m, 4] != null && All_paihuas[i].tonghs[m, 3] != null && All_paihuas[i].tonghs[m, 2] != null)
							{
								TongHS ths = new TongHS();
								ths.pai_1 = All_paihuas[i].tonghs[m, paino];
								ths.pai_2 = All_paihuas[i].tonghs[m, 5];
								ths.pai_3 = All_paihuas[i].tonghs[m, 4];
								ths.pai_4 = All_paihuas[i].tonghs[m, 3];
								ths.pai_5 = All_paihuas[i].tonghs[m, 2];
								all_tonghs.Add(ths);
							}
						}
						else if (All_paihuas[i].tonghs[m, paino] != null && All_paihuas[i].tonghs[m, paino - 1] != null && All_paihuas[i].tonghs[m, paino - 2] != null && All_paihuas[i].tonghs[m, paino - 3] != null && All_paihuas[i].tonghs[m, paino - 4] != null)
						{
							TongHS ths = new TongHS();
							ths.pai_1 = All_paihuas[i].tonghs[m, paino];
							ths.pai_2 = All_paihuas[i].tonghs[m, paino - 1];
							ths.pai_3 = All_paihuas[i].tonghs[m, paino - 2];
							ths.pai_4 = All_paihuas[i].tonghs[m, paino - 3];
							ths.pai_5 = All_paihuas[i].tonghs[m, paino - 4];
							all_tonghs.Add(ths);
						}
					}
				}
			}
		}
	}
	#region 检查特殊牌型
	/// <summary>
	/// Row 0 holds a three-run and rows 1 and 2 hold five-runs. Columns 0 to 4 are values (1 means
	/// an ace used low) and column 5 flags that the row is set.
	/// </summary>
	int[,] Ssunz = new int[3, 6];
	/// <summary>
	/// 检查特殊牌
	/// </summary>
	/// <param name="paixin">特殊牌型值</param>
	public void GetFitPaiValList(long paixin)
	{
		// Buckets are read but not rebuilt here, so FenX_mypai must have run for the same hand.
		setpaiorder();
		be_spec_pai = new List<Pk>();
		PaiType pt = SpeciaPaitype.GetSpecPaitype(paixin);
		switch (pt)
		{
			case PaiType.PAIX_QINGL:
			case PaiType.PAIX_ZHAL:
			case PaiType.PAIX_QUAND:
			case PaiType.PAIX_QUANX:
			case PaiType.PAIX_QYS:
			case PaiType.PAIX_SGCS:
			case PaiType.PAIX_STST:
			case PaiType.PAIX_WDST:
			case PaiType.PAIX_LDB:
				foreach (Pk pai in Mypai)
				{
					be_spec_pai.Add(pai);
				}
				break;
			case PaiType.PAIX_SEH:
			case PaiType.PAIX_SFTX:
				// Every value from 15 down to 1 whose bucket holds exactly four or exactly one
				// card contributes all of its cards.
				for (byte i = 15; i > 0; i--)
				{
					//4张独牌
					if (All_paival[i].painum == 4)
					{
						foreach (Pk pc in All_paival[i].val_pai)
						{
							be_spec_pai.Add(pc);
						}
						continue;
					}
					//1张独牌
					if (All_paival[i].painum == 1)
					{
						foreach (Pk pc in All_paival[i].val_pai)
						{
							be_spec_pai.Add(pc);
						}
						continue;
					}
				}
				break;
			case PaiType.PAIX_STHS:
				for (byte i = 0; i < 4; i++)
				{
					// This branch and the next both add every card of a suit holding 3, 5, 8 or 10
					// cards, going through suit slots 0 to 3.
					if (All_paihuas[i].painum == 3 || All_paihuas[i].painum == 8)
					{
						foreach (Pk pc in All_paihuas[i].hua_pai)
						{
							be_spec_pai.Add(pc);
						}
						continue;
					}
					if (All_paihuas[i].painum == 5 || All_paihuas[i].painum == 10)
					{
						foreach (Pk pc in All_paihuas[i].hua_pai)
						{
							be_spec_pai.Add(pc);
						}
						continue;
					}
				}
				break;
			case PaiType.PAIX_SSZ:
				find3ls();//判断13张牌中是否有5张顺的情况
				// Picks are removed from this copy rather than from the hand, so one card is never
				// used for two runs.
				List<Pk> copyPai = new List<Pk>();
				foreach (Pk shoupai in Mypai)//获取的手牌
				{
					copyPai.Add(shoupai);
				}
				for (byte i = 0; i < 3; i++)
				{
					// Only the first card of each needed value is taken, so duplicate values add
					// one card each. Value 1 is the ace below a 2.
					foreach (Pk p in copyPai)
					{
						if (p.Paival == Ssunz[0, i] || (Ssunz[0, i] == 1 && p.Paival == 14))
						{
							be_spec_pai.Add(p);
							break;
						}
					}
				}
				foreach (Pk p in be_spec_pai)
				{
					copyPai.Remove(p);
				}
				for (byte i = 0; i < 5; i++)
				{
					foreach (Pk p in copyPai)
					{
						if (p.Paival == Ssunz[1, i] || (Ssunz[1, i] == 1 && p.Paival == 14))
						{
							be_spec_pai.Add(p);
							break;
						}
					}
				}
				// Cards already removed are simply not found again, so running Remove over the
				// whole list again is harmless.
				foreach (Pk p in be_spec_pai)
				{
					copyPai.Remove(p);
				}
				for (byte i = 0; i < 5; i++)
				{
					foreach (Pk p in copyPai)
					{
						if (p.Paival == Ssunz[2, i] || (Ssunz[2, i] == 1 && p.Paival == 14))
						{
							be_spec_pai.Add(p);
							break;
						}
					}
				}
				// Cleared because find3ls and find5ls expect an empty table when they start.
				Ssunz = new int[3, 6];
				break;
			case PaiType.PAIX_STH:
				for (byte i = 0; i < 4; i++)
				{
					// Same suit-size rule as the PAIX_STHS branch.
					if (All_paihuas[i].painum == 8 || All_paihuas[i].painum == 3)
					{
						foreach (Pk pc in All_paihuas[i].hua_pai)
						{
							be_spec_pai.Add(pc);
						}
						continue;
					}
					if (All_paihuas[i].painum == 5 || All_paihuas[i].painum == 10)
					{
						foreach (Pk pc in All_paihuas[i].hua_pai)
						{
							be_spec_pai.Add(pc);
						}
						continue;
					}
				}
				break;
		}
	}
	/// <summary>
	/// 去掉已经组成的3L
	/// </summary>
	/// <returns></returns>
	byte find3ls()
	{
		// Tries every three-value window from 1-2-3 to 12-13-14. On each, it takes one card per
		// value and asks find5ls whether the rest splits into two five-runs. It returns 1 on the
		// first success with Ssunz filled, and 0 otherwise.
		byte a = 0;
		byte[] temp = new byte[15];
		foreach (Pk pc in Mypai)
		{
			temp[pc.Paival]++;
		}
		// Slot 1 mirrors the ace count so an ace can sit below 2. Using an ace in either place
		// decrements both slots.
		temp[1] = temp[14];
		for (byte i = 1; i < 13; i++)
		{
			if (temp[i] > 0 && temp[i + 1] > 0 && temp[i + 2] > 0)
			{
				// For example, with cards 2-3-4, 3-4-5-6-7 and 9-10-11-12-13, window 2 takes one
				// each of 2, 3 and 4, leaving 3 through 7 and 9 through 13 for find5ls.
				for (byte j = i; j < i + 3; j++)
				{
					if (j == 1)
						temp[14]--;
					else if (j == 14)
						temp[1]--;
					temp[j]--;
				}
				Ssunz[0, 0] = i;
				Ssunz[0, 1] = (byte)(i + 1);
				Ssunz[0, 2] = (byte)(i + 2);
				Ssunz[0, 5] = 1;
				if (find5ls(temp) == 1)
				{
					a = 1;
					return a;
				}
				else
				{
					// On failure the table and counts are rebuilt in full before the next window
					// is tried.
					Ssunz = new int[3, 6];
					temp = new byte[15];
					foreach (Pk pc in Mypai)
					{
						temp[pc.Paival]++;
					}
					temp[1] = temp[14];
				}
			}
		}
		return a;
	}
	/// <summary>
	/// 判断是否有5 3 3  3顺的情况
	/// </summary>
	/// <returns></returns>
	byte find5ls(byte[] mycopypai)
	{
		// Recursive on the remaining counts. At the outer level a found window fills row 1 and
		// recurses; inside, with row 1 flagged, the first window found fills row 2 and ends the
		// search with 1.
		byte[] copyPai = new byte[15];
		for (byte i = 1; i < 11; i++)
		{
			// Works on a fresh copy for each window, so the counts are whole again when a window
			// is abandoned.
			System.Array.Copy(mycopypai, copyPai, 15);
			if (copyPai[i] > 0 && copyPai[i + 1] > 0 && copyPai[i + 2] > 0 && copyPai[i + 3] > 0 && copyPai[i + 4] > 0)
			{
				for (byte j = i; j < i + 5; j++)
				{
					if (j == 1)
						copyPai[14]--;
					else if (j == 14)
						copyPai[1]--;
					copyPai[j]--;
				}
				// An unset row 1 means this is the first five-run. Otherwise this call is the
				// nested one looking for the second.
				if (Ssunz[1, 5] == 0)
				{
					Ssunz[1, 0] = i;
					Ssunz[1, 1] = (byte)(i + 1);
					Ssunz[1, 2] = (byte)(i + 2);
					Ssunz[1, 3] = (byte)(i + 3);
					Ssunz[1, 4] = (byte)(i + 4);
					Ssunz[1, 5] = 1;
					if (find5ls(copyPai) == 1)
						return 1;
					else
					{
						// The nested search failed, so row 1 is cleared and the next window at
						// this level is tried.
						Ssunz[1, 0] = 0;
						Ssunz[1, 1] = 0;
						Ssunz[1, 2] = 0;
						Ssunz[1, 3] = 0;
						Ssunz[1, 4] = 0;
						Ssunz[1, 5] = 0;
					}
				}
				else
				{
					Ssunz[2, 0] = i;
					Ssunz[2, 1] = (byte)(i + 1);
					Ssunz[2, 2] = (byte)(i + 2);
					Ssunz[2, 3] = (byte)(i + 3);
					Ssunz[2, 4] = (byte)(i + 4);
					Ssunz[2, 5] = 1;
					return 1;
				}
			}
		}
		return 0;
	}
	#endregion
	/// <summary>
	/// 找到已经分析好的一点 不重复
	/// </summary>
	/// <returns></returns>
	public YiD Find_yid()
	{
		// Returns the entry at the cursor, then advances it and wraps to 0 at the end. For
		// example, three entries come out as 0,1,2,0. An empty list makes the indexing throw;
		// IskeepYiD reports whether any entry exists.
		YiD yidian = all_yid[need_yid];
		need_yid++;
		if (need_yid >= all_yid.Count)
		{
			need_yid = 0;
		}
		return yidian;
	}
	public LiangD Find_liangd()
	{
		// Same rotation rule as Find_yid, over the LiangD list.
		LiangD liangdui = all_liangd[need_liangd];
		need_liangd++;
		if (need_liangd >= all_liangd.Count)
		{
			need_liangd = 0;
		}
		return liangdui;
	}
	public SanT Find_sant()
	{
		SanT yiqi = all_sant[need_sant];
		need_sant++;
		if (need_sant >= all_sant.Count)
		{
			need_sant = 0;
		}
		return yiqi;
	}
	public SunZ Find_sunz()
	{
		SunZ sunz = all_sunz[need_sunz];
		need_sunz++;
		if (need_sunz >= all_sunz.Count)
		{
			need_sunz = 0;
		}
		return sunz;
	}
	public TongH Find_tongh()
	{
		TongH tongh = all_tongh[need_tongh];
		need_tongh++;
		if (need_tongh >= all_tongh.Count)
		{
			need_tongh = 0;
		}
		return tongh;
	}
	public HuL Find_hul()
	{
		HuL hul = all_hul[need_hul];
		need_hul++;
		if (need_hul >= all_hul.Count)
		{
			need_hul = 0;
		}
		return hul;
	}
	public SiT Find_sit()
	{
		SiT si = all_sit[need_sit];
		need_sit++;
		if (need_sit >= all_sit.Count)
		{
			need_sit = 0;
		}
		return si;
	}
	public TongHS Find_tonghs()
	{
		// Same rotation over TongHS. Because init resets the cursor, each FenX_mypai restarts at
		// the highest run.
		TongHS ths = all_tonghs[need_tonghs];
		need_tonghs++;
		if (need_tonghs >= all_tonghs.Count)
		{
			need_tonghs = 0;
		}
		return ths;
	}
	/// <summary>
	/// 检查是否存在这种牌型
	/// </summary>
	public bool IskeepTongHS()
	{
		// True when anatomydata found at least one run in a single suit. The matching Find_tonghs
		// is only usable after a true result.
		if (all_tonghs.Count > 0)
		{
			return true;
		}
		return false;
	}
	public bool IskeepSiT()
	{
		if (all_sit.Count > 0)
		{
			return true;
		}
		return false;
	}
	public bool IskeepHuL()
	{
		if (all_hul.Count > 0)
		{
			return true;
		}
		return false;
	}
	public bool IskeepTongH()
	{
		if (all_tongh.Count > 0)
		{
			return true;
		}
		return false;
	}
	public bool IskeepSunZ()
	{
		if (all_sunz.Count > 0)
		{
			return true;
		}
		return false;
	}
	public bool IskeepSanT()
	{
		if (all_sant.Count > 0)
		{
			return true;
		}
		return false;
	}
	public bool IskeepLiangD()
	{
		if (all_liangd.Count > 0)
		{
			return true;
		}
		return false;
	}
	public bool IskeepYiD()
	{
		if (all_yid.Count > 0)
		{
			return true;
		}
		return false;
	}
}
/// <summary>
/// 分类相同牌值的牌
/// </summary>
public class Paival_Fx
{
	/// <summary>
	/// One bucket per card value, filled by FenX_mypai in hand order.
	/// </summary>
	public List<Pk> val_pai = new List<Pk>();
	public Paival_Fx()
	{ }
	public byte paival
	{
		// Returns 0 for an empty bucket; otherwise the first card's value.
		get { if (val_pai.Count > 0) return val_pai[0].Paival; return 0; }
	}
	public byte painum
	{
		get { return (byte)val_pai.Count; }
	}
}
/// <summary>
/// 分类相同花色的牌
/// </summary>
public class PaiHa_Fx
{
	/// <summary>
	/// Row 0 holds the first card of each value in this suit and row 1 the second, indexed by
	/// Paival.
	/// </summary>
	public Pk[,] tonghs = new Pk[2, 16];
	public List<Pk> hua_pai = new List<Pk>();
	public PaiHa_Fx()
	{ }
	public byte paihuas
	{
		get { if (hua_pai.Count > 0) return hua_pai[0].Huase; return 0; }
	}
	public byte painum
	{
		get { return (byte)hua_pai.Count; }
	}
}
/// <summary>
/// 一子
/// </summary>
public class YiZ
{
	public Pk pai_1;
	public YiZ()
	{ }
}
/// <summary>
/// 一点
/// </summary>
public class YiD
{
	/// <summary>
	/// Two cards of one value: the first two in that value's bucket.
	/// </summary>
	public Pk pai_1;
	public Pk pai_2;
	public YiD()
	{ }
}
/// <summary>
/// 两点
/// </summary>
public class LiangD
{
	/// <summary>
	/// Two YiD of different values, since anatomydata builds at most one YiD per value.
	/// </summary>
	public YiD yid_1;
	public YiD yid_2;
	public LiangD()
	{ }
}
/// <summary>
/// 三通
/// </summary>
public class SanT
{
	public Pk pai_1;
	public Pk pai_2;
	public Pk pai_3;
	public SanT()
	{ }
}
/// <summary>
/// 顺子
/// </summary>
public class SunZ
{
	/// <summary>
	/// pai_1 is the highest value, or the ace in the ace-low run, and the others follow downward.
	/// </summary>
	public Pk pai_1;
	public Pk pai_2;
	public Pk pai_3;
	public Pk pai_4;
	public Pk pai_5;
	public SunZ()
	{ }
}
/// <summary>
/// 同花
/// </summary>
public class TongH
{
	/// <summary>
	/// Five entries adjacent in the suit's descending list, not always consecutive values.
	/// </summary>
	public Pk pai_1;
	public Pk pai_2;
	public Pk pai_3;
	public Pk pai_4;
	public Pk pai_5;
	public TongH()
	{ }
}
/// <summary>
/// 葫芦
/// </summary>
public class HuL
{
	/// <summary>
	/// The YiD's value always differs from the SanT's.
	/// </summary>
	public SanT sant;
	public YiD yid;
	public HuL()
	{ }
}
/// <summary>
/// 同四
/// </summary>
public class SiT
{
	public Pk pai_1;
	public Pk pai_2;
	public Pk pai_3;
	public Pk pai_4;
	public SiT()
	{ }
}
/// <summary>
/// 同花顺
/// </summary>
public class TongHS
{
	public Pk pai_1;
	public Pk pai_2;
	public Pk pai_3;
	public Pk pai_4;
	public Pk pai_5;
	public TongHS()
	{ }
}
/// <summary>
	/// 清龙
	/// </summary>
public class QingL
{
	public List<Pk> All_pai = new List<Pk>();
	public QingL()
	{ }
}
/// <summary>
/// 炸龙
/// </summary>
public class ZhaL
{
	public List<Pk> All_pai = new List<Pk>();
	public ZhaL()
	{ }
}
/// <summary>
/// 十二皇帅
/// </summary>
public class ShiRH
{
	public Pk yiz;
	public List<Pk> K = new List<Pk>();
	public List<Pk> Q = new List<Pk>();
	public List<Pk> J = new List<Pk>();
	public ShiRH()
	{ }
}
/// <summary>
/// 三同花顺
/// </summary>
public class SanTHS
{
	public Pk pai0;
	public Pk pai1;
	public Pk pai2;
	public TongHS ths0;
	public TongHS ths1;
	public SanTHS()
	{ }
}
/// <summary>
/// 凑一色
/// </summary>
public class SFWorld
{
	public Pk one;
	public List<Pk> pai0 = new List<Pk>();
	public List<Pk> pai1 = new List<Pk>();
	public List<Pk> pai2 = new List<Pk>();
	public SFWorld()
	{ }
}
/// <summary>
/// 全大
/// </summary>
public class QuanD
{
	public List<Pk> quand = new List<Pk>();
	public QuanD()
	{ }
}
/// <summary>
/// 全小
/// </summary>
public class QuanX
{
	public List<Pk> quanx = new List<Pk>();
	public QuanX()
	{ }
}
/// <summary>
/// 全爱
/// </summary>
public class QuanA
{
	public List<Pk> quana = new List<Pk>();
	public QuanA()
	{ }
}
/// <summary>
/// 双贵冲三
/// </summary>
public class SGCS
{
	public HuL pai0 = new HuL();
	public HuL pai1 = new HuL();
	public YiD pai2 = new YiD();
	public Pk pai3;
	public SGCS()
	{ }
}
/// <summary>
/// 双同双三
/// </summary>
public class STST
{
	public SanT pai0;
	public SanT pai1;
	public SanT pai2;
	public SanT pai3;
	public Pk pai4;
	public STST()
	{ }
}
/// <summary>
/// 五对三条
/// </summary>
public class WDST
{
	public SanT pai0 = new SanT();
	public List<YiD> pai1 = new List<YiD>();
	public WDST()
	{ }
}
/// <summary>
/// 六对半
/// </summary>
public class LDB
{
	public List<YiD> pai0 = new List<YiD>();
	public Pk pai1;
	public LDB()
	{ }
}
/// <summary>
/// 三顺子
/// </summary>
public class SSZ
{
	/// <summary>
	/// Three single cards plus two five-runs, the same 3-5-5 shape as the Ssunz rows.
	/// </summary>
	public Pk pai0;
	public Pk pai1;
	public Pk pai2;
	public SunZ pai3;
	public SunZ pai4;
	public SSZ()
	{ }
}
/// <summary>
/// 三同花
/// </summary>
public class STH
{
	/// <summary>
	/// Three single cards plus two TongH, matching a 3-5-5 split by suit.
	/// </summary>
	public Pk pai0;
	public Pk pai1;
	public Pk pai2;
	public TongH pai3;
	public TongH pai4;
	public STH()
	{ }
}
