using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using ClientSocket;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A table as the host builds it, connected to a loopback server socket: static state of the game and
/// NGUI assemblies and the engine are reset first. Server messages go in by the socket's own path
/// (MessageManage.Received); what the client sends is read from the server's end of the socket.
/// </summary>
public sealed class Table : IDisposable
{
    static readonly List<(FieldInfo field, object value)> pristine = Snapshot();
    readonly TcpListener listener;
    readonly TcpClient server;
    readonly NetworkStream stream;

    public Table(int width = 1280, int height = 720, bool login = true)
    {
        foreach ((FieldInfo field, object value) in pristine)
        {
            field.SetValue(null, value is Array a ? a.Clone() : value is ICollection ? Activator.CreateInstance(value.GetType()) : value);
        }
        EngineHost.Reset();
        EngineHost.SetScreen(width, height);
        listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        GameConfig.ServerPort = ((IPEndPoint)listener.LocalEndpoint).Port;
        TableScene.Build();
        TableScene.BuildInventory();
        EngineHost.Frame();
        server = listener.AcceptTcpClient();
        stream = server.GetStream();
        stream.ReadTimeout = 3000;
        if (login)
        {
            Login(12, 8);
            Desk(1, 0, 0);
            Expect(4, 40);
        }
    }

    static List<(FieldInfo, object)> Snapshot()
    {
        return new[] { typeof(GameRun).Assembly, typeof(UILabel).Assembly }.SelectMany(a => a.GetTypes())
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly && !f.FieldType.ContainsGenericParameters && !f.DeclaringType.ContainsGenericParameters)
            .Select(f => (f, f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null))).ToList();
    }

    public void Dispose()
    {
        server.Close();
        listener.Stop();
    }

    /// <summary>
    /// A server message, through the socket's path, then one frame.
    /// </summary>
    public void Deliver(byte cmd, byte scmd, params object[] values)
    {
        MessageManage.Received(Message(cmd, scmd, values).ToArray());
        EngineHost.Frame();
    }

    public static MessageDate Message(byte cmd, byte scmd, params object[] values)
    {
        var msg = new MessageDate();
        MessageManage.InitMessageHead(msg, cmd, scmd);
        foreach (object v in values)
        {
            switch (v)
            {
                case byte b: msg.WriteDate(b); break;
                case int i: msg.WriteDate(i); break;
                case long l: msg.WriteDate(l); break;
                case string s: msg.WriteDate(s); break;
                case int[] cards:
                    msg.WriteDate((byte)cards.Length);
                    foreach (int c in cards) msg.WriteDate(c);
                    break;
                default: throw new ArgumentException("no layout for " + v);
            }
        }
        return msg;
    }

    /// <summary>
    /// The login reply of player 1001 at server seat 2 with these games won and lost.
    /// </summary>
    public void Login(int wins, int losses)
    {
        Deliver(1, 1, (byte)1, 1001, "小明", (byte)1, 52000L, 300L, 12000L, "head3", wins, losses);
    }

    /// <summary>
    /// Desk event 3_2 for a desk whose owner is player 1002; this client sits at server seat 2.
    /// </summary>
    public void Desk(byte type, byte deskType, int password)
    {
        Deliver(3, 2, type, deskType, password, 100L, 1002, (byte)2, "desk");
    }

    public void Player(byte type, byte seat, int uid, string nick, byte state, long coin0, long coin6)
    {
        Deliver(3, 3, type, seat, uid, nick, state, coin0, 5L, coin6, "head" + seat, 3, 4);
    }

    /// <summary>
    /// The next message the client sends of that command, skipping others.
    /// </summary>
    public MessageDate Expect(byte cmd, byte scmd)
    {
        while (true)
        {
            var msg = new MessageDate(SocketClient.ReadFrame(stream));
            if (msg.MessageCmd == cmd && msg.MessageSCmd == scmd) return msg;
        }
    }

    /// <summary>
    /// Everything the client has sent and not been read, as "cmd_scmd".
    /// </summary>
    public List<string> Sent()
    {
        Thread.Sleep(100);
        var names = new List<string>();
        while (stream.DataAvailable)
        {
            var msg = new MessageDate(SocketClient.ReadFrame(stream));
            names.Add(msg.MessageCmd + "_" + msg.MessageSCmd);
        }
        return names;
    }

    public void Run(float seconds)
    {
        EngineHost.Run(seconds);
    }

    public static GameObject Go(string path)
    {
        return TableScreen.Find(path);
    }

    public static T Get<T>(string path) where T : Component
    {
        return TableScreen.Find(path).GetComponent<T>();
    }

    public static string Text(string path)
    {
        return Get<UILabel>(path).text;
    }

    public static bool Shown(string path)
    {
        return Go(path).activeInHierarchy;
    }

    /// <summary>
    /// Card values from names like "AS", "10H", "2D": rank, then suit D, C, H or S.
    /// </summary>
    public static int[] Cards(string names)
    {
        return names.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(n =>
        {
            int rank = "JQKA".IndexOf(n[0]) >= 0 ? 11 + "JQKA".IndexOf(n[0]) : int.Parse(n.Substring(0, n.Length - 1));
            return (1 << "DCHS".IndexOf(n[n.Length - 1])) << 5 | rank;
        }).ToArray();
    }

    /// <summary>
    /// Card objects of the comparison table, given these values.
    /// </summary>
    public static List<Pk> Pks(string names, int from = 0)
    {
        List<Pk> pool = Bipai.Self.Allplaypai.SelectMany(p => p.tdpai.Concat(p.zdpai).Concat(p.wdpai)).ToList();
        return Cards(names).Select((v, i) => { pool[from + i].RealVal = v; return pool[from + i]; }).ToList();
    }

    public static string Hand(IEnumerable<Pk> cards)
    {
        return string.Join(" ", cards.Select(c => TableScreen.CardName(c.RealVal)));
    }

    /// <summary>
    /// Deals the hand (4_10) and runs the deal through; the client's 4_10 is read.
    /// </summary>
    public void Deal(string hand)
    {
        Deliver(4, 10, Cards(hand));
        Run(4);
        Expect(4, 10);
    }

    /// <summary>
    /// The three rows of a 4_21 message: special type, then each row's type and cards.
    /// </summary>
    public static (long spec, PaiType[] types, int[][] rows) ReadPlay(MessageDate msg)
    {
        long spec = msg.ReadInt64();
        var types = new PaiType[3];
        var rows = new int[3][];
        for (int r = 0; r < 3; r++)
        {
            types[r] = (PaiType)msg.ReadByte();
            rows[r] = Enumerable.Range(0, msg.ReadByte()).Select(i => msg.ReadInt32()).ToArray();
        }
        return (spec, types, rows);
    }
}
