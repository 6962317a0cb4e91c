/*
 * Runs the socket client against a loopback listener and checks that bytes arriving in uneven
 * chunks are cut back into whole frames and decoded. Frame builds a server frame from a command
 * number and an optional protobuf body. The test sends two frames over two writes and expects two
 * decoded commands, in order, in the client's queue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Sellelio.Unity.Net.Client;
using Xunit;

public class NetworkLinkTests
{
    // A server frame: HEAD, LEN, command, pid, 16 check bytes, protobuf body, END (all big-endian).
    static byte[] Frame(int cmd, object body)
    {
        var ms = new MemoryStream();
        if (body != null) ProtoBuf.Serializer.NonGeneric.Serialize(ms, body);
        byte[] b = ms.ToArray();
        var f = new List<byte>();
        // LEN counts the whole frame: four 4-byte words, 16 check bytes and the 4-byte END make
        // 36, so an empty body gives a 36-byte frame.
        foreach (int v in new[] { 0x71AB78DC, b.Length + 36, cmd, 1000 })
        {
            f.AddRange(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
        }
        f.AddRange(new byte[16]);
        f.AddRange(b);
        f.AddRange(new byte[] { 0x1D, 0x87, 0xBA, 0x17 });
        return f.ToArray();
    }

    [Fact]
    public void ClientHandsEachReceivedFrameToTheDecoder()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        GoogleProtobufNetPackageHandler.GetInstance().SetProtoBufDecodeObj(new CProtoBufferDecode());
        var client = new AsyncUnitySocketClient();
        client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
        using (TcpClient peer = listener.AcceptTcpClient())
        {
            byte[] a = Frame(10, new pb_message.ErrorMsg { code = 806, msg = "kicked" });
            byte[] c = Frame(109, null);
            var both = new byte[a.Length + c.Length];
            a.CopyTo(both, 0);
            c.CopyTo(both, a.Length);
            // The first 30 bytes end inside the first frame's header, so the client must hold a
            // partial frame; the second write carries the rest of it plus the whole second frame,
            // which must be split apart.
            peer.GetStream().Write(both, 0, 30);
            Thread.Sleep(50);
            peer.GetStream().Write(both, 30, both.Length - 30);
            // Polls for up to about 2 s because the client receives on its own schedule.
            for (int i = 0; i < 200 && client.Message.Count < 2; i++) Thread.Sleep(10);

            Assert.True(client.isConnected);
            Assert.Equal(2, client.Message.Count);
            var first = (ProtobufCommand)client.Message.Dequeue();
            Assert.Equal("EN_NW_ERROR", first.GetStringCommand());
            Assert.Equal(806, ((pb_message.ErrorMsg)first.Object).code);
            Assert.Equal("EN_NW_LOG_USER_LOGIN", ((ProtobufCommand)client.Message.Dequeue()).GetStringCommand());
        }
        client.Disconnect();
        client.Dispose();
        listener.Stop();
    }
}
