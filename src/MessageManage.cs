using System;
using System.Collections.Concurrent;
using ClientSocket;
using UnityEngine;

/// <summary>
/// Connects to the game server at its start and, frame by frame on the main thread, hands each received
/// message to MessageLogic; sends the messages the scripts build.
/// </summary>
public class MessageManage : MonoBehaviour
{
    private static SocketClient socket = null;
    private static ConcurrentQueue<byte[]> received = new ConcurrentQueue<byte[]>();

    void Start()
    {
        socket = new SocketClient(Received);
        try
        {
            socket.Connect(GameConfig.ServerIp, GameConfig.ServerPort);
        }
        catch (Exception e)
        {
            Debug.LogError("connect " + GameConfig.ServerIp + ":" + GameConfig.ServerPort + " failed: " + e.Message);
        }
    }

    void Update()
    {
        byte[] data;
        while (received.TryDequeue(out data))
        {
            MessageLogic.DealMessage(new MessageDate(data));
        }
    }

    /// <summary>
    /// Where the socket's receive thread puts each message for the next frame.
    /// </summary>
    public static void Received(byte[] data)
    {
        received.Enqueue(data);
    }

    public static void InitMessageHead(MessageDate msg, byte cmd, byte scmd)
    {
        msg.MessageCmd = cmd;
        msg.MessageSCmd = scmd;
    }

    public static void SendMessage(MessageDate msg)
    {
        if (socket == null || !socket.Connected)
        {
            Debug.LogWarning("not connected, message " + msg.MessageCmd + "_" + msg.MessageSCmd + " not sent");
            return;
        }
        try
        {
            socket.Send(msg.ToArray());
        }
        catch (Exception e)
        {
            Debug.LogWarning("message " + msg.MessageCmd + "_" + msg.MessageSCmd + " not sent: " + e.Message);
        }
    }
}
