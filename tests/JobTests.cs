/*
 * Runs the table scripts end to end through the Table harness, one test per job. Each test builds
 * a Table in a using block and feeds it server messages with Deliver, Desk, Player and Deal. It
 * fires UI handlers with SendMessage or with Program.Command clicks and advances game time with
 * Run, which adds up within a test. It then reads the scene with Shown, Text, Get and Go and the
 * outgoing traffic with Expect and Sent, where messages are named by a main and a sub number, as
 * the "4_21" strings show. Server seats map to local seats turned by two: server 2 is the own seat
 * 0, 3 is local 1, 0 is local 2 and 1 is local 3.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Table;

/// <summary>
/// One test a job of JOBS.md, through the scripts as the host joins them.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Thirteen cards written as rank then suit letter: five spades, two tens, three sevens, 5C, 4D
    /// and 3H. Sorted, 4D is hand card 11 and 3H is card 12, the two cards the row tests click to
    /// complete a five-card row.
    /// </summary>
    const string MyHand = "AS KS QS JS 9S 10H 10D 7C 7H 7D 5C 4D 3H";

    [Fact]
    public void TableStartLoadsStringsHidesPanelsAndPlaysMusic()
    {
        // The only test that uses the two-number constructor; the other tests use the default one.
        using var table = new Table(1920, 1080);
        // Startup must log no error through the host.
        Assert.Empty(EngineHost.Errors);
        Assert.Equal("无特殊牌型", GameString.cnString.NoSpecPai);
        foreach (string panel in new[] { "UIChuapai/ChupaiPanel", "UIbuttopt/yid", "UIDaoJiShi", "UIFrmTips", "IPSuanfen/play_0", "UIMainOper/btnBegin", "UIdaQiang/fanpao0", "Now_Teach/TeachPanel", "GameState/tishi0" })
        {
            Assert.False(Shown(panel), panel);
        }
        // Music starts at startup on track0 with the clip named back.
        AudioSource music = Get<AudioSource>("Sound/track0");
        Assert.True(music.isPlaying);
        Assert.Equal("back", music.clip.name);
        Assert.Equal(1.2f, Get<Camera>("HandCamera").orthographicSize);
        Assert.Equal(new Vector3(408, 150, 0), UIDaoJiShi.Self.jishipos);

        // A destroyed table leaves no handler on the static events.
        EngineHost.Reset();
        // A field-like event keeps its handlers in a private field of the same name, so reading
        // that field by reflection and finding null means no handler is left. The check needs
        // every public event of MessageLogic and Pk to be a static field-like event; otherwise
        // GetField gives null and the test throws.
        Assert.All(new[] { typeof(MessageLogic), typeof(Pk) }.SelectMany(t => t.GetEvents()),
            e => Assert.Null(e.DeclaringType.GetField(e.Name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)));
    }

    [Fact]
    public void HallAndDeskEventsDriveButtonsTipsAndSeats()
    {
        using var table = new Table();
        // Desk event 1 shows the waiting tip and the begin button.
        table.Desk(1, 1, 0);
        Assert.Equal("等待游戏开始……", Text("UIFrmTips/lbTip"));
        Assert.True(Shown("UIMainOper/btnBegin"));
        // The desk event also makes the table send 4_40.
        table.Expect(4, 40);
        // A 2_11 reply hides the begin button and the tip frame.
        table.Deliver(2, 11, (byte)1, (byte)2, 3, (byte)0, "left");
        Assert.False(Shown("UIMainOper/btnBegin"));
        Assert.False(Shown("UIFrmTips"));

        table.Desk(2, 0, 0);
        // Desk event 2 makes the table send 4_1 with the byte 2.
        Assert.Equal(2, table.Expect(4, 1).ReadByte());
        // 4_12 sets the wealth multiplier panel, which desk event 3 then keeps hidden.
        table.Deliver(4, 12, 3);
        table.Desk(3, 0, 0);
        Assert.False(Shown("UIfanjiandj/caifubl"));
        // Desk event 4 brings back the begin button with the Tp_likai tip. Event 5 swaps the tip
        // for Tp_paidui and hides the button again.
        table.Desk(4, 0, 0);
        Assert.True(Shown("UIMainOper/btnBegin"));
        Assert.Equal(GameString.cnString.Tp_likai, Text("UIFrmTips/lbTip"));
        table.Desk(5, 0, 0);
        Assert.Equal(GameString.cnString.Tp_paidui, Text("UIFrmTips/lbTip"));
        Assert.False(Shown("UIMainOper/btnBegin"));

        // Server seat 3 shows on local seat 1. The seven-character name is cut to its first six
        // characters plus "..", and the coin 8000 shows as it is.
        table.Player(1, 3, 1002, "东风快递员先生", 1, 8000, 60000);
        Assert.Equal("东风快递员先..", Text("UIUserInfo/user1/name"));
        Assert.Equal("8000", Text("UIUserInfo/user1/coin"));
        Assert.True(Get<UILabel>("UIUserInfo/user1/name").enabled);
        Assert.Equal("ID:1002", Text("UIUserInfo/frm1/lbid"));
        Assert.Equal("lv1", Get<UISprite>("UIUserInfo/frm1/lvimg").spriteName);
        Assert.Equal(new[] { "ico0", "ico0", "ico6", "ico6", "ico6" }, Enumerable.Range(0, 5).Select(i => Get<UISprite>("UIUserInfo/frm1/lvico" + i).spriteName));
        // The same user sent again, with 21 as the first argument and 0 as the fifth, leaves the
        // name label disabled.
        table.Player(21, 3, 1002, "东风快递员先生", 0, 8000, 60000);
        Assert.False(Get<UILabel>("UIUserInfo/user1/name").enabled);
        // 3_3 carrying 20 and 500 puts 500 in the fanjiandj coin label.
        table.Deliver(3, 3, (byte)20, 500L);
        Assert.Equal("500", Text("UIfanjiandj/fanjiandj/coin"));

        // Two rounds follow with desk event 4 between them, and the total then reads one round's
        // +300. ScoreBoardCountsCoinsKeepsTotalsAndGoesOn reaches +600 over two rounds without
        // that event.
        table.Deal(MyHand);
        Compare(table);
        table.Run(34);
        table.Desk(4, 0, 0);
        table.Deal(MyHand);
        Compare(table);
        table.Run(29);
        Assert.Equal("+300", Text("IPSuanfen/play_1/mianban/heji/heji"));
    }

    [Fact]
    public void MainButtonsSendForStateAndDeskTypeAndTheCountdownLeaves()
    {
        using var table = new Table();
        // Before any desk type is set, ready and begin both send 4_1 with 2.
        Go("UIMainOper").SendMessage("sm_Ready_Click");
        Assert.Equal(2, table.Expect(4, 1).ReadByte());
        Go("UIMainOper").SendMessage("sm_Begin_Click");
        Assert.Equal(2, table.Expect(4, 1).ReadByte());
        Go("UIMainOper").SendMessage("sm_Leave_Click");
        // Leave sends two 3_1 messages, 2 then 1. Each Expect call takes the next matching message
        // in order.
        Assert.Equal(new[] { 2, 1 }, new[] { table.Expect(3, 1).ReadByte(), table.Expect(3, 1).ReadByte() }.Select(b => (int)b));

        // After a 2_11 reply holding the number 7 and desk event 4 with 1 in second place, begin
        // sends 3_1 with 2 and a 2_11 carrying 2 and that same 7. The begin button hides.
        table.Deliver(2, 11, (byte)1, (byte)1, 7, (byte)0, "room");
        table.Desk(4, 1, 0);
        Go("UIMainOper").SendMessage("sm_Begin_Click");
        Assert.Equal(2, table.Expect(3, 1).ReadByte());
        MessageDate leave = table.Expect(2, 11);
        Assert.Equal(2, leave.ReadByte());
        Assert.Equal(7, leave.ReadInt32());
        Assert.False(Shown("UIMainOper/btnBegin"));

        // 4_1 sets the own server seat 2 to state 0, after which ready sends 3_1 with 1.
        table.Deliver(4, 1, (byte)2, (byte)0);
        Go("UIMainOper").SendMessage("sm_Ready_Click");
        Assert.Equal(1, table.Expect(3, 1).ReadByte());

        // With the own seat ready, 4_100 with 2 shows the ready button, sets the leave button's
        // label and starts the countdown.
        table.Deliver(4, 1, (byte)2, (byte)1);
        table.Deliver(4, 100, (byte)2);
        Assert.True(Shown("UIMainOper/btnReady"));
        Assert.Equal("退出", Text("UIMainOper/btnLeave/Label"));
        table.Run(3);
        // The 2_11 bytes go straight to MessageManage.Received. The countdown reads 1 at 7.1
        // seconds after the second 4_100 and nothing has been sent. One second later the table
        // sends 3_1 and 2_11 with 2, shows begin and hides the countdown.
        MessageManage.Received(Message(2, 11, (byte)1, (byte)2, 7, (byte)0, "room").ToArray());
        table.Deliver(4, 100, (byte)2);
        table.Run(7.1f);
        Assert.Equal("1", Text("UIDaoJiShi/zi"));
        Assert.Empty(table.Sent());
        table.Run(1);
        Assert.Equal(2, table.Expect(3, 1).ReadByte());
        Assert.Equal(2, table.Expect(2, 11).ReadByte());
        Assert.True(Shown("UIMainOper/btnBegin"));
        Assert.False(Shown("UIDaoJiShi"));
    }

    [Fact]
    public void ReadyMessageSetsTheSeatsState()
    {
        using var table = new Table();
        // 4_1 carries a server seat and a state: seat 3 is local seat 1, which takes state 2,
        // while the own seat 0 shows 1.
        table.Deliver(4, 1, (byte)3, (byte)2);
        Assert.Equal(2, global::Desk.Players[1].State);
        Assert.Equal(1, global::Desk.Players[0].State);
    }

    [Fact]
    public void DealGivesThirteenCardsASeatAndTheOwnHandSortedFaceUp()
    {
        using var table = new Table();
        // The cards arrive unsorted. After 0.1 seconds the pile still holds face-down cards, and
        // after 4 seconds in all the table answers with 4_10.
        table.Deliver(4, 10, Cards("3H 10D AS 7C 5C KS 7H 4D QS 10H JS 7D 9S"));
        table.Run(0.1f);
        Assert.Equal("(back)", TableScreen.Card(Get<Pk>("GameRun/pile0/deskcard#51")));
        table.Run(3.9f);
        table.Expect(4, 10);
        List<Pk> mine = Handspai.Self.Mypai;
        // The own hand comes sorted by rank from the ace down. Suit symbols are mapped back to
        // letters for the comparison.
        Assert.Equal("AS KS QS JS 10H 10D 9S 7H 7C 7D 5C 4D 3H", Hand(mine).Replace("♠", "S").Replace("♥", "H").Replace("♦", "D").Replace("♣", "C"));
        Assert.All(mine, c => Assert.True(c.Visible && c.eventsate));
        // Sprite names per card: the ace shows 1 with xtao, the 10♦ at index 5 shows 10_2, and the
        // king at index 1 has the big sprite K.
        Assert.Equal("1", mine[0].tmp_paival.spriteName);
        Assert.Equal("xtao", mine[0].tmp_xhua.spriteName);
        Assert.Equal("10_2", mine[5].tmp_paival.spriteName);
        Assert.Equal("K", mine[1].tmp_dhua.spriteName);
        // Each other seat gets thirteen face-down desk cards, and the pile ends empty.
        for (int seat = 1; seat < 4; seat++)
        {
            Assert.Equal(13, Enumerable.Range(0, 13).Count(i => Go("GameRun/seat" + seat + "/deskcard#" + i).activeInHierarchy));
            Assert.Equal("(back)", TableScreen.Card(Get<Pk>("GameRun/seat" + seat + "/deskcard#12")));
        }
        Assert.DoesNotContain(Enumerable.Range(0, 52), i => Go("GameRun/pile0/deskcard#" + i).activeInHierarchy);

        // Paidui returns a dictionary keyed by position; for these arguments its first key is (0,
        // 0, 4).
        Assert.Equal(new Vector3(0, 0, 4), Get<DeskPai>("GameRun").Paidui(52, 1, new Vector3(0, 2, 3)).Keys.First());
        // Setting the value 16 and then a real card must leave xhua enabled for the real card.
        mine[0].RealVal = 16;
        mine[0].RealVal = Cards("AS")[0];
        Assert.True(mine[0].tmp_xhua.enabled);
    }

    [Fact]
    public void OperationPromptEnablesWhatTheHandHoldsAndPlaysForThePlayerAtZero()
    {
        using var table = new Table();
        // This hand holds a pair of twos, the run 9 8 7 6 5 and five spades, and only the yid,
        // sunz and tongh buttons are enabled.
        table.Deal("AS KS QS JS 9S 8H 6D 4C 3H 2D 2C 7H 5D");
        // 4_11 with 3 shows a countdown of 3. At 3.1 seconds the table plays for the player and
        // sends 4_21 with no special type, row types YID, SUNZ and TONGH, and the spades in the
        // third row.
        table.Deliver(4, 11, (byte)3);
        table.Run(0.1f);
        string[] buttons = { "yid", "liangd", "sant", "sunz", "tongh", "hul", "sit", "tonghs" };
        bool[] expected = { true, false, false, true, true, false, false, false };
        Assert.Equal(expected, buttons.Select(b => Get<Collider>("UIbuttopt/" + b).enabled));
        Assert.Equal("3", Text("UIDaoJiShi/zi"));
        table.Run(3.1f);
        var play = ReadPlay(table.Expect(4, 21));
        Assert.Equal(0, play.spec);
        Assert.Equal(new[] { PaiType.PAIX_YID, PaiType.PAIX_SUNZ, PaiType.PAIX_TONGH }, play.types);
        Assert.Equal(Cards("AS KS QS JS 9S").OrderBy(c => c), play.rows[2].OrderBy(c => c));
    }

    [Fact]
    public void WealthMultiplierShows()
    {
        using var table = new Table();
        // 4_12 with 4 shows X4 and the panel back.
        table.Deliver(4, 12, 4);
        Assert.Equal("X4", Text("UIfanjiandj/caifubl/caifu"));
        Assert.True(Shown("UIfanjiandj/back"));
    }

    [Fact]
    public void ClicksAndCombinationButtonsPickCards()
    {
        using var table = new Table();
        table.Deal(MyHand);
        // Clicking hand card 12 (3H) checks it and adds it to Tmp_Pai, and Program.Command returns
        // an empty string for the click. A second click undoes both.
        table.Deliver(4, 11, (byte)30);
        Pk card = Handspai.Self.Mypai[12];
        Assert.Equal("", global::Program.Command("click GameRun/seat0/handcard#12"));
        Assert.Equal(PaiCheckType.TIM_check, card.PaiCheck);
        Assert.Contains(card, UIbuttopt.Self.Tmp_Pai);
        global::Program.Command("click GameRun/seat0/handcard#12");
        Assert.Equal(PaiCheckType.No_check, card.PaiCheck);
        Assert.Empty(UIbuttopt.Self.Tmp_Pai);

        // Each yid_click picks the next pair and wraps around: tens, sevens, then tens again.
        // hul_click picks the three sevens and two tens, tongh_click the five spades, and
        // sunz_click the ace-high run ending in 10♥.
        Go("UIbuttopt").SendMessage("yid_click");
        Assert.Equal("10♥ 10♦", Hand(UIbuttopt.Self.Tmp_Pai));
        Go("UIbuttopt").SendMessage("yid_click");
        Assert.Equal("7♣ 7♥", Hand(UIbuttopt.Self.Tmp_Pai));
        Go("UIbuttopt").SendMessage("yid_click");
        Assert.Equal("10♥ 10♦", Hand(UIbuttopt.Self.Tmp_Pai));
        Go("UIbuttopt").SendMessage("hul_click");
        Assert.Equal("7♣ 7♥ 7♦ 10♥ 10♦", Hand(UIbuttopt.Self.Tmp_Pai));
        Assert.Equal(5, Handspai.Self.Mypai.Count(c => c.PaiCheck == PaiCheckType.TIM_check));
        Go("UIbuttopt").SendMessage("tongh_click");
        Assert.Equal("A♠ K♠ Q♠ J♠ 9♠", Hand(UIbuttopt.Self.Tmp_Pai));
        Go("UIbuttopt").SendMessage("sunz_click");
        Assert.Equal("A♠ K♠ Q♠ J♠ 10♥", Hand(UIbuttopt.Self.Tmp_Pai));
    }

    [Fact]
    public void RowsFillWhenLegalRefuseWhenNotAndTheLastFillsItself()
    {
        using var table = new Table();
        table.Deal(MyHand);
        // 4_20 with 0 means no special hand, as SpecialHandButtonNamesTheHandAndSendsIt shows.
        table.Deliver(4, 20, 0L);
        table.Deliver(4, 11, (byte)30);
        // Five spades are refused for the td row with the PaiUnLuck tip, and its first slot stays
        // hidden. The wd row takes them and swaps its button for btnNoWd.
        Go("UIbuttopt").SendMessage("tongh_click");
        Go("UIChuapai").SendMessage("tdbutt_click");
        Assert.Equal(GameString.cnString.PaiUnLuck, Text("UIbuttopt/tishi/Label"));
        Assert.False(Shown("UIChuapai/ChupaiPanel/Chupai/Chupai_0/UI_puke_0"));

        Go("UIChuapai").SendMessage("wdbutt_click");
        Assert.Equal(5, Handspai.Self.Mypai.Count(c => c.PaiCheck == PaiCheckType.WD_check));
        Assert.True(Shown("UIChuapai/ChupaiPanel/btnNoWd"));
        Assert.False(Shown("UIChuapai/ChupaiPanel/btnWd"));

        // The sevens and tens picked by hul_click are then refused for the zd row.
        Go("UIbuttopt").SendMessage("hul_click");
        Go("UIChuapai").SendMessage("zdbutt_click");
        Assert.Equal(0, Handspai.Self.Mypai.Count(c => c.PaiCheck == PaiCheckType.ZD_check));

        // Once the wd row is cleared, the three sevens from sant_click are refused for the zd row
        // until hand cards 11 and 12 make five. With the spades back in wd, the remaining 10♥ 10♦
        // 5♣ fill the td row by themselves.
        Go("UIChuapai").SendMessage("No_wdbutt_click");
        Assert.Equal(0, Handspai.Self.Mypai.Count(c => c.PaiCheck == PaiCheckType.WD_check));
        Go("UIbuttopt").SendMessage("sant_click");
        Go("UIChuapai").SendMessage("zdbutt_click");
        Assert.Equal(0, Handspai.Self.Mypai.Count(c => c.PaiCheck == PaiCheckType.ZD_check));
        foreach (int i in new[] { 11, 12 }) global::Program.Command("click GameRun/seat0/handcard#" + i);
        Go("UIChuapai").SendMessage("zdbutt_click");
        Go("UIbuttopt").SendMessage("tongh_click");
        Go("UIChuapai").SendMessage("wdbutt_click");
        Assert.Equal(new[] { "10♥", "10♦", "5♣" }, Enumerable.Range(0, 3).Select(i => TableScreen.CardName(Get<Pk>("UIChuapai/ChupaiPanel/Chupai/Chupai_0/UI_puke_" + i).RealVal)));
        Assert.Equal(3, Handspai.Self.Mypai.Count(c => c.PaiCheck == PaiCheckType.TD_check));

        // No_losepai unchecks every card and brings back the td button.
        Go("UIChuapai").SendMessage("No_losepai");
        Assert.All(Handspai.Self.Mypai, c => Assert.Equal(PaiCheckType.No_check, c.PaiCheck));
        Assert.True(Shown("UIChuapai/ChupaiPanel/btnTd"));
    }

    [Fact]
    public void ConfirmSendsTheRowsOrShowsNotLegal()
    {
        using var table = new Table();
        table.Deal(MyHand);
        table.Deliver(4, 11, (byte)30);
        // With only the wd row filled, confirming shows UnLagel and sends no 4_21.
        Go("UIbuttopt").SendMessage("tongh_click");
        Go("UIChuapai").SendMessage("wdbutt_click");
        Go("UIChuapai").SendMessage("chupai_click");
        Assert.Equal(GameString.cnString.UnLagel, Text("UIbuttopt/tishi/Label"));
        Assert.DoesNotContain("4_21", table.Sent());

        // With all three rows set, 4_21 carries the types YID, SANT and TONGH. Row 0 is compared
        // in order, row 1 regardless of order.
        Go("UIbuttopt").SendMessage("sant_click");
        foreach (int i in new[] { 11, 12 }) global::Program.Command("click GameRun/seat0/handcard#" + i);
        Go("UIChuapai").SendMessage("zdbutt_click");
        Go("UIChuapai").SendMessage("chupai_click");
        var play = ReadPlay(table.Expect(4, 21));
        Assert.Equal(new[] { PaiType.PAIX_YID, PaiType.PAIX_SANT, PaiType.PAIX_TONGH }, play.types);
        Assert.Equal(Cards("10H 10D 5C"), play.rows[0]);
        Assert.Equal(Cards("7D 7H 7C 4D 3H").OrderBy(c => c), play.rows[1].OrderBy(c => c));
    }

    [Fact]
    public void SpecialHandButtonNamesTheHandAndSendsIt()
    {
        using var table = new Table();
        // With no special hand, btnSpec stays disabled with the NoSpecPai text. LIU_DUI_BAN
        // enables it with its name, and the click sends that type with all thirteen cards spread
        // over the rows.
        table.Deal("AS AH KS KH QS QH JS JH 9S 9H 5S 5H 3C");
        table.Deliver(4, 20, 0L);
        Assert.False(Get<Collider>("UIChuapai/ChupaiPanel/btnSpec").enabled);
        Assert.Equal("无特殊牌型", Text("UIChuapai/ChupaiPanel/btnSpec/Label"));

        table.Deliver(4, 20, SpeciaPaitype.LIU_DUI_BAN);
        Assert.True(Get<Collider>("UIChuapai/ChupaiPanel/btnSpec").enabled);
        Assert.Equal("六对半", Text("UIChuapai/ChupaiPanel/btnSpec/Label"));
        Go("UIChuapai").SendMessage("SpecButtClick");
        var play = ReadPlay(table.Expect(4, 21));
        Assert.Equal(SpeciaPaitype.LIU_DUI_BAN, play.spec);
        Assert.Equal(Cards("AS AH KS KH QS QH JS JH 9S 9H 5S 5H 3C").OrderBy(c => c), play.rows.SelectMany(r => r).OrderBy(c => c));
    }

    [Fact]
    public void SeatsPlayingShowTheirMarkAndGatherTheirCards()
    {
        using var table = new Table();
        table.Deal(MyHand);
        table.Deliver(4, 20, 0L);
        table.Deliver(4, 11, (byte)30);
        // 4_21 for seat 3 shows ok1 and, a second later, gathers seat 1's desk cards to z 0. The
        // same message for the own seat 2 closes the row panel, the buttons and the countdown, and
        // track4 plays fapai.
        table.Deliver(4, 21, (byte)3, (byte)1);
        Assert.True(Shown("UIchupOk/ok1"));
        Assert.False(Shown("UIchupOk/ok0"));
        table.Run(1);
        Assert.All(Enumerable.Range(0, 13), i => Assert.Equal(0, Go("GameRun/seat1/deskcard#" + i).transform.localPosition.z));
        Assert.True(Shown("UIChuapai/ChupaiPanel"));
        table.Deliver(4, 21, (byte)2, (byte)1);
        Assert.False(Shown("UIChuapai/ChupaiPanel"));
        Assert.False(Shown("UIbuttopt/yid"));
        Assert.False(Shown("UIDaoJiShi"));
        Assert.Equal("fapai", Get<AudioSource>("Sound/track4").clip.name);
    }

    /// <summary>
    /// The comparison messages of a round in which server seat 3 (local 1) shoots seat 1 (local 3).
    /// </summary>
    internal static void Compare(Table table, long special = 0)
    {
        // 4_49 gives, for four seats, the seat, its special type and three rows, each as a type
        // byte and cards; the special argument goes to seat 3. Type bytes show as sprites: 2 as
        // P_YiD, 1 as P_SanP, 6 as P_TongH and 7 as P_HuL, as
        // ComparisonRevealsRowsWithWinnersScoresAndShooting reads them.
        table.Deliver(4, 49, (byte)4,
            (byte)2, 0L, (byte)2, Cards("10H 10D 5C"), (byte)4, Cards("7C 7H 7D 4D 3H"), (byte)6, Cards("AS KS QS JS 9S"),
            (byte)3, special, (byte)2, Cards("QH QD 4H"), (byte)3, Cards("9C 9D JH JD 2S"), (byte)7, Cards("KC KH KD 6C 6D"),
            (byte)0, 0L, (byte)2, Cards("2C 2D 9H"), (byte)3, Cards("8S 8H 6S 6H KD"), (byte)7, Cards("5S 5H 5D 3S 3D"),
            (byte)1, 0L, (byte)1, Cards("AD KH 8D"), (byte)5, Cards("2H 3C 4C 5D 6H"), (byte)1, Cards("JC 10C 8C 4S 2D"));
        // 4_50 lists three rows, each with its number, a count of 3 and, for seats 3, 0 and 1, a
        // byte and the int 1. Row 1, for example, gives seat 3 the byte 1 and seat 0 the byte 0,
        // which show as +1 on local seat 1 and -1 on local seat 2.
        object[] rows = { (byte)3 };
        for (byte row = 1; row <= 3; row++)
        {
            rows = rows.Concat(new object[] { row, (byte)3, (byte)3, (byte)(row == 2 ? 0 : 1), 1, (byte)0, (byte)(row == 1 ? 0 : 1), 1, (byte)1, (byte)(row == 2 ? 1 : 0), 1 }).ToArray();
        }
        table.Deliver(4, 50, rows);
        // 4_52 gives per seat a sign byte, a number and the coins, where 3 shows plus and 2 minus.
        // Seat 2 reads +2 and +200, and seat 1 reads -300.
        table.Deliver(4, 52, (byte)4, (byte)2, (byte)3, 2, 200L, (byte)3, (byte)3, 3, 300L, (byte)0, (byte)2, 2, 200L, (byte)1, (byte)2, 3, 300L);
        // Without a special hand, 4_51 shows as +2 on local seat 1 and -2 on local seat 3. With
        // one, the other 4_51 shows +6 on local seat 1 and -3 on local seat 0.
        if (special == 0)
        {
            table.Deliver(4, 51, (byte)1, (byte)3, (byte)1, (byte)1, 2, (byte)0);
        }
        else
        {
            table.Deliver(4, 51, (byte)0, (byte)1, (byte)3, (byte)2, (byte)2, 3, (byte)0, 3, 6);
        }
    }

    [Fact]
    public void ComparisonRevealsRowsWithWinnersScoresAndShooting()
    {
        using var table = new Table();
        table.Deal(MyHand);
        Compare(table);
        // The times add up: first-row types at 4.5 seconds, row-one results at 6, last-row types
        // at 17, the last record at 19, the shot at 20.7 and its scores at 22.2.
        table.Run(4.5f);
        Assert.Equal(new[] { "P_YiD", "P_YiD", "P_YiD", "P_SanP" }, Enumerable.Range(0, 4).Select(i => Get<UISprite>("UIbipai/type" + i + "/paitype").spriteName));
        Assert.True(Shown("Bipai/play1/tdpai/desk_0"));
        Assert.False(Shown("Bipai/play1/zdpai/desk_0"));
        table.Run(1.5f);
        // tmp_col is on for local seat 0's first row and off for local seat 1's.
        Assert.True(Get<Pk>("Bipai/play0/tdpai/desk_0").tmp_col.enabled);
        Assert.False(Get<Pk>("Bipai/play1/tdpai/desk_0").tmp_col.enabled);
        Assert.Equal("+1", Text("UIbipai/win1/win"));
        Assert.Equal("win_button", Get<UISprite>("UIbipai/win1/back").spriteName);
        Assert.Equal("-1", Text("UIbipai/Jiludefen/play_2/pai_0/win"));
        table.Run(11);
        Assert.Equal(new[] { "P_TongH", "P_HuL", "P_HuL", "P_SanP" }, Enumerable.Range(0, 4).Select(i => Get<UISprite>("UIbipai/type" + i + "/paitype").spriteName));
        Assert.False(Get<Pk>("Bipai/play1/wdpai/desk_0").tmp_col.enabled);
        Assert.True(Get<Pk>("Bipai/play2/wdpai/desk_0").tmp_col.enabled);
        table.Run(2);
        Assert.True(Shown("UIbipai/Jiludefen/play_3/pai_2"));
        table.Run(1.7f);
        Assert.True(Shown("UIdaQiang/fanpao1"));
        Assert.Contains("fanpao1: animation daqiang", EngineHost.Plays);
        table.Run(1.5f);
        Assert.Equal("+2", Text("UIdaQiang/defen1/Label"));
        Assert.Equal("-2", Text("UIdaQiang/defen3/Label"));
    }

    [Fact]
    public void ScoreBoardCountsCoinsKeepsTotalsAndGoesOn()
    {
        using var table = new Table();
        // Server seat 1 shows on local seat 3, the board's play_3.
        table.Player(1, 1, 1004, "老王", 1, 3000, 0);
        table.Deal(MyHand);
        Compare(table);
        // 4_100 with 1 before the round makes the table send 4_100 with 1 and leave the game once
        // the board closes, 34 seconds in.
        table.Deliver(4, 100, (byte)1);
        table.Run(29);
        Assert.Equal("+2", Text("IPSuanfen/play_0/mianban/shui"));
        Assert.Equal("+200", Text("IPSuanfen/play_0/mianban/coin"));
        Assert.Equal("-300", Text("IPSuanfen/play_3/mianban/coin"));
        Assert.Equal("+300", Text("IPSuanfen/play_1/mianban/heji/heji"));
        Assert.Equal("老王", Text("IPSuanfen/play_3/mianban/name"));
        table.Run(5);
        Assert.False(Shown("IPSuanfen/play_0"));
        Assert.Equal(1, table.Expect(4, 100).ReadByte());
        Assert.False(MessageLogic.IsInGameing);

        // The second round, with no 4_100 delivered, adds to the totals: +600 for local seat 1,
        // and -400 for local seat 2 from -200 a round. It sends no 4_100 and brings back begin.
        table.Deal(MyHand);
        table.Player(21, 2, 1001, "小明", 0, 52000, 12000);
        Compare(table);
        table.Run(29);
        Assert.Equal("+600", Text("IPSuanfen/play_1/mianban/heji/heji"));
        Assert.Equal("-400", Text("IPSuanfen/play_2/mianban/heji/heji"));
        table.Run(5);
        Assert.DoesNotContain("4_100", table.Sent());
        Assert.True(Shown("UIMainOper/btnBegin"));
    }

    [Fact]
    public void ReconnectRestoresTheHandAndPlayedSeats()
    {
        using var table = new Table();
        // 4_60 rebuilds the round from one message. After a second the own hand is sorted and
        // live, seat 3 (local 1) shows as played with face-down cards, and the buttons and a
        // countdown of 20 are back.
        table.Deliver(4, 60, (byte)2, (byte)2, (byte)35, (byte)3, (byte)39, Cards("3H 10D AS 7C 5C KS 7H 4D QS 10H JS 7D 9S"));
        table.Run(1);
        Assert.Equal("A♠ K♠ Q♠ J♠", Hand(Handspai.Self.Mypai.Take(4)));
        Assert.All(Handspai.Self.Mypai, c => Assert.True(c.Visible && c.eventsate));
        Assert.True(Shown("UIchupOk/ok1"));
        Assert.Equal("(back)", TableScreen.Card(Get<Pk>("GameRun/seat1/deskcard#0")));
        Assert.True(Shown("UIbuttopt/yid"));
        Assert.Equal("20", Text("UIDaoJiShi/zi"));
        Assert.True(Get<Collider>("UIbuttopt/tongh").enabled);
    }

    [Fact]
    public void SpecialHandShownApartThenNextRoundClearsTheTable()
    {
        using var table = new Table();
        table.Deal(MyHand);
        table.Deliver(4, 100, (byte)1);
        // Delivering 4_100 with 1 sets needSend4_100.
        Assert.True(IPSuanfen.Self.needSend4_100);
        // Seat 3's special hand is shown first under a generic label, then by name after 23.2
        // seconds in all, with its cards on spe1 and scores of +6 and -3. 4_100 with 2 then clears
        // the round's displays and shows ready, leave and the countdown.
        Compare(table, SpeciaPaitype.SAN_SHUN_ZI);
        table.Run(3);
        Assert.Equal("特殊牌型", Text("uitypetishi/play1/form/play2/paitype"));
        Assert.Contains("play1: animation bipaianim", EngineHost.Plays);
        table.Run(20.2f);
        Assert.Equal("三顺子", Text("uitypetishi/play1/form/play2/paitype"));
        Assert.True(Shown("UiShowSpe/spe1/deskcard#12"));
        Assert.Equal("+6", Text("UIdaQiang/defen1/Label"));
        Assert.Equal("-3", Text("UIdaQiang/defen0/Label"));
        table.Deliver(4, 100, (byte)2);
        Assert.False(Shown("UiShowSpe/spe1"));
        Assert.False(Shown("uitypetishi/play1/form/play2"));
        Assert.False(Shown("Bipai/play2/tdpai/desk_0"));
        Assert.False(Shown("UIchupOk/ok0"));
        Assert.True(Shown("UIMainOper/btnReady"));
        Assert.True(Shown("UIMainOper/btnLeave"));
        Assert.True(Shown("UIDaoJiShi"));
    }

    [Fact]
    public void AutoPlaySwitchFollowsRepliesAndSendsChanges()
    {
        using var table = new Table();
        // Before any 4_40 with 1, a ticked box sends nothing, and 4_40 with 0 keeps btnZn hidden.
        Assert.False(Shown("ZNkaig/btnZn"));
        Go("ZNkaig").SendMessage("Show");
        global::Program.Command("click ZNkaig/chec");
        Go("ZNkaig").SendMessage("ChecSend4_41");
        Assert.DoesNotContain("4_41", table.Sent());
        table.Deliver(4, 40, (byte)0);
        Assert.False(Shown("ZNkaig/btnZn"));

        // Once switching is allowed, 1 asks to switch on and 2 to switch off. Znkaig follows only
        // the 4_41 reply, and an unchanged box sends nothing.
        table.Deliver(4, 40, (byte)1);
        Assert.True(Shown("ZNkaig/btnZn"));
        Assert.False(Shown("ZNkaig/chec"));
        Go("ZNkaig").SendMessage("ChecSend4_41");
        Assert.Equal(1, table.Expect(4, 41).ReadByte());
        table.Deliver(4, 41, (byte)1);
        Assert.True(ZNkaig.Self.Znkaig);
        Go("ZNkaig").SendMessage("ChecSend4_41");
        Assert.DoesNotContain("4_41", table.Sent());
        Go("ZNkaig").SendMessage("Show");
        global::Program.Command("click ZNkaig/chec");
        Go("ZNkaig").SendMessage("ChecSend4_41");
        Assert.Equal(2, table.Expect(4, 41).ReadByte());
        table.Deliver(4, 41, (byte)2);
        Assert.False(ZNkaig.Self.Znkaig);
    }

    [Fact]
    public void SoundSettingsSwitchTracksAndVolumes()
    {
        using var table = new Table();
        // Type 2 is the music on track0. Type 1 sets track3's volume and silences the ui sounds on
        // track1 while it is off.
        MessageLogic.SetSound(2, false, 0.3f);
        Assert.False(Get<AudioSource>("Sound/track0").isPlaying);
        Assert.Equal(0.3f, Get<AudioSource>("Sound/track0").volume);
        MessageLogic.SetSound(1, false, 0.6f);
        Assert.Equal(0.6f, Get<AudioSource>("Sound/track3").volume);
        SoundHelper.Self.PlaySound("win", SoundType.uiSound);
        Assert.False(Get<AudioSource>("Sound/track1").isPlaying);
        MessageLogic.SetSound(1, true, 0.6f);
        MessageLogic.SetSound(2, true, 0.3f);
        Assert.True(Get<AudioSource>("Sound/track0").isPlaying);
        SoundHelper.Self.PlaySound("win", SoundType.uiSound);
        Assert.Equal("win", Get<AudioSource>("Sound/track1").clip.name);

        // Track2's volume is 0 a tenth of a second after asking for 0, and 0.3 a tenth of a second
        // after asking for 1.
        SoundHelper.Self.SetSmoothSound(SoundType.deskSound, 0f, 4);
        table.Run(0.1f);
        Assert.Equal(0, Get<AudioSource>("Sound/track2").volume, 3);
        SoundHelper.Self.SetSmoothSound(SoundType.deskSound, 1f, 4);
        table.Run(0.1f);
        Assert.Equal(0.3f, Get<AudioSource>("Sound/track2").volume, 3);
    }

    [Fact]
    public void TutorialShowsForANewPlayerSlidesAndCloses()
    {
        // Without the default login, Login(0, 0) opens the teaching panel and disables the hall
        // camera and its UIHall until GameLongin_click closes the panel.
        using var table = new Table(login: false);
        table.Login(0, 0);
        Assert.True(Shown("Now_Teach/TeachPanel"));
        Camera hall = Get<Camera>("HallCamera");
        Assert.False(hall.enabled);
        Assert.False(hall.GetComponent<UIHall>().enabled);
        // Each page turn slides the pages 550 to the left, or back, within 0.4 seconds.
        Go("Now_Teach").SendMessage("nextpage_click");
        table.Run(0.4f);
        Assert.Equal(-550, Go("Now_Teach/TeachPanel/pages").transform.localPosition.x);
        Assert.Equal(17, Go("Now_Teach/TeachPanel/pages/page1").transform.localScale.x, 3);
        Go("Now_Teach").SendMessage("lastpage_click");
        table.Run(0.4f);
        Assert.Equal(0, Go("Now_Teach/TeachPanel/pages").transform.localPosition.x);
        Go("Now_Teach").SendMessage("GameLongin_click");
        Assert.False(Shown("Now_Teach/TeachPanel"));
        Assert.True(hall.enabled);
    }

    [Fact]
    public void ChatBubbleShowsTheTextForTenSeconds()
    {
        using var table = new Table();
        Assert.False(Shown("ChatBoxex/chat2"));
        // The bubble stays for ten seconds: it is shown at 9.9 and gone by 10.1.
        ChatBoxex.ShowChatBox(2, "快点出牌");
        Assert.Equal("快点出牌", Text("ChatBoxex/chat2/lbTip"));
        table.Run(9.9f);
        Assert.True(Shown("ChatBoxex/chat2"));
        table.Run(0.2f);
        Assert.False(Shown("ChatBoxex/chat2"));
    }

    [Fact]
    public void DeskColourSettingColoursTheTable()
    {
        using var table = new Table();
        MessageLogic.ChangeDeskColor(1, 2);
        // The float colour is converted to Color32 bytes, each the 0 to 1 value times 255 rounded,
        // before the comparison.
        Color32 colour = Get<Renderer>("GameRun/table").material.color;
        Assert.Equal((14, 54, 84), (colour.r, colour.g, colour.b));
    }

    [Fact]
    public void HintButtonsStartHiddenAndShowtishiShowsThem()
    {
        using var table = new Table();
        // Every hint but tishi1 shows.
        GameState.Self.Showtishi();
        Assert.Equal(new[] { true, false, true, true, true }, Enumerable.Range(0, 5).Select(i => Shown("GameState/tishi" + i)));
    }

    [Fact]
    public void CardTexturesAndTextLoadFromResources()
    {
        using var table = new Table();
        // Card textures are found by number; 57 has no file, so the lookup gives null. The text is
        // trimmed so that whitespace around it in the file does not matter.
        Assert.Equal("56", ResHelper.GetPukeRes(56).name);
        Assert.Null(ResHelper.GetPukeRes(57));
        Assert.Equal("十三张", ResHelper.ChineseString().text.Trim());
    }

    [Fact]
    public void ShadowCameraSetsClearFlagsAndShaderBeforeRenderAndClearsAfter()
    {
        using var table = new Table();
        // The probe records the clear flags at OnPreRender: SolidColor while rendering, with the
        // yingzi replacement shader set, and Nothing after the frame.
        Probe probe = Go("ShadowCamera").AddComponent<Probe>();
        Go("ShadowCamera").GetComponent<Camera>().clearFlags = CameraClearFlags.Skybox;
        EngineHost.Frame();
        Assert.Equal(CameraClearFlags.SolidColor, probe.during);
        Assert.Equal("yingzi", Get<Camera>("ShadowCamera").replacementShader.name);
        Assert.Equal(CameraClearFlags.Nothing, Get<Camera>("ShadowCamera").clearFlags);
    }

    /// <summary>
    /// Records the camera's clear flags at OnPreRender for the assertions after the frame.
    /// </summary>
    class Probe : MonoBehaviour
    {
        public CameraClearFlags during;

        void OnPreRender()
        {
            during = GetComponent<Camera>().clearFlags;
        }
    }

    [Fact]
    public void SafeboxOptionHoldsWhileAGameIsOn()
    {
        using var table = new Table();
        // The option holds from the deal until 4_100 with 2 ends the game.
        Assert.False(HallConfig.OptSafebox());
        table.Deal(MyHand);
        Assert.True(HallConfig.OptSafebox());
        table.Deliver(4, 100, (byte)2);
        Assert.False(HallConfig.OptSafebox());
    }

    [Fact]
    public void InventoryEquipsListedAndRandomItemsAndSlotsSwap()
    {
        using var table = new Table();
        // The Character starts with a Sword at level 1 to 5 and quality 0 to 11, with a model
        // named sword under WeaponPoint and no EquipItems on the object.
        InvEquipment equipment = Get<InvEquipment>("Character");
        InvGameItem sword = equipment.GetItem(InvBaseItem.Slot.Weapon);
        Assert.Equal("Sword", sword.baseItem.name);
        Assert.InRange(sword.itemLevel, 1, 5);
        Assert.InRange((int)sword.quality, 0, 11);
        Assert.Equal("sword", Go("Character/WeaponPoint").transform.GetChild(0).name);
        Assert.Null(Go("Character").GetComponent<EquipItems>());

        // Clicking the weapon slot lifts the sword into the hand and removes its model. Clicking
        // storage slot 2 drops it there.
        global::Program.Command("click EquipmentSlots/Weapon");
        Assert.Same(sword, UIItemSlot.itemInHand);
        Assert.Null(equipment.GetItem(InvBaseItem.Slot.Weapon));
        Assert.Equal(0, Go("Character/WeaponPoint").transform.childCount);
        global::Program.Command("click Storage/slot2");
        Assert.Null(UIItemSlot.itemInHand);
        Assert.Same(sword, Get<UIItemStorage>("Storage").GetItem(2));

        InvGameItem shield = equipment.GetItem(InvBaseItem.Slot.Shield);
        global::Program.Command("click RandomItem");
        // Single throws unless exactly one equipped item other than the shield exists, so the
        // random item must equip exactly one new item.
        InvGameItem item = System.Enum.GetValues<InvBaseItem.Slot>().Select(equipment.GetItem).Single(k => k != null && k != shield);
        Assert.InRange(item.itemLevel, item.baseItem.minItemLevel, item.baseItem.maxItemLevel);
        Assert.InRange((int)item.quality, 0, 11);
    }
}
