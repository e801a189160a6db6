/*
 * Checks the card rules and the client's game flow against a shared Table fixture, whose static
 * helpers come in through using static Table: Pks, Cards, Hand, Go, Text, Shown, Get, Message and
 * ReadPlay. Most tests open a Table in a using declaration, so it is disposed when the test ends,
 * and then drive singletons such as PkHelp.Self, HandpaiFX.Self, Handspai.Self and Bipai.Self.
 * Hand analysis has to run before any Find_ call or special pick, and rows are placed through the
 * UIChuapai button messages. Networking and hall tests deliver server messages through the fixture
 * and read back what the client sent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using ClientSocket;
using UnityEngine;
using Xunit;
using static Table;

/// <summary>
/// The rules the jobs rest on, related cases grouped.
/// </summary>
public class RuleTests
{
    static PaiType Type(string hand)
    {
        List<Pk> cards = Pks(hand);
        // Get_paitype takes the list by ref, so it is given a local built just for this call.
        return PkHelp.Self.Get_paitype(ref cards);
    }

    /// <summary>
    /// As the cases below show, 3 means the first group is stronger, 2 the second, and 1 a tie.
    /// </summary>
    static int Compare(PaiType type, string first, string second)
    {
        return PkHelp.Self.Cont_paizu(type, Pks(first), Pks(second, 20));
    }

    [Fact]
    public void HandTypesAndComparisons()
    {
        using var table = new Table();
        // Ace counts low here, so A-2-3-4-5 of one suit is a straight flush.
        Assert.Equal(PaiType.PAIX_TONGHS, Type("5H 4H 3H 2H AH"));
        Assert.Equal(PaiType.PAIX_SHIT, Type("9S 9H 9D 9C 2S"));
        Assert.Equal(PaiType.PAIX_HUL, Type("2S 2H KD KC KS"));
        Assert.Equal(PaiType.PAIX_TONGH, Type("2S 7S 9S JS KS"));
        Assert.Equal(PaiType.PAIX_SUNZ, Type("AS 2H 3D 4C 5S"));
        Assert.Equal(PaiType.PAIX_SANT, Type("7S 7H 7D"));
        Assert.Equal(PaiType.PAIX_LIANGD, Type("7S 7H 2D 2C KS"));
        Assert.Equal(PaiType.PAIX_YID, Type("QS 3H QD"));
        Assert.Equal(PaiType.PAIX_SANP, Type("QS 3H 9D"));

        Assert.Equal(3, Compare(PaiType.PAIX_SUNZ, "AS KH QD JC 10S", "AS 2H 3D 4C 5S"));
        Assert.Equal(3, Compare(PaiType.PAIX_SUNZ, "AS 2H 3D 4C 5S", "KS QH JD 10C 9S"));
        Assert.Equal(1, Compare(PaiType.PAIX_SUNZ, "9S 8H 7D 6C 5S", "9H 8S 7C 6D 5H"));
        Assert.Equal(2, Compare(PaiType.PAIX_HUL, "2S 2H KD KC KS", "AS AH AD 3C 3S"));
        Assert.Equal(2, Compare(PaiType.PAIX_HUL, "2S 2H KD KC KS", "KH KD KC 3C 3S"));
        Assert.Equal(2, Compare(PaiType.PAIX_SHIT, "9S 9H 9D 9C 2S", "9S 9H 9D 9C 3S"));
        // The second flush holds a pair of twos and still wins against an ace-high flush.
        Assert.Equal(2, Compare(PaiType.PAIX_TONGH, "AS KS 9S 5S 3S", "2H 2H 9H 5H 3H"));
        // Groups of different sizes are compared too: the three-card one pair loses to the same
        // pair with kickers.
        Assert.Equal(2, Compare(PaiType.PAIX_YID, "QS QH 9D", "QD QC 9H 3S 2S"));
        Assert.Equal(3, Compare(PaiType.PAIX_SANP, "AS 3H 2D", "KS QH JD 9C 7S"));
        Assert.Equal(1, Compare(PaiType.PAIX_SANP, "AS 3H 2D", "AD 3S 2C"));
        Assert.Equal(2, Compare(PaiType.PAIX_SANT, "7S 7H 7D", "7C 7H 7D 3S 2S"));
    }

    static void Analyse(string hand)
    {
        // SetMyPaiValue has to come first, because FenX_mypai analyses whatever hand is currently
        // set.
        Handspai.Self.SetMyPaiValue(Cards(hand).ToList());
        HandpaiFX.Self.FenX_mypai();
    }

    [Fact]
    public void HandAnalysisFindsEveryCombination()
    {
        using var table = new Table();
        Analyse("AS 2H 3D 4C 5S 9H 9D 9C KS KH 7S 8S 6S");
        // Successive Find_ calls step through the candidates and wrap around. The pairs come
        // highest first, one per rank, and the nines pair is taken from the three nines.
        Assert.Equal("K♠ K♥", YiDText(HandpaiFX.Self.Find_yid()));
        Assert.Equal("9♥ 9♦", YiDText(HandpaiFX.Self.Find_yid()));
        Assert.Equal("K♠ K♥", YiDText(HandpaiFX.Self.Find_yid()));
        Assert.Equal("9♥ 9♦ 9♣", SanText(HandpaiFX.Self.Find_sant()));
        Assert.Equal("9♥ 9♦ 9♣ K♠ K♥", HulText(HandpaiFX.Self.Find_hul()));
        // Five straights are found, A-5 first, written ace first, then 9-high down to 6-high. The
        // sixth call wraps back to the first.
        Assert.Equal(new[] { "A♠ 5♠ 4♣ 3♦ 2♥", "9♥ 8♠ 7♠ 6♠ 5♠", "8♠ 7♠ 6♠ 5♠ 4♣", "7♠ 6♠ 5♠ 4♣ 3♦", "6♠ 5♠ 4♣ 3♦ 2♥", "A♠ 5♠ 4♣ 3♦ 2♥" },
            Enumerable.Range(0, 6).Select(i => { SunZ z = HandpaiFX.Self.Find_sunz(); return Hand(new[] { z.pai_1, z.pai_2, z.pai_3, z.pai_4, z.pai_5 }); }));
        TongH flush = HandpaiFX.Self.Find_tongh();
        Assert.Equal("A♠ K♠ 8♠ 7♠ 6♠", Hand(new[] { flush.pai_1, flush.pai_2, flush.pai_3, flush.pai_4, flush.pai_5 }));
        flush = HandpaiFX.Self.Find_tongh();
        Assert.Equal("K♠ 8♠ 7♠ 6♠ 5♠", Hand(new[] { flush.pai_1, flush.pai_2, flush.pai_3, flush.pai_4, flush.pai_5 }));
        // No four of a kind and no straight flush in this hand, but at least two pairs.
        Assert.False(HandpaiFX.Self.IskeepSiT());
        Assert.False(HandpaiFX.Self.IskeepTongHS());
        Assert.True(HandpaiFX.Self.IskeepLiangD());

        // Pairs can be made from five ranks (A, K, Q, 2, 9), so C(5,2) = 10 two-pair combinations.
        // Thirty calls are enough to cycle past them all, and the set shows no combination repeats
        // a rank.
        Analyse("AS AH KS KH QS QH 2D 2C 9S 9H 9D 9C 5H");
        var twoPairs = new HashSet<string>();
        for (int i = 0; i < 30; i++)
        {
            LiangD l = HandpaiFX.Self.Find_liangd();
            twoPairs.Add(YiDText(l.yid_1) + " " + YiDText(l.yid_2));
        }
        Assert.Equal(10, twoPairs.Count);
        Assert.True(HandpaiFX.Self.IskeepSiT());
        // With four nines, the trips come from the first three.
        Assert.Equal("9♠ 9♥ 9♦", SanText(HandpaiFX.Self.Find_sant()));

        Analyse("5H 4H 3H 2H AH 9H 8D 7C 6S KS KD 2S 3C");
        TongHS low = HandpaiFX.Self.Find_tonghs();
        Assert.Equal("A♥ 5♥ 4♥ 3♥ 2♥", Hand(new[] { low.pai_1, low.pai_2, low.pai_3, low.pai_4, low.pai_5 }));

        // Marking a card as already placed in the wd row and analysing again takes it out of the
        // search, so the straight flush is no longer kept.
        Handspai.Self.Mypai[0].PaiCheck = PaiCheckType.WD_check;
        HandpaiFX.Self.FenX_mypai();
        Assert.False(HandpaiFX.Self.IskeepTongHS());
    }

    static string YiDText(YiD y)
    {
        return Hand(new[] { y.pai_1, y.pai_2 });
    }

    static string HulText(HuL h)
    {
        return Hand(new[] { h.sant.pai_1, h.sant.pai_2, h.sant.pai_3, h.yid.pai_1, h.yid.pai_2 });
    }

    static string SanText(SanT s)
    {
        return Hand(new[] { s.pai_1, s.pai_2, s.pai_3 });
    }

    [Fact]
    public void SpecialHandPicksSplitTheHandIntoItsRows()
    {
        using var table = new Table();
        Analyse("AS 2H 3D 9C 10S JH QD KC 3S 4H 5D 6C 7S");
        // For three straights, be_spec_pai lists the three-card row first and then the two
        // five-card rows, each ascending. Example: A23, 34567, 9-K.
        HandpaiFX.Self.GetFitPaiValList(SpeciaPaitype.SAN_SHUN_ZI);
        Assert.Equal("A♠ 2♥ 3♦ 3♠ 4♥ 5♦ 6♣ 7♠ 9♣ 10♠ J♥ Q♦ K♣", Hand(HandpaiFX.Self.be_spec_pai));

        Analyse("2S 2H 3S 3H 3D 4S 4H 4D 5S 5H 6C 7C AD");
        HandpaiFX.Self.GetFitPaiValList(SpeciaPaitype.SAN_SHUN_ZI);
        Assert.Equal("2♠ 3♠ 4♠ A♦ 2♥ 3♥ 4♥ 5♠ 3♦ 4♦ 5♥ 6♣ 7♣", Hand(HandpaiFX.Self.be_spec_pai));

        Analyse("2S 3H 4D 5S 6H 10D JS QH KD AS QS KH AD");
        HandpaiFX.Self.GetFitPaiValList(SpeciaPaitype.SAN_SHUN_ZI);
        Assert.Equal("Q♥ K♦ A♠ 2♠ 3♥ 4♦ 5♠ 6♥ 10♦ J♠ Q♠ K♥ A♦", Hand(HandpaiFX.Self.be_spec_pai));

        Analyse("2S 2H 2D 5S 5H 8D 8S 9H JC QD KS KH AS");
        HandpaiFX.Self.GetFitPaiValList(SpeciaPaitype.SAN_SHUN_ZI);
        // This hand cannot be split into three straights, so the pick is left empty.
        Assert.Empty(HandpaiFX.Self.be_spec_pai);

        foreach ((string hand, long type) in new[] { ("AS 9S 3S 2H 4H 6H 8H 10H KD QD 5D 7D 9D", SpeciaPaitype.SAN_TONG_HUA),
            ("9S 9H 9D 9C 5S 5H 5D 5C 2S 2H 2D 2C AS", SpeciaPaitype.SAN_FEN_TIAN_XIA), ("AS AH KS KH QS QH JS JH 9S 9H 5S 5H 3C", SpeciaPaitype.LIU_DUI_BAN) })
        {
            Analyse(hand);
            HandpaiFX.Self.GetFitPaiValList(type);
            // These special types only need to use every card, so the pick is compared with the
            // hand as sorted sets.
            Assert.Equal(Cards(hand).OrderBy(c => c), HandpaiFX.Self.be_spec_pai.Select(c => c.RealVal).OrderBy(c => c));
        }
    }

    /// <summary>
    /// Picks the cards and presses a row button; true when the row took them.
    /// </summary>
    static bool Place(string cards, string row)
    {
        // AddLosetmp_pai puts each named card into the pending selection in Tmp_Pai.
        foreach (Pk pk in Handspai.Self.Mypai.Where(c => Cards(cards).Contains(c.RealVal))) UIbuttopt.Self.AddLosetmp_pai(pk);
        Go("UIChuapai").SendMessage(row + "butt_click");
        // A card still marked TIM_check after the click means the row refused the selection.
        bool placed = Handspai.Self.Mypai.Where(c => Cards(cards).Contains(c.RealVal)).All(c => c.PaiCheck != PaiCheckType.TIM_check);
        // The same call drops every card still selected, so the next Place starts empty. ToList
        // copies first because each call may change Tmp_Pai.
        foreach (Pk pk in UIbuttopt.Self.Tmp_Pai.ToList()) UIbuttopt.Self.AddLosetmp_pai(pk);
        return placed;
    }

    [Fact]
    public void RowRulesHoldInEveryOrderAndTheLastRowFillsItself()
    {
        using var table = new Table();
        table.Deal("AS KS QS JS 9S 10H 10D 7C 7H 7D 5C 4D 3H");
        table.Deliver(4, 20, 0L);
        // Case 1 puts trips in front, so a middle row holding only a pair of tens is refused as
        // weaker. After the back flush, the leftover pair is still too weak for the middle, so it
        // is not filled and the PaiUnLuck tip shows instead.
        Assert.True(Place("7C 7H 7D", "td"));
        Assert.False(Place("10H 10D 5C 4D 3H", "zd"));
        Assert.True(Place("AS KS QS JS 9S", "wd"));
        Assert.Equal(0, Handspai.Self.Mypai.Count(c => c.PaiCheck == PaiCheckType.ZD_check));
        Assert.Equal(GameString.cnString.PaiUnLuck, Text("UIbuttopt/tishi/Label"));
        // No_losepai clears the placed rows before the next case.
        Go("UIChuapai").SendMessage("No_losepai");

        // Case 2: a back row of tens is weaker than middle trips and is refused. Once the front is
        // set, the five cards left (the spade flush) fill the back row by themselves.
        Assert.True(Place("7C 7H 7D 4D 3H", "zd"));
        Assert.False(Place("10H 10D 9S 5C AS", "wd"));
        Assert.True(Place("10H 10D 5C", "td"));
        Assert.Equal(5, Handspai.Self.Mypai.Count(c => c.PaiCheck == PaiCheckType.WD_check));
        // Removing the front row frees its three cards back to No_check.
        Go("UIChuapai").SendMessage("No_tdbutt_click");
        Assert.Equal(3, Handspai.Self.Mypai.Count(c => c.PaiCheck == PaiCheckType.No_check));
        Go("UIChuapai").SendMessage("No_losepai");

        // Case 3: with a pair of tens at the back, neither the flush in the middle nor trips in
        // front is allowed. A high-card front then leaves 7-7 for the middle, which is weaker than
        // the back, so the middle fills itself.
        Assert.True(Place("10H 10D 5C 4D 3H", "wd"));
        Assert.False(Place("AS KS QS JS 9S", "zd"));
        Assert.False(Place("7C 7H 7D", "td"));
        Assert.True(Place("AS KS 7C", "td"));
        Assert.Equal(5, Handspai.Self.Mypai.Count(c => c.PaiCheck == PaiCheckType.ZD_check));
        Go("UIChuapai").SendMessage("No_losepai");

        // Case 4: the leftover 10-10 would beat the back pair of sevens, so the middle is not
        // filled automatically.
        Assert.True(Place("QS JS 9S 7C 7H", "wd"));
        Assert.False(Place("10H 10D 5C 4D 3H", "zd"));
        Assert.True(Place("AS KS 5C", "td"));
        Assert.Equal(0, Handspai.Self.Mypai.Count(c => c.PaiCheck == PaiCheckType.ZD_check));
        Go("UIChuapai").SendMessage("No_losepai");

        Assert.True(Place("7C 7H 7D 4D 3H", "zd"));
        Assert.True(Place("AS KS QS JS 9S", "wd"));
        // Case 5: clearing the back row and the still-empty front row, then placing a front row,
        // refills the back from the flush.
        Go("UIChuapai").SendMessage("No_wdbutt_click");
        Go("UIChuapai").SendMessage("No_tdbutt_click");
        Assert.True(Place("10H 10D 5C", "td"));
        Assert.Equal(5, Handspai.Self.Mypai.Count(c => c.PaiCheck == PaiCheckType.WD_check));
    }

    [Fact]
    public void EachRowsWinnerIsTheStrongestWithTiesToTheEarlierSeat()
    {
        using var table = new Table();
        var hands = new List<Playhandpai>();
        string[][] rows =
        {
            new[] { "QH QD 4H", "9C 9D JH JD 2S", "KC KH KD 6C 6D" },
            new[] { "QS QC 4D", "9H 9S JS JC 2D", "AC AH AD 6H 6S" },
            new[] { "2C 2D 9H", "2H 3C 4C 5D 6H", "5S 5H 5D 3S 3D" },
        };
        // Seats run from 1 to 3. Each row's type is computed from its own cards, as the real play
        // would send it.
        for (byte seat = 1; seat < 4; seat++)
        {
            var h = new Playhandpai { playindex = seat };
            h.tdpai.AddRange(Cards(rows[seat - 1][0]));
            h.zdpai.AddRange(Cards(rows[seat - 1][1]));
            h.wdpai.AddRange(Cards(rows[seat - 1][2]));
            h.tdpaitype = Type(rows[seat - 1][0]);
            h.zdpaitype = Type(rows[seat - 1][1]);
            h.wdpaitype = Type(rows[seat - 1][2]);
            hands.Add(h);
        }
        Bipai.Self.SetPlayhandpai(hands);
        // Front: seats 1 and 2 tie on Q-Q-4 and the earlier seat wins. Middle: the straight of
        // seat 3 beats two pairs. Back: AAA66 beats KKK66 and 55533.
        Assert.Equal((1, 3, 2), (Bipai.Self.whichwin.Returnwinindex(0), Bipai.Self.whichwin.Returnwinindex(1), Bipai.Self.whichwin.Returnwinindex(2)));
    }

    [Fact]
    public void ComparisonRowsAreOrderedBySeatWithTheirResults()
    {
        var row = new PaiDwin();
        foreach ((byte seat, byte win, int points) in new[] { ((byte)1, (byte)1, 3), ((byte)3, (byte)0, 5), ((byte)2, (byte)1, 7) })
        {
            row.playindex.Add(seat);
            row.win.Add(win);
            row.defen.Add(points);
        }
        // Order sorts by seat number, highest first, and win and defen move with their seat.
        row.Order();
        Assert.Equal(new byte[] { 3, 2, 1 }, row.playindex);
        Assert.Equal(new byte[] { 0, 1, 1 }, row.win);
        Assert.Equal(new[] { 5, 7, 3 }, row.defen);
    }

    [Fact]
    public void SpecialHandsAreRevealedFewestLosersFirst()
    {
        using var table = new Table();
        var specials = new List<SpecDefen>();
        // Each entry's winindex is set to its loser count, so the order after sorting can be read
        // back from winindex.
        foreach (int losers in new[] { 3, 1, 2 })
        {
            var s = new SpecDefen { winindex = (byte)losers };
            for (int i = 0; i < losers; i++)
            {
                s.loserindex.Add(0);
                s.losercoin.Add(1);
            }
            specials.Add(s);
        }
        // KeepSpePaiBiPai reorders the list in place, by ascending number of losers.
        Bipai.Self.KeepSpePaiBiPai(specials);
        Assert.Equal(new byte[] { 1, 2, 3 }, specials.Select(s => s.winindex));
    }

    [Fact]
    public void SpecialTypesCodesAndNames()
    {
        using var table = new Table();
        // With two special flags set, QING_LONG decides the type.
        Assert.Equal(PaiType.PAIX_QINGL, SpeciaPaitype.GetSpecPaitype(SpeciaPaitype.QING_LONG | SpeciaPaitype.SAN_TONG_HUA));
        Assert.Equal(PaiType.PAIX_NULL, SpeciaPaitype.GetSpecPaitype(0));
        // Every special type (those from PAIX_QINGL on) round-trips through PostServer and has a
        // display name.
        foreach (PaiType t in System.Enum.GetValues(typeof(PaiType)).Cast<PaiType>().Where(t => t >= PaiType.PAIX_QINGL))
        {
            Assert.Equal(t, SpeciaPaitype.GetSpecPaitype(SpeciaPaitype.PostServer(t)));
            Assert.NotEmpty(SpeciaPaitype.RetSpeText(t));
        }
        Assert.Equal("四套三条", SpeciaPaitype.RetSpeText(SpeciaPaitype.SI_TAO_SANT_TIAO));
        Assert.Equal("五对三条", SpeciaPaitype.RetSpeText(SpeciaPaitype.WU_DUI_SAN_TIAO));
        uitypetishi.Self.ShowSelf(SpeciaPaitype.WU_DUI_SAN_TIAO);
        Assert.Equal("五对三条", Text("uitypetishi/play0/form/paitype"));
        Assert.Equal("五个对子加一个三条", Text("uitypetishi/play0/form/introduce"));
    }

    [Fact]
    public void MessagesRoundTripAndCrossTheSocketWhole()
    {
        MessageDate msg = Message(4, 21, (byte)7, -5, long.MaxValue, "十三张", new[] { 1, 2 });
        // Two command bytes come first. Then each value follows in little-endian order: -5 as FB
        // FF FF FF, and long.MaxValue as seven FF then 7F. The string is a four-byte byte count
        // (9) before its UTF-8 bytes, and the int array is one count byte before its elements.
        byte[] layout = { 4, 21, 7, 0xFB, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x7F, 9, 0, 0, 0, 0xE5, 0x8D, 0x81, 0xE4, 0xB8, 0x89, 0xE5, 0xBC, 0xA0, 2, 1, 0, 0, 0, 2, 0, 0, 0 };
        Assert.Equal(layout, msg.ToArray());
        var back = new MessageDate(msg.ToArray());
        Assert.Equal((4, 21), (back.MessageCmd, back.MessageSCmd));
        Assert.Equal(7, back.ReadByte());
        Assert.Equal(-5, back.ReadInt32());
        Assert.Equal(long.MaxValue, back.ReadInt64());
        Assert.Equal("十三张", back.ReadString());
        // Reading stops after the string, so the next byte read is the array's count, 2.
        Assert.Equal(2, back.ReadByte());

        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // BlockingCollection lets the test wait for the message the client's receive callback
        // hands over.
        var got = new System.Collections.Concurrent.BlockingCollection<byte[]>();
        var client = new SocketClient(got.Add);
        client.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        using TcpClient server = listener.AcceptTcpClient();
        NetworkStream stream = server.GetStream();
        // A frame is a four-byte length before the message body.
        byte[] frame = new byte[4 + msg.ToArray().Length];
        System.BitConverter.GetBytes(msg.ToArray().Length).CopyTo(frame, 0);
        msg.ToArray().CopyTo(frame, 4);
        // The frame is written in two parts, split inside the length header, with a pause in
        // between. The client must therefore join partial reads before it hands over a message.
        stream.Write(frame, 0, 3);
        stream.Flush();
        System.Threading.Thread.Sleep(50);
        stream.Write(frame, 3, frame.Length - 3);
        Assert.True(got.TryTake(out byte[] received, 3000));
        // The callback gets the body without its length prefix.
        Assert.Equal(msg.ToArray(), received);
        client.Send(Message(4, 1, (byte)2).ToArray());
        byte[] sent = new byte[7];
        stream.ReadExactly(sent);
        // Sending adds the same prefix: a 3-byte body goes out as length 3 followed by 4, 1, 2.
        Assert.Equal(new byte[] { 3, 0, 0, 0, 4, 1, 2 }, sent);
        listener.Stop();
    }

    [Fact]
    public void HallRepliesFillTheDeskAndSeatsCountFromTheOwnSeat()
    {
        using var table = new Table(login: false);
        // Without the login reply, m_LoginState does not reach 3 and the begin button stays
        // hidden.
        table.Deliver(1, 1, (byte)0);
        Assert.NotEqual(3, MessageLogic.m_LoginState);
        UIMainOper.Self.ShowGameOper(1);
        Assert.False(Shown("UIMainOper/btnBegin"));
        table.Login(1, 1);
        Assert.Equal(3, MessageLogic.m_LoginState);
        table.Deliver(2, 11, (byte)1, (byte)1, 9, (byte)8, "room");
        Assert.Equal(9, Room.currRoomInfo.roomIndex);
        Assert.Equal(8, MessageLogic.G_SuanFenOverState);
        table.Desk(1, 0, 0);
        Assert.Equal(2, table.Expect(4, 1).ReadByte());
        // Site ids map to player indices counted from the own seat. Site 2 becomes index 0 and the
        // rest follow round the table, wrapping at four: 3→1, 0→2, 1→3.
        Assert.Equal(new byte[] { 2, 3, 0, 1 }, Enumerable.Range(0, 4).Select(s => global::Desk.GetPlayerIndexBySiteId((byte)s)));
        Assert.True(global::Desk.IsInDesk());
        Assert.Equal(1002, global::Desk.Owner);
        table.Player(1, 0, 1003, "阿花", 1, 150000, 0);
        Assert.Equal("阿花", global::Desk.Players[2].Nick);
        // A 21 message for the same player clears that seat's nick, while the own player stays in
        // the desk.
        table.Player(21, 0, 1003, "阿花", 1, 150000, 0);
        Assert.Equal("", global::Desk.Players[2].Nick);
        Assert.True(global::Desk.IsInDesk());
    }

    [Fact]
    public void LeaveCountdownCancelsOrLeavesByDeskTypeAndOwner()
    {
        using var table = new Table();
        table.Deliver(2, 11, (byte)1, (byte)1, 4, (byte)0, "room");
        table.Desk(4, 1, 0);
        UIMainOper.Self.ShowGameOper(2);
        // After 8.1 seconds of the countdown on this desk type, the client sends a 3/1 message and
        // then a 2/11 message.
        table.Run(8.1f);
        Assert.Equal(new List<string> { "3_1", "2_11" }, table.Sent());

        // Once the owner id 1001 is delivered, the countdown panel is not shown.
        Deliver3_2Owner(table, 1001);
        UIMainOper.Self.ShowGameOper(2);
        Assert.False(Shown("UIDaoJiShi"));

        global::Desk.Players[0].State = 0;
        table.Desk(4, 0, 0);
        UIMainOper.Self.ShowGameOper(2);
        table.Run(8.1f);
        // On this desk type, the same wait sends nothing and the begin button remains.
        Assert.Empty(table.Sent());
        Assert.True(Shown("UIMainOper/btnBegin"));
    }

    static void Deliver3_2Owner(Table table, int owner)
    {
        // Delivers a 3/2 desk message with the given owner id among its fields.
        table.Deliver(3, 2, (byte)4, (byte)1, 0, 100L, owner, (byte)2, "desk");
    }

    [Fact]
    public void LayoutFollowsEachAspectRatioBand()
    {
        // Each tuple is a screen size with the hand camera size and countdown x it should produce.
        // Example: 1280×800 (ratio 1.6) gives 1.3 and 365. Only 1024×768 narrows the main camera's
        // field of view to 15.
        foreach ((int w, int h, float size, float x) in new[] { (1280, 800, 1.3f, 365f), (960, 640, 1.4f, 337f), (1024, 768, 1.6f, 282f), (2000, 800, 1.2f, 380f) })
        {
            using var table = new Table(w, h, login: false);
            Assert.Equal(size, Get<Camera>("HandCamera").orthographicSize);
            Assert.Equal(x, UIDaoJiShi.Self.jishipos.x);
            Assert.Equal(w == 1024 ? 15 : 60, Get<Camera>("MainCamera").fieldOfView);
        }
    }

    [Fact]
    public void ForcedPlayIsAlwaysLegal()
    {
        using var table = new Table();
        string[] hands =
        {
            "AS KH 9D 7C 5S 3H 2D QC JS 8H 6D 4C 10S",
            "2S 3H 5D 7C 9S JH KD 4C 6S 8H 10D QC AS",
            "AS AH AD AC KS KH KD KC QS QH QD QC JS",
            "2S 2H 3D 3C 4S 4H 5D 5C 6S 6H 7D 7C 8S",
            "AS KS QS JS 10S 9S 8S 7S 6S 5S 4S 3S 2S",
            "AH 2H 3H 4H 5H 9C 9D 9S KD KC 7S 7C 6D",
        };
        foreach (string hand in hands)
        {
            Handspai.Self.SetMyPaiValue(Cards(hand).ToList());
            // UIdaojishi plays the current hand automatically, and the play arrives as a 4/21
            // message.
            PkHelp.Self.UIdaojishi();
            var play = ReadPlay(table.Expect(4, 21));
            // The play uses all 13 cards, split into rows of 3, 5 and 5.
            Assert.Equal(Cards(hand).OrderBy(c => c), play.rows.SelectMany(r => r).OrderBy(c => c));
            Assert.Equal(new[] { 3, 5, 5 }, play.rows.Select(r => r.Length));
            List<Pk> td = Pks(TableNames(play.rows[0])), zd = Pks(TableNames(play.rows[1]), 13), wd = Pks(TableNames(play.rows[2]), 26);
            Assert.Equal(play.types, new[] { PkHelp.Self.Get_paitype(ref td), PkHelp.Self.Get_paitype(ref zd), PkHelp.Self.Get_paitype(ref wd) });
            // The front row may not beat the middle: either its type is lower, or the middle
            // compares as stronger. The hand is passed as the failure message.
            Assert.True(play.types[0] < play.types[1] || PkHelp.Self.Cont_paizu(play.types[0], td, zd) == 2, hand);
            // Likewise, the middle may not be stronger than the back.
            Assert.True(play.types[1] < play.types[2] || PkHelp.Self.Cont_paizu(play.types[1], zd, wd) != 3, hand);
        }
    }

    static string TableNames(int[] values)
    {
        // Turns card values back into the letter form Pks parses by replacing each suit symbol
        // with S, H, D or C.
        return string.Join(" ", values.Select(v => TableScreen.CardName(v).Replace("♠", "S").Replace("♥", "H").Replace("♦", "D").Replace("♣", "C")));
    }
}
