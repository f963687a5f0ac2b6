using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

// The server stand-in in-process, on the client's fixed port at a free loopback address that the
// GAME_SERVER setting points UnitySocket at; and the wait for replies that Messager.Update pulls.
public static class Net
{
    public static GameServer StartServer()
    {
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
