using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Xunit;

// The server stand-in in-process, on the client's fixed port at a free loopback address that the
// GAME_SERVER setting points UnitySocket at; and the wait for replies that Messager.Update pulls.
public static class Net
{
    // A fresh run's client: no connection and no request waiting.
    public static GameServer StartServer()
    {
        CloseClient();
        foreach (string pool in new[] { "ListPool", "ReadyPool" })
            ((List<NetRequest>)typeof(Pool).GetField(pool, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
        for (int host = 2; host < 255; host++)
        {
            GameServer server = new GameServer(IPAddress.Parse("127.0.0." + host), GameServer.Port);
            try
            {
                server.Start();
            }
            catch (SocketException)
            {
                continue;
            }
            Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0." + host);
            return server;
        }
        throw new Exception("no free loopback address for the server stand-in");
    }

    // Closes the client's connection, if it has one, as UnitySocket.Closed does but without
    // aborting the receiving thread: Mono can crash aborting a thread that is starting or ending.
    // The closed socket ends that thread by itself.
    public static void CloseClient()
    {
        const BindingFlags any = BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic;
        object client = typeof(UnitySocket).GetField("_instance", any).GetValue(null);
        if (client == null) return;
        ((TcpClient)typeof(UnitySocket).GetField("clientSocket", any).GetValue(client)).Close();
        ((Thread)typeof(UnitySocket).GetField("receiveThread", any).GetValue(client)).Join(5000);
        typeof(UnitySocket).GetField("_instance", any).SetValue(null, null);
        typeof(UnitySocket).GetField("SocketException", any).SetValue(null, null);
    }

    // Runs the test with the server stand-in, and closes both after.
    public static void Served(Action test)
    {
        GameServer server = StartServer();
        try
        {
            test();
        }
        finally
        {
            CloseClient();
            server.Stop();
        }
    }

    // A request as Messager.SendRequest makes it, sent through UnitySocket.
    public static NetRequest Send(int cmd, Req body)
    {
        NetRequest req = new NetRequest();
        req.msg = new RequestMsg(cmd, body);
        req.onCompleteDelegate = (header, s) => { };
        UnitySocket.Instance.Send(req);
        return req;
    }

    public static NetRequest Next()
    {
        for (int i = 0; i < 500; i++)
        {
            NetRequest reply = Pool.PullOut();
            if (reply != null) return reply;
            Thread.Sleep(10);
        }
        throw new Exception("no reply within 5 s");
    }
}
