/*
 * Frames messages over one TCP connection. Connect opens it and starts a background thread that
 * reads frames until the stream ends or fails, passing each message to the callback given at
 * construction. Send may be called from any thread, and its lock keeps two frames from
 * interleaving. Connect must run before Send, since it sets the stream.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace ClientSocket
{
    /// <summary>
    /// The TCP client of the game server. Each frame on the wire is the message's length as a little-endian
    /// Int32, then the message (command, subcommand, body). Received messages are handed on from the receive
    /// thread.
    /// </summary>
    public class SocketClient
    {
        private TcpClient client;
        private NetworkStream stream;
        private readonly object sendLock = new object();
        /// <summary>
        /// Called on the receive thread, not the caller's, once per whole message.
        /// </summary>
        private readonly Action<byte[]> onReceive;

        public SocketClient(Action<byte[]> onReceive)
        {
            this.onReceive = onReceive;
        }

        public bool Connected
        {
            get { return client != null && client.Connected; }
        }

        public void Connect(string host, int port)
        {
            client = new TcpClient();
            // NoDelay sends small frames at once instead of holding them back for coalescing.
            client.NoDelay = true;
            client.Connect(host, port);
            stream = client.GetStream();
            Thread receiver = new Thread(ReceiveLoop);
            receiver.IsBackground = true;
            receiver.Start();
        }

        public void Send(byte[] message)
        {
            lock (sendLock)
            {
                WriteFrame(stream, message);
            }
        }

        private void ReceiveLoop()
        {
            try
            {
                byte[] message;
                // A clean end of stream and a message cut short both give null and end the loop.
                // The two exceptions below end it quietly too, so a closed connection simply stops
                // the calls to onReceive.
                while ((message = ReadFrame(stream)) != null)
                {
                    onReceive(message);
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public static void WriteFrame(Stream output, byte[] message)
        {
            // Header and body go out in one buffer and one Write. E.g. a 6-byte message becomes 10
            // bytes: the length 6 from BitConverter, then the message.
            byte[] frame = new byte[4 + message.Length];
            BitConverter.GetBytes(message.Length).CopyTo(frame, 0);
            message.CopyTo(frame, 4);
            output.Write(frame, 0, frame.Length);
            output.Flush();
        }

        /// <summary>
        /// The next whole message, or null when the stream has ended.
        /// </summary>
        public static byte[] ReadFrame(Stream input)
        {
            byte[] head = ReadExactly(input, 4);
            if (head == null)
            {
                return null;
            }
            // A length of 0 yields an empty array rather than null, so an empty message is still
            // delivered.
            return ReadExactly(input, BitConverter.ToInt32(head, 0));
        }

        private static byte[] ReadExactly(Stream input, int count)
        {
            byte[] data = new byte[count];
            int read = 0;
            while (read < count)
            {
                // Read may return fewer bytes than asked, so it loops until count bytes have
                // arrived; a return of 0 means the stream has ended.
                int n = input.Read(data, read, count - read);
                if (n == 0)
                {
                    return null;
                }
                read += n;
            }
            return data;
        }
    }
}
