/*
 * Carries the game's command-4 traffic between the client and the server. Start subscribes
 * DealGameMsg to MessageLogic.event_MessageArrivaled, and OnDestroy removes it. DealGameMsg routes
 * each incoming message by subcommand to a DealMsg_4_x reader. Each reader pulls fields in a fixed
 * order, maps seat ids to player indices through Desk, and hands the result to GameRun, Bipai or a
 * UI singleton. Each SendMsg_4_x method builds a message with InitMessageHead, writes its payload
 * with WriteDate, and calls MessageManage.SendMessage.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 游戏相关的网络消息发送类
/// </summary>
public class GameMsg : MonoBehaviour 
{

    private static GameMsg self = null;
    public static GameMsg Self { get { return self; } }

    #region 注册监听事件
    /// <summary>
    /// 注册与牌桌相关的消息通知的函数
    /// </summary>
    void Start()
    {
        // Only the first instance to start becomes Self. Any later instance still subscribes
        // below, so it also receives every message.
        if(self == null)
        {
            self = this;
        }
        // This subscription is paired with the removal in OnDestroy; without that removal, a
        // destroyed object would stay attached to the static event.
        MessageLogic.event_MessageArrivaled += DealGameMsg;
    }
    /// <summary>
    /// 注销监听事件
    /// </summary>
    void OnDestroy()
    {
        MessageLogic.event_MessageArrivaled -= DealGameMsg;
    }
    #endregion 注册监听事件

    #region 处理消息
    private void DealGameMsg(MessageDate msg)
    {
        // Messages with any other main command are ignored here, as are subcommands not listed in
        // the switch.
        if (msg.MessageCmd == 4)
        {
            switch (msg.MessageSCmd)
            {
                case 1:
                    DealMsg_4_1(msg);
                    break;
                case 10:
                    DealMsg_4_10(msg);
                    break;
                case 11:
                    DealMsg_4_11(msg);
                    break;
                case 12:
                    DealMsg_4_12(msg);
                    break;
                case 20:
                    DealMsg_4_20(msg);
                    break;
                case 21:
                    DealMsg_4_21(msg);
                    break;
                case 49:
                    DealMsg_4_49(msg);
                    break;
                case 50:
                    DealMsg_4_50(msg);
                    break;
                case 51:
                    DealMsg_4_51(msg);
                    break;
                case 52:
                    DealMsg_4_52(msg);
                    break;
				case 60:
					DealMsg_4_60(msg);
					break;
                case 40:
                    DealMsg_4_40(msg);
                    break;
                case 41:
                    DealMsg_4_41(msg);
                    break;
                case 100 :
                    DealMsg_4_100(msg);
                    break;
				default:
                    break;
            }
        }
    }
    #endregion 处理消息

    #region 发送网络消息
    /// <summary>
    /// 准备消息发送入口
    /// </summary>
    /// <param name="isReady">准备</param>
    public void SendMsg_4_1(bool isReady)
    {
        // In teaching mode, no ready-state message reaches the server.
        if (GameRun.Self.TeachState)
        {
            return;
        }
        MessageDate msg = new MessageDate();
        MessageManage.InitMessageHead(msg, 4, 1);

        // The payload is one byte: Ready when isReady is true, otherwise Connected.
        byte state = (byte)CustomerState.Custom_State_Connected;
        if (isReady)
        {
            state = (byte)CustomerState.Custom_State_Ready;
        }
        msg.WriteDate(state);
        MessageManage.SendMessage(msg);
    }

    /// <summary>
    /// 请求发牌
    /// </summary>
    public void SendMsg_4_10()
    {
        MessageDate msg = new MessageDate();
        MessageManage.InitMessageHead(msg, 4, 10);

        // The request carries a single byte with the value 1 as its payload.
        byte Data = 1;
        msg.WriteDate(Data);
        MessageManage.SendMessage(msg);
    }

    /// <summary>
    /// 玩家整理牌顺序
    /// </summary>
    /// <param name="specitype"></param>
    /// <param name="tdpaitype"></param>
    /// <param name="tdpai"></param>
    /// <param name="zdpaitype"></param>
    /// <param name="zdpai"></param>
    /// <param name="wdpaitype"></param>
    /// <param name="wdpai"></param>
    public void SendMsg_4_21(long specitype, PaiType tdpaitype, List<Pk> tdpai, PaiType zdpaitype, List<Pk> zdpai, PaiType wdpaitype, List<Pk> wdpai)
    {
		MessageDate msg = new MessageDate();
		MessageManage.InitMessageHead(msg, 4, 21);
        
        // The layout is specitype as a long, then three groups (td, zd, wd), each written as a
        // type byte, a count byte and then each card's RealVal. This is the same group order in
        // which DealMsg_4_49 reads hands. For example, a 3-card td group writes its type, then 3,
        // then three values.
        msg.WriteDate(specitype);
        msg.WriteDate((byte)tdpaitype );
        msg.WriteDate((byte)tdpai.Count);
        for (byte i = 0; i < tdpai.Count; i++)
        {
            msg.WriteDate(tdpai[i].RealVal);
        }
        msg.WriteDate((byte)zdpaitype);
        msg.WriteDate((byte)zdpai.Count);
        for (byte i = 0; i < zdpai.Count; i++)
        {
            msg.WriteDate(zdpai[i].RealVal);
        }

        msg.WriteDate((byte)wdpaitype);
        msg.WriteDate((byte)wdpai.Count);
        for (byte i = 0; i < wdpai.Count; i++)
        {
            msg.WriteDate(wdpai[i].RealVal);
        }
		MessageManage.SendMessage(msg);
    }

    public void SendMsg_4_40()
    {
        // Like SendMsg_4_10, this sends one byte of value 1. There is no teaching-mode check here.
        MessageDate msg = new MessageDate();
        MessageManage.InitMessageHead(msg, 4, 40);

        byte Data = 1;
        msg.WriteDate(Data);
        MessageManage.SendMessage(msg);
    }
    /// <summary>
    /// 玩家提交亮牌请求
    /// </summary>
    public void SendMsg_4_41(byte ret)
    {
        MessageDate msg = new MessageDate();
        MessageManage.InitMessageHead(msg, 4, 41);

        // ret goes to the server unchanged as the only byte of the message.
        msg.WriteDate(ret);
        MessageManage.SendMessage(msg);
    }

    public void SendMsg_4_100()
    {
        // Like SendMsg_4_1, this is skipped in teaching mode. Otherwise it sends one byte of value
        // 1.
        if (GameRun.Self.TeachState)
        {
            return;
        }
        MessageDate msg = new MessageDate();
        MessageManage.InitMessageHead(msg, 4, 100);

        msg.WriteDate((byte)1);
        MessageManage.SendMessage(msg);
    }
    #endregion 发送网络消息

    #region 收到的游戏消息

    /// <summary>
    /// 游戏中用户状态改变 通知客户端玩家改变了准备状态
    /// </summary>
    /// <param name="msg"></param>
    private void DealMsg_4_1(MessageDate msg)
    {
        // Both bytes are read before any processing, matching the server's order: the seat id
        // first, then the new state.
        byte siteid = msg.ReadByte();
        byte state   = msg.ReadByte();

        //计算玩家的index
        byte playeridx = Desk.GetPlayerIndexBySiteId(siteid);

        GameRun.Self.G_PlayerReady(playeridx, state);
    }

    /// <summary>
    /// 发牌
    /// </summary>
    /// <param name="msg"></param>
    private void DealMsg_4_10(MessageDate msg)
    {
        // The card count comes in a byte, followed by that many Int32 card values. A count of 0
        // passes an empty list to G_Fapai.
        byte cardcount = msg.ReadByte();
        List<int> paival = new List<int>();
        for (int i = 0; i < cardcount; i++)
        {
            paival.Add(msg.ReadInt32());
        }
        GameRun.Self.G_Fapai(paival);
    }

    /// <summary>
    /// 询问用户是否操作
    /// </summary>
    /// <param name="msg"></param>
    private void DealMsg_4_11(MessageDate msg)
    {
        byte flag = msg.ReadByte();
        // The operation button panel is shown before the countdown starts, and the server's flag
        // is passed to ShowOper together with the constant 1.
        UIbuttopt.Self.Show();
        
        UIDaoJiShi.Self.ShowOper(1, flag);
    }

    /// <summary>
    /// 玩家财富值
    /// </summary>
    /// <param name="msg"></param>
    private void DealMsg_4_12(MessageDate msg)
    {
        int Playercaifu = msg.ReadInt32();
        UIfanjiandj.Self.Showcaifu(Playercaifu);
    }

    /// <summary>
    /// 检测服务器牌型
    /// </summary>
    /// <param name="msg"></param>
    private void DealMsg_4_20(MessageDate msg)
    {
        // The same 64-bit value goes to both the play panel and HandpaiFX.
        long isSpecPai = msg.ReadInt64();                                  //是否牌特殊牌
        UIChuapai.Self.GetIsSpecPai(isSpecPai);
		HandpaiFX.Self.GetFitPaiValList (isSpecPai) ;
    }

    /// <summary>
    /// 推送服务器的出牌
    /// </summary>
    /// <param name="msg"></param>
    private void DealMsg_4_21(MessageDate msg)
    {
        // The seat byte is read first, inside the Desk call, and then the flag byte. Swapping
        // these reads would misparse the message.
        byte playerindex = Desk.GetPlayerIndexBySiteId (msg.ReadByte ());
        byte chupaiflag = msg.ReadByte();
        GameRun.Self.G_playChupai(playerindex, chupaiflag);
    }

    /// <summary>
    /// 服务器推送的牌型  用来比牌逻辑
    /// </summary>
    /// <param name="msg"></param>
    private void DealMsg_4_49(MessageDate msg)
    {
        List<Playhandpai> playphandlist = new List<Playhandpai>();
        byte playNum = msg.ReadByte();                                         //玩家个数
        for (int i = 0; i < playNum; i++)
        {
            Playhandpai tempplayhand = new Playhandpai();
            // For each player, the reads run: seat, spectype long, then three
            // type/count/Int32-values groups. If one read is out of step, every field after it is
            // misaligned.
            tempplayhand.playindex = Desk.GetPlayerIndexBySiteId (msg.ReadByte ());
            tempplayhand.spectype = msg.ReadInt64();
            tempplayhand.tdpaitype = (PaiType)msg.ReadByte();

            byte paicount = msg.ReadByte();
            for (byte j = 0; j < paicount; j++)
            {
                tempplayhand.tdpai.Add(msg.ReadInt32());
            }
            tempplayhand.zdpaitype = (PaiType)msg.ReadByte();
            paicount = msg.ReadByte();
            for (byte j = 0; j < paicount; j++)
            {
                tempplayhand.zdpai.Add(msg.ReadInt32());
            }
            tempplayhand.wdpaitype = (PaiType)msg.ReadByte();
            paicount = msg.ReadByte();
            for (byte j = 0; j < paicount; j++)
            {
                tempplayhand.wdpai.Add(msg.ReadInt32());
            }
            playphandlist.Add(tempplayhand);
        }
        // The flag is set before the hands are passed to Bipai.
        GameRun.Self.issuanfen = true;     
        //存储number  数据   用来比牌转圈调用
        Bipai.Self.SetPlayhandpai(playphandlist);
    }

    /// <summary>
    /// 比牌数据
    /// </summary>
    /// <param name="msg"></param>
    private void DealMsg_4_50(MessageDate msg)
    {
        List<PaiDwin> dwinlist = new List<PaiDwin>();
        byte dwincount = msg.ReadByte();                  //对比的个数
        for (int i = 0; i < dwincount; i++)
        {
            PaiDwin tempdwin = new PaiDwin();
            // Each comparison holds a check-type byte and a player count, then a triple per
            // player: seat, win byte, Int32 score change.
            tempdwin.paitype = (PaiCheckType)msg.ReadByte();
            byte playnum = msg.ReadByte();
            for (int j = 0; j < playnum; j++)
            {
                tempdwin.playindex.Add(Desk.GetPlayerIndexBySiteId(msg.ReadByte()));   //玩家index
                tempdwin.win.Add(msg.ReadByte());     //赢为1或输
                tempdwin.defen.Add(msg.ReadInt32());              //分数变化
            }
            // Each record is ordered before it is added, so Bipai receives comparisons that are
            // already ordered.
            tempdwin.Order();
            dwinlist.Add(tempdwin);
        }
        Bipai.Self.SetBipaisj(ref dwinlist);
    }
    /// <summary>
    /// 打枪数据
    /// </summary>
    /// <param name="msg"></param>
    private void DealMsg_4_51(MessageDate msg)
    {
        //打枪数据
        List<Daqiang> dqlist = new List<Daqiang>();
        // The message carries two sections, read back to back: gun records first, then
        // special-hand scores. The count of the second section is read only after the first
        // section is fully consumed.
        byte dwincount = msg.ReadByte();                 //放枪的玩家个数
        for (int i = 0; i < dwincount; i++)
        {
            Daqiang tempdq = new Daqiang();
            tempdq.dqplayindex = Desk.GetPlayerIndexBySiteId(msg.ReadByte());      //放枪玩家index
            byte playnum = msg.ReadByte();
            for (int j = 0; j < playnum; j++)
            {
                tempdq.bdqplayindex.Add(Desk.GetPlayerIndexBySiteId(msg.ReadByte()));        //被打枪的玩家
                tempdq.ewzfdians.Add(msg.ReadInt32());                 //赢或输的分
            }
            dqlist.Add(tempdq);
        }

        //特殊牌得分
        List<SpecDefen> specdlist = new List<SpecDefen>();
        byte speccount = msg.ReadByte();
        for (byte i = 0; i < speccount; i++)
        {
            SpecDefen tempspecd = new SpecDefen();
            tempspecd.winindex = Desk.GetPlayerIndexBySiteId (msg.ReadByte()  );
            byte losercount = msg.ReadByte();
            for (byte j = 0; j < losercount; j++)
            {
                tempspecd.loserindex.Add(Desk.GetPlayerIndexBySiteId (msg.ReadByte ()  ));
                tempspecd.losercoin.Add(msg.ReadInt32());
            }
            // The winner's total comes after its loser pairs. For example, one winner with 2
            // losers reads seat, 2, (seat, Int32) twice, then this Int32.
            tempspecd.windefen = msg.ReadInt32();
            specdlist.Add(tempspecd);
        }
        UIdaQiang.Self.Setplaydq(dqlist);
        Bipai.Self.KeepSpePaiBiPai(specdlist);    
        
        
    }

    /// <summary>
    /// 算翻数据
    /// </summary>
    /// <param name="msg"></param>
    private void DealMsg_4_52(MessageDate msg)
    {
        // For each player, the record reads seat, win byte, defen as Int32 and coin as Int64, in
        // that order.
        byte playNum = msg.ReadByte();                  //玩家个数
        List<SuanFSJ> sflist = new List<SuanFSJ>();
        for (int i = 0; i < playNum; i++)
        {
            SuanFSJ tempsf = new SuanFSJ();
            tempsf.playindex = Desk.GetPlayerIndexBySiteId (msg.ReadByte());
            tempsf.win = msg.ReadByte();
            tempsf.defen = msg.ReadInt32();
            tempsf.coin = msg.ReadInt64();
            sflist.Add(tempsf);
        }
        //赋值数据
        IPSuanfen.Self.Setplaydef(sflist);
    }
	/// <summary>
	/// 断线游戏重连
	/// </summary>
	/// <param name="msg">消息</param>
	private void DealMsg_4_60(MessageDate msg)
	{
		// The reconnect snapshot is player states first (seat plus state byte), then the player's
		// cards as a count byte and Int32 values. Both lists go to G_Reconnect together.
		byte playercount = msg.ReadByte();
		List<Playsate> playstatelist = new List<Playsate>();
		for (byte i = 0; i < playercount; i++)
		{
			Playsate tempplaysate = new Playsate();
			tempplaysate.playindex = Desk.GetPlayerIndexBySiteId(msg.ReadByte());
			tempplaysate.sate = msg.ReadByte();
			playstatelist.Add(tempplaysate);
		}

		byte cardcount = msg.ReadByte();
		List<int> paival = new List<int>();
		for (int i = 0; i < cardcount; i++)
		{
			paival.Add(msg.ReadInt32());
		}
		GameRun.Self.G_Reconnect(playstatelist,paival);
	}

    /// <summary>
    /// 智能开关能否使用
    /// </summary>
    /// <param name="msg"></param>
    private void DealMsg_4_40(MessageDate msg)
    {
        // Allkaig always receives ret first. Then ret 1 calls Hide, and any other value, including
        // 0, calls Hide_all.
        byte ret = msg.ReadByte();
        ZNkaig.Self.Allkaig(ret);
        // The switch's button comes up only where the switch may be used.
        if (ret == 1)
        {
            ZNkaig.Self.Hide();
        }
        else
        {
            ZNkaig.Self.Hide_all();
        }
    }

    /// <summary>
    /// 智能开关状态
    /// </summary>
    /// <param name="msg"></param>
    private void DealMsg_4_41(MessageDate msg)
    {
        // The switch state is forwarded unchanged.
        byte ret = msg.ReadByte();
        ZNkaig.Self.SetZnkaig(ret);
    }

    /// <summary>
    /// 介绍到不是玩家第一个进入此房间时的标记
    /// </summary>
    /// <param name="msg">消息</param>
    private void DealMsg_4_100(MessageDate msg)
    {
        // Value 1 only sets a flag on IPSuanfen. Value 2 resets the last round and shows game
        // operation 2 when OnGameOver returns 0. Any other value does nothing.
        byte needSend = msg.ReadByte();
        if (needSend == 1)
        {
            IPSuanfen.Self.needSend4_100 = true;
        }
        if (needSend == 2)
        {
            //清理上一局
            GameRun.Self.G_Init();
            if (MessageLogic.OnGameOver() == 0)
            {
                UIMainOper.Self.ShowGameOper(2);
            }
        }
    }

    #endregion 收到的游戏消息
}
