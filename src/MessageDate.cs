using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// One network message: command, subcommand and a body of values written and read in order. Numbers are
/// little-endian; a string is its UTF-8 byte count as an Int32, then the bytes.
/// </summary>
public class MessageDate
{
    private List<byte> body = new List<byte>();
    private int readIndex = 0;

    public byte MessageCmd { get; set; }
    public byte MessageSCmd { get; set; }

    public MessageDate()
    { }

    /// <summary>
    /// A message as it comes off the wire: command, subcommand, body.
    /// </summary>
    public MessageDate(byte[] data)
    {
        MessageCmd = data[0];
        MessageSCmd = data[1];
        body.AddRange(new ArraySegment<byte>(data, 2, data.Length - 2));
    }

    public byte[] ToArray()
    {
        List<byte> data = new List<byte>();
        data.Add(MessageCmd);
        data.Add(MessageSCmd);
        data.AddRange(body);
        return data.ToArray();
    }

    public void WriteDate(byte val)
    {
        body.Add(val);
    }

    public void WriteDate(int val)
    {
        body.AddRange(BitConverter.GetBytes(val));
    }

    public void WriteDate(long val)
    {
        body.AddRange(BitConverter.GetBytes(val));
    }

    public void WriteDate(string val)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(val);
        WriteDate(bytes.Length);
        body.AddRange(bytes);
    }

    public byte ReadByte()
    {
        return body[readIndex++];
    }

    public int ReadInt32()
    {
        return BitConverter.ToInt32(Take(4), 0);
    }

    public long ReadInt64()
    {
        return BitConverter.ToInt64(Take(8), 0);
    }

    public string ReadString()
    {
        int len = ReadInt32();
        return Encoding.UTF8.GetString(Take(len));
    }

    private byte[] Take(int count)
    {
        byte[] bytes = body.GetRange(readIndex, count).ToArray();
        readIndex += count;
        return bytes;
    }
}
