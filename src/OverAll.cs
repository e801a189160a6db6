/*
 * Converts special hand types between the single-bit long values, the PaiType enum and display
 * text from GameString.cnString. GetSpecPaitype reads a mask, PostServer builds a value, and
 * RetSpeText labels either form. SpecDefen carries one special hand's payout, which Bipai sorts by
 * loser count and animates.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpeciaPaitype
{
	/// <summary>
	/// Each constant is a single bit, from 8192 down to 1 (8192 &gt;&gt; 13), so the constants can
	/// share one mask and be tested with &amp;.
	/// </summary>
	public const long QING_LONG					= 8192;					// 青龙								--0
	public const long ZA_LONG					= QING_LONG >> 1;		// 杂龙								--1
	// 下边是牌的花色组合
	public const long SHI_ER_HUANG				= QING_LONG >> 2;		// 十二皇								--2
	public const long SAN_TONG_HUA_SHUN			= QING_LONG >> 3;		// 三同花顺								--3
	public const long SAN_FEN_TIAN_XIA			= QING_LONG >> 4;		// 三分天下								--4
	public const long QUAN_DA					= QING_LONG >> 5;		// 全大								--5
	public const long QUAN_XIAO					= QING_LONG >> 6;		// 全小								--6
	public const long QUAN_YI_SE				= QING_LONG >> 7;		// 全一色								--7
	//--------------
	public const long SHUANG_GUAI_CONG_SAN		= QING_LONG >> 8; 		// 双怪冲三								--8
	public const long SI_TAO_SANT_TIAO			= QING_LONG >> 9; 		// 四套三条								--9
	public const long WU_DUI_SAN_TIAO			= QING_LONG >> 10; 		// 五对三条								--10
	public const long LIU_DUI_BAN				= QING_LONG >> 11; 		// 六对半								--11
	public const long SAN_SHUN_ZI				= QING_LONG >> 12; 		// 三顺子								--12
	public const long SAN_TONG_HUA				= QING_LONG >> 13; 		// 三同花								--13
	
    public SpeciaPaitype() 
    {}

    public static string RetSpeText(long speclong)
    {
        // Only the highest set bit decides the type, so a mask with several bits gets the text of
        // its top bit.
        PaiType tmptype = GetSpecPaitype(speclong);
        string tmpstr = RetSpeText(tmptype);
        return tmpstr;
    }

    public static string RetSpeText(PaiType tmptype)
    {
        // Any type without a special label, PAIX_NULL included, falls through to the default and
        // returns the initial string.Empty.
        string tmpstr = string.Empty;
        switch (tmptype)
        {
            case PaiType.PAIX_QINGL:
                tmpstr = GameString.cnString.Qing_l;
                break;
            case PaiType.PAIX_ZHAL:
                tmpstr = GameString.cnString.Za_l;
                break;
            case PaiType.PAIX_SEH:
                tmpstr = GameString.cnString.Se_h;
                break;
            case PaiType.PAIX_STHS:
                tmpstr = GameString.cnString.Sth_s;
                break;
            case PaiType.PAIX_SFTX:
                tmpstr = GameString.cnString.Sft_x;
                break;
            case PaiType.PAIX_QUAND:
                tmpstr = GameString.cnString.Q_d;
                break;
            case PaiType.PAIX_QUANX:
                tmpstr = GameString.cnString.Q_x;
                break;
            case PaiType.PAIX_QYS:
                tmpstr = GameString.cnString.Qy_s;
                break;
            case PaiType.PAIX_SGCS:
                tmpstr = GameString.cnString.Sgc_s;
                break;
            case PaiType.PAIX_STST:
                tmpstr = GameString.cnString.Sts_t;
                break;
            case PaiType.PAIX_WDST:
                tmpstr = GameString.cnString.Wds_t;
                break;
            case PaiType.PAIX_LDB:
                tmpstr = GameString.cnString.Ld_b;
                break;
            case PaiType.PAIX_SSZ:
                tmpstr = GameString.cnString.Ss_z;
                break;
            case PaiType.PAIX_STH:
                tmpstr = GameString.cnString.St_h;
                break;
            default:
                break;
        }
        return tmpstr;
    }

    /// <summary>
    /// 获得特殊牌转服务器类型
    /// </summary>
    /// <param name="rettype"></param>
    /// <returns></returns>
    public static long PostServer(PaiType rettype)
    {
        // The reverse of GetSpecPaitype for the fourteen special types; any other type returns 0,
        // which a check like spectype > 0 treats as no special hand.
        long back = 0;
        switch (rettype)
        {

            case PaiType.PAIX_QINGL:
                back = QING_LONG;
                break;
            case PaiType.PAIX_ZHAL:
                back = ZA_LONG;
                break;
            case PaiType.PAIX_SEH:
                back = SHI_ER_HUANG;
                break;
            case PaiType.PAIX_STHS:
                back = SAN_TONG_HUA_SHUN;
                break;
            case PaiType.PAIX_SFTX:
                back = SAN_FEN_TIAN_XIA;
                break;
            case PaiType.PAIX_QUAND:
                back = QUAN_DA;
                break;
            case PaiType.PAIX_QUANX:
                back = QUAN_XIAO;
                break;
            case PaiType.PAIX_QYS:
                back = QUAN_YI_SE;
                break;
            case PaiType.PAIX_SGCS:
                back = SHUANG_GUAI_CONG_SAN;
                break;
            case PaiType.PAIX_STST:
                back = SI_TAO_SANT_TIAO;
                break;
            case PaiType.PAIX_WDST:
                back = WU_DUI_SAN_TIAO;
                break;
            case PaiType.PAIX_LDB:
                back = LIU_DUI_BAN;
                break;
            case PaiType.PAIX_SSZ:
                back = SAN_SHUN_ZI;
                break;
            case PaiType.PAIX_STH:
                back = SAN_TONG_HUA;
                break;
            default:
                break;
        }
        return back;
    }

    /// <summary>
    /// 解析特殊牌型
    /// </summary>
    /// <param name="SpecType"></param>
    /// <returns></returns>
    public static PaiType GetSpecPaitype(long SpecType)
    {
        // Bits are tested from QING_LONG downward, and the first one set wins. For example, 8193
        // (QING_LONG | SAN_TONG_HUA) gives PAIX_QINGL, and a mask with none of these bits gives
        // PAIX_NULL.
        PaiType tmptype = PaiType.PAIX_NULL;
        if ((SpecType & QING_LONG) > 0)
        {
            tmptype = PaiType.PAIX_QINGL;
        }
        else if ((SpecType & ZA_LONG) > 0)
        {
            tmptype = PaiType.PAIX_ZHAL;
        }
        else if ((SpecType & SHI_ER_HUANG) > 0)
        {
            tmptype = PaiType.PAIX_SEH;
        }
        else if ((SpecType & SAN_TONG_HUA_SHUN) > 0)
        {
            tmptype = PaiType.PAIX_STHS;
        }
        else if ((SpecType & SAN_FEN_TIAN_XIA) > 0)
        {
            tmptype = PaiType.PAIX_SFTX;
        }
        else if ((SpecType & QUAN_DA) > 0)
        {
            tmptype = PaiType.PAIX_QUAND;
        }
        else if ((SpecType & QUAN_XIAO) > 0)
        {
            tmptype = PaiType.PAIX_QUANX;
        }
        else if ((SpecType & QUAN_YI_SE) > 0)
        {
            tmptype = PaiType.PAIX_QYS;
        }
        else if ((SpecType & SHUANG_GUAI_CONG_SAN) > 0)
        {
            tmptype = PaiType.PAIX_SGCS;
        }
        else if ((SpecType & SI_TAO_SANT_TIAO) > 0)
        {
            tmptype = PaiType.PAIX_STST;
        }
        else if ((SpecType & WU_DUI_SAN_TIAO) > 0)
        {
            tmptype = PaiType.PAIX_WDST;
        }
        else if ((SpecType & LIU_DUI_BAN) > 0)
        {
            tmptype = PaiType.PAIX_LDB;
        }
        else if ((SpecType & SAN_SHUN_ZI) > 0)
        {
            tmptype = PaiType.PAIX_SSZ;
        }
        else if ((SpecType & SAN_TONG_HUA) > 0)
        {
            tmptype = PaiType.PAIX_STH;
        }
        return tmptype;
    }
}

/// <summary>
/// One special hand's payout: the winner's seat and amount, plus parallel lists of loser seats and
/// coins.
/// </summary>
public class SpecDefen
{
    public byte winindex;
    public int windefen;
    public List<byte> loserindex = new List<byte>();
    public List<int> losercoin = new List<int>();
    public SpecDefen()
    { }

    /// <summary>
    /// The count is cast to byte; Bipai sorts and loops on this value.
    /// </summary>
    public byte LoserNum
    {
        get 
        {
            return (byte)loserindex.Count;
        }
    }
}

public class SpeciTypeOrder
{
	List<Pk> tdpai = new List<Pk>();
	List<Pk> zdpai = new List<Pk>();
	List<Pk> wdpai = new List<Pk>();

    public SpeciTypeOrder()
    { }

}
