// Stand-in for the game's server (not the game's server; it holds no game rules). It listens on 127.0.0.1
// at the port of its first argument, takes one client and plays the script file of its second argument,
// line by line:
//   send CMD SCMD VALUE...   send a message; values are typed: b:1 byte, i:5 Int32, l:7 Int64, s:"text" string
//   wait CMD SCMD            wait until the client has sent that message
//   sleep SECONDS            pause
//   # ...                    a comment
// Every message the client sends is printed, decoded to its numbers. It ends at the end of the script.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using ClientSocket;

public static class GameServer
{
    /// <summary>
    /// The layouts of the client's messages: b byte, i Int32, l Int64, n a byte count and that many Int32.
    /// </summary>
    static readonly Dictionary<string, string> ClientLayouts = new Dictionary<string, string>
    {
        { "2_11", "b i i i i i" }, { "3_1", "b i i" }, { "4_1", "b" }, { "4_10", "b" }, { "4_21", "l b n b n b n" },
        { "4_40", "b" }, { "4_41", "b" }, { "4_100", "b" },
    };

    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("server: listening on 127.0.0.1:" + args[0]);
        using TcpClient client = listener.AcceptTcpClient();
        client.NoDelay = true;
        NetworkStream stream = client.GetStream();
        var sent = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            try
            {
                byte[] data;
                while ((data = SocketClient.ReadFrame(stream)) != null)
                {
                    var msg = new MessageDate(data);
                    Console.WriteLine("client " + Decode(msg));
                    sent.Add(msg.MessageCmd + "_" + msg.MessageSCmd);
                }
            }
            catch (IOException) { }
            sent.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();

        foreach (string raw in File.ReadLines(args[1]))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (words[0])
            {
                case "send":
                    var msg = Encode(line);
                    SocketClient.WriteFrame(stream, msg.ToArray());
                    Console.WriteLine("server " + words[1] + "_" + words[2] + ": " + string.Join(" ", words.Skip(3)));
                    break;
                case "wait":
                    string wanted = words[1] + "_" + words[2];
                    Console.WriteLine("server: waiting for " + wanted);
                    while (sent.TryTake(out string got, Timeout.Infinite) && got != wanted) { }
                    if (sent.IsCompleted) return Fail("client left while waiting for " + wanted);
                    break;
                case "sleep":
                    Thread.Sleep((int)(double.Parse(words[1], CultureInfo.InvariantCulture) * 1000));
                    break;
                default:
                    return Fail("unknown script line: " + line);
            }
        }
        Console.WriteLine("server: end of script");
        return 0;
    }

    static int Fail(string why)
    {
        Console.WriteLine("server: " + why);
        return 1;
    }

    static MessageDate Encode(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var msg = new MessageDate();
        MessageManage.InitMessageHead(msg, byte.Parse(words[1]), byte.Parse(words[2]));
        foreach (Match m in Regex.Matches(line, "([bils]):(\"[^\"]*\"|\\S+)"))
        {
            string value = m.Groups[2].Value;
            switch (m.Groups[1].Value)
            {
                case "b": msg.WriteDate(byte.Parse(value)); break;
                case "i": msg.WriteDate(int.Parse(value)); break;
                case "l": msg.WriteDate(long.Parse(value)); break;
                default: msg.WriteDate(value.Trim('"')); break;
            }
        }
        return msg;
    }

    static string Decode(MessageDate msg)
    {
        string name = msg.MessageCmd + "_" + msg.MessageSCmd;
        string layout;
        if (!ClientLayouts.TryGetValue(name, out layout)) return name;
        var parts = new List<string>();
        foreach (string field in layout.Split(' '))
        {
            switch (field)
            {
                case "b": parts.Add(msg.ReadByte().ToString()); break;
                case "i": parts.Add(msg.ReadInt32().ToString()); break;
                case "l": parts.Add(msg.ReadInt64().ToString()); break;
                default:
                    int count = msg.ReadByte();
                    parts.Add("[" + string.Join(" ", Enumerable.Range(0, count).Select(i => msg.ReadInt32())) + "]");
                    break;
            }
        }
        return name + ": " + string.Join(" ", parts);
    }
}
