// Stand-in for the game's own server (not its code): a small TCP server that speaks the client's
// protocol — a 4-byte length (ByteTools) before UTF-8 JSON {"header":{cmd,code,desc},"body":{...}}
// — and answers each command from its state in memory (World.cs) and its data file
// (catalog.json). An unknown command gets a reply with a non-zero code and a desc.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

public class GameServer
{
    public const int Port = 9093;

    readonly TcpListener listener;
    readonly World world;

    public GameServer(IPAddress address, int port)
    {
        world = new World(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalog.json"));
        listener = new TcpListener(address, port);
    }

    public static int Main(string[] args)
    {
        IPAddress address = IPAddress.Parse(args.Length > 0 ? args[0] : "127.0.0.1");
        GameServer server = new GameServer(address, Port);
        server.Start();
        Console.WriteLine("game server stand-in listening on " + address + ":" + Port);
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }

    public void Start()
    {
        listener.Start();
        Thread accept = new Thread(() =>
        {
            try
            {
                while (true) new Session(listener.AcceptTcpClient(), world).Start();
            }
            catch (SocketException)
            {
                // stopped
            }
            catch (ObjectDisposedException)
            {
                // stopped
            }
        });
        accept.IsBackground = true;
        accept.Start();
    }

    public void Stop()
    {
        listener.Stop();
        world.CloseAll();
    }
}

// One client connection: it reads framed requests, answers each, and takes pushes.
public class Session
{
    readonly TcpClient client;
    readonly NetworkStream stream;
    readonly World world;
    public Account account;

    public Session(TcpClient client, World world)
    {
        this.client = client;
        this.world = world;
        stream = client.GetStream();
    }

    public PlayerInfo role { get { return account == null ? null : account.role; } }

    public void Start()
    {
        Thread t = new Thread(Run);
        t.IsBackground = true;
        t.Start();
    }

    void Run()
    {
        world.Join(this);
        try
        {
            while (true)
            {
                byte[] head = ReadExactly(4);
                if (head == null) break;
                byte[] frame = ReadExactly(ByteTools.BytesToInt(head, 0));
                if (frame == null) break;
                JObject request = JObject.Parse(Encoding.UTF8.GetString(frame));
                int cmd = (int)request["header"]["cmd"];
                JToken body = request["body"];
                Reply reply = world.Handle(this, cmd, body == null || body.Type == JTokenType.Null ? "{}" : body.ToString());
                Send(cmd, reply);
                if (reply.pushCmd != 0) Send(reply.pushCmd, Reply.Ok(reply.pushData));
            }
        }
        catch (IOException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
        world.Leave(this);
        client.Close();
    }

    byte[] ReadExactly(int n)
    {
        byte[] buffer = new byte[n];
        for (int read = 0; read < n;)
        {
            int got = stream.Read(buffer, read, n - read);
            if (got <= 0) return null;
            read += got;
        }
        return buffer;
    }

    public void Send(int cmd, Reply reply)
    {
        Dictionary<string, object> body = new Dictionary<string, object>();
        if (reply.data != null) body["data"] = reply.data;
        Header header = new Header();
        header.cmd = cmd;
        header.code = reply.code;
        header.desc = reply.desc ?? "";
        byte[] json = Encoding.UTF8.GetBytes(JsonParser.ToString(new Dictionary<string, object> { { "header", header }, { "body", body } }));
        lock (this)
        {
            // A connection that has gone drops what is sent to it; its own loop ends its session.
            try
            {
                stream.Write(ByteTools.IntToBytes(json.Length), 0, 4);
                stream.Write(json, 0, json.Length);
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }

    public void Close() { client.Close(); }
}

public class Reply
{
    public int code;
    public string desc;
    public object data;
    public int pushCmd;         // a message that follows the reply, unasked
    public object pushData;

    public static Reply Ok(object data) { return new Reply { data = data }; }
    public static Reply Error(int code, string desc) { return new Reply { code = code, desc = desc }; }
}
