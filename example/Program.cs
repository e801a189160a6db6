using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// The host: builds the scenes, points MessageManage at the game server (port, and optionally address, from
/// the arguments; this machine by default), runs frames and takes a player's commands from standard input,
/// one a line:
///   run SECONDS            run frames for that much game time
///   click PATH             the mouse events Unity sends to a clicked object (it needs an enabled collider)
///   send PATH METHOD       send a method name to an object, as an NGUI button does
///   call TYPE.METHOD [ARGS] call a public static method (hall panels, chat: callers outside this program)
///   screen                 print the screen
///   screensize W H         set the screen size (before the first frame)
///   quit
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        if (args.Length > 0) GameConfig.ServerPort = int.Parse(args[0]);
        if (args.Length > 1) GameConfig.ServerIp = args[1];
        EngineHost.Reset();
        TableScene.Build();
        TableScene.BuildInventory();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (line == "quit") break;
            try
            {
                Console.Write(Command(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        return 0;
    }

    public static string Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "run":
                Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return "";
            case "click":
                return Click(TableScreen.Find(words[1]));
            case "send":
                return Send(TableScreen.Find(words[1]), words[2]);
            case "call":
                return Call(words[1], words.Skip(2).ToArray());
            case "screen":
                return TableScreen.Print();
            case "screensize":
                EngineHost.SetScreen(int.Parse(words[1]), int.Parse(words[2]));
                return "";
            default:
                return "unknown command: " + words[0] + "\n";
        }
    }

    /// <summary>
    /// Frames at a pace the game server can follow: a frame of game time a millisecond.
    /// </summary>
    static void Run(float seconds)
    {
        float end = UnityEngine.Time.time + seconds - EngineHost.Step / 2;
        while (UnityEngine.Time.time < end)
        {
            EngineHost.Frame();
            Thread.Sleep(1);
        }
    }

    static string Click(GameObject go)
    {
        Collider collider = go.GetComponent<Collider>();
        if (!go.activeInHierarchy || collider == null || !collider.enabled) return "not clickable\n";
        foreach (string message in new[] { "OnMouseEnter", "OnMouseDown", "OnMouseUp", "OnClick", "OnMouseExit" })
        {
            go.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
        }
        return "";
    }

    static string Send(GameObject go, string method)
    {
        if (!go.activeInHierarchy) return "inactive\n";
        go.SendMessage(method);
        return "";
    }

    static string Call(string name, string[] args)
    {
        int dot = name.LastIndexOf('.');
        Type type = new[] { typeof(GameRun).Assembly, typeof(UILabel).Assembly }.Select(a => a.GetType(name.Substring(0, dot))).FirstOrDefault(t => t != null);
        if (type == null) return "no type " + name.Substring(0, dot) + "\n";
        MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
            .FirstOrDefault(k => k.Name == name.Substring(dot + 1) && k.GetParameters().Length == args.Length);
        if (m == null) return "no method " + name + " with " + args.Length + " arguments\n";
        object[] values = m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        object result = m.Invoke(null, values);
        return m.ReturnType == typeof(void) ? "" : "= " + TableScreen.Describe(result) + "\n";
    }
}
