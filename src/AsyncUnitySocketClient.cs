/*
 * The TCP link to the game server. Connect starts the connection (given up after 3 s) on a reader
 * thread, which cuts the incoming bytes into frames (big-endian HEAD, then the frame's total length)
 * and hands each whole frame to the protobuf package handler; the decoded commands wait in Message
 * until the main thread takes them.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Sellelio.Unity.Net.Client;

public class AsyncUnitySocketClient : IDisposable
{
    /// <summary>
    /// The reader thread fills this queue and the main thread empties it. The synchronized wrapper
    /// makes each single Enqueue or Dequeue atomic.
    /// </summary>
    public Queue Message = Queue.Synchronized(new Queue());
    /// <summary>
    /// volatile so the main thread sees the writes made by the reader thread.
    /// </summary>
    public volatile bool isConnected;
    private TcpClient tcp;

    public void Connect(IPAddress ip, int port)
    {
        try
        {
            // tcp is replaced on each call. The thread is given its own local client, so it keeps
            // working on the connection it was started for.
            TcpClient client = tcp = new TcpClient();
            Task connecting = client.ConnectAsync(ip, port);
            new Thread(() => Read(client, connecting)) { IsBackground = true }.Start();
            // Connect waits at most 200 ms and may return before the link is up. isConnected turns
            // true only on the reader thread, once connecting finishes within 3 s.
            connecting.Wait(200);
        }
        catch (Exception)
        {
        }
    }

    private static int ReadInt(byte[] data, int index)
    {
        // Big-endian: the bytes 00 00 01 2C read as 300.
        return (data[index] << 24) | (data[index + 1] << 16) | (data[index + 2] << 8) | data[index + 3];
    }

    private void Read(TcpClient client, Task connecting)
    {
        try
        {
            if (!connecting.Wait(3000))
            {
                client.Close();
                return;
            }
            NetworkStream stream = client.GetStream();
            isConnected = true;
            GoogleProtobufNetPackageHandler handler = GoogleProtobufNetPackageHandler.GetInstance();
            byte[] data = new byte[8192];
            int count = 0, n;
            while ((n = stream.Read(data, count, data.Length - count)) > 0)
            {
                count += n;
                int start = 0;
                // A header is 8 bytes: HEAD, then the frame's total length, header included.
                while (count - start >= 8)
                {
                    int length = ReadInt(data, start + 4);
                    if (ReadInt(data, start) != CNetWorkManager.HEAD || length < 8)
                    {
                        // On a wrong HEAD, or a length under 8, the scan moves on 4 bytes and
                        // tries again, skipping bytes until a header matches.
                        start += 4;
                        continue;
                    }
                    // A partial frame stays in the buffer until more bytes arrive.
                    if (count - start < length)
                    {
                        break;
                    }
                    lock (handler)
                    {
                        foreach (ICommand command in handler.Put(data, start, length))
                        {
                            Message.Enqueue(command);
                        }
                    }
                    start += length;
                }
                // The unused tail moves to the front. If the buffer is still full, as when a frame
                // is longer than the buffer, its size doubles, e.g. 8192 to 16384.
                count -= start;
                Buffer.BlockCopy(data, start, data, 0, count);
                if (count == data.Length)
                {
                    Array.Resize(ref data, data.Length * 2);
                }
            }
        }
        catch (Exception)
        {
        }
        // Reached when the stream ends or an exception is thrown; the connect-timeout path returns
        // earlier without reaching it.
        isConnected = false;
    }

    public void SendMessage(byte[] frame)
    {
        try
        {
            tcp.GetStream().Write(frame, 0, frame.Length);
        }
        catch (Exception)
        {
            // A failed write only clears the flag; the socket is left to Disconnect.
            isConnected = false;
        }
    }

    public void Disconnect()
    {
        isConnected = false;
        if (tcp != null)
        {
            tcp.Close();
        }
    }

    public void Dispose()
    {
        Disconnect();
    }
}
