/*
 * Loads the game's display text. Init reads the "Chinese/gameString" text asset through
 * HallResHelper, deserializes its XML into a CNString, and stores the result in the static
 * cnString. Other code reads strings from that field, so it stays null until Init has run.
 * CNString is a plain holder of public string fields: hand-type names, button labels, prompts, and
 * special-hand names, each paired with a _js field.
 */
using UnityEngine;

//游戏中文字显示
public class GameString
{
    public static CNString cnString;

    public static void Init()
    {
        TextAsset dataAsset = HallResHelper.LoadTextAsset("Chinese/gameString");
        CNString pcnString = XMlDesSer.XmlDeserialize<CNString>(dataAsset.text);
        // The field is assigned only after deserialization returns, so readers see either the old
        // object or the complete new one.
        cnString = pcnString;
    }
}

public class CNString
{
    public string Tp_paidui;
    public string Tp_likai;

    public string P_WuX;      //牌型 显示
    public string P_TongHS;
    public string P_SiT;
    public string P_HuL;
    public string P_TongH;
    public string P_SunZ;
    public string P_SanS;
    public string P_SanT;
    public string P_LiangD;
    public string P_YiD;
    public string P_SanP;


    public string btn_Start;     //上面得开始按钮
    public string btn_ChangeDesk;
    public string btn_QuitDesk;
    public string gametip_exitDesk;

    public string Tp_wait;

	/// <summary>
	/// Each special hand type has a pair of fields: a name, then a matching _js entry.
	/// </summary>
	public string Qing_l;                                                //特殊牌型
	public string Qing_l_js;
	public string Za_l;
	public string Za_l_js;
	public string Se_h;
	public string Se_h_js;
	public string Sth_s;
	public string Sth_s_js;
	public string Sft_x;
	public string Sft_x_js;
	public string Q_d;
	public string Q_d_js;
	public string Q_x;
	public string Q_x_js;
	public string Qy_s;
	public string Qy_s_js;
	public string Sgc_s;
	public string Sgc_s_js;
	public string Sts_t;
	public string Sts_t_js;
	public string Wds_t;
	public string Wds_t_js;
	public string Ld_b;
	public string Ld_b_js;
	public string Ss_z;
	public string Ss_z_js;
	public string St_h;
	public string St_h_js;

    public string SpecType;
    public string PaiUnLuck;               //特殊牌不够
    public string NoSpecPai;               //只有特殊牌可以打
    public string UnLagel;                 //您的牌不合法，需要重新排序
}
