using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

// The protocol layer against the server stand-in: UnitySocket sends, Pool matches replies to their
// requests by command id, and what matches no request is a push for MessageDispatcher.
public class ProtocolTests
{
    [Fact]
    public void RepliesFindTheirRequestsAndPushesTheirHandler()
    {
        Net.Served(() =>
        {
        RegisterReq register = new RegisterReq();
        register.macaddr = "Quick-protocol";
        register.type = "0";
        NetRequest sent = Net.Send(1000, register);
        NetRequest reply = Net.Next();
        Assert.Same(sent, reply);
        Assert.Equal(0, reply.respHeader.code);
        long account = JsonParser.ToObject<RegisterResp>(reply.resp).data.accountid;

        NetRequest items = Net.Send(4007, new GetAllItemsReq());
        NetRequest activities = Net.Send(5203, new ActivityReq());
        Assert.Same(items, Net.Next());
        Assert.Equal(4, JsonParser.ToObject<GetAllItemsResp>(items.resp).data.cues.Length);
        Assert.Same(activities, Net.Next());
        Assert.Equal(5203, activities.respHeader.cmd);

        InitCharacterReq init = new InitCharacterReq();
        init.uid = account;
        Net.Send(2000, init);
        Net.Next();
        PlayerInfoReq info = new PlayerInfoReq();
        info.uid = account;
        Net.Send(2000, init);
        Net.Next();
        Net.Send(2002, info);
        Assert.Equal(2002, Net.Next().respHeader.cmd);

        // The ticker arrives unasked, with no callback: Messager hands it to the dispatcher,
        // whose latest handler for the command takes it.
        NetRequest push = Net.Next();
        Assert.Null(push.onCompleteDelegate);
        string ticker = null;
        MessageDispatcher.Instance.AddReceiveDelegate(5202, (header, s) => ticker = "replaced");
        MessageDispatcher.Instance.AddReceiveDelegate(5202, (header, s) => ticker = JsonParser.ToObject<DrawMarqueeResp>(s).data.content);
        MessageDispatcher.Instance.Invoke(push.respHeader, push.resp);
        Assert.Equal("Welcome to the pool hall!", ticker);
        MessageDispatcher.Instance.RemoveReceiveDelegate(5202);
        ticker = null;
        MessageDispatcher.Instance.Invoke(push.respHeader, push.resp);
        Assert.Null(ticker);
        });
    }

    // A message with a header and no body is taken as a reply, and what comes after it still
    // arrives.
    [Fact]
    public void AMessageWithoutABodyKeepsTheReceivingGoing()
    {
        GameServer server = Net.StartServer();
        server.Stop();
        TcpListener raw = new TcpListener(IPAddress.Parse(Environment.GetEnvironmentVariable("GAME_SERVER")), GameServer.Port);
        raw.Start();
        try
        {
            Net.Send(100, new HeartReq());
            using (TcpClient peer = raw.AcceptTcpClient())
            {
                foreach (string message in new[] { "{\"header\":{\"cmd\":100,\"code\":0,\"desc\":\"\"}}", "{\"header\":{\"cmd\":5202,\"code\":0,\"desc\":\"\"},\"body\":{}}" })
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(message);
                    peer.GetStream().Write(ByteTools.IntToBytes(bytes.Length), 0, 4);
                    peer.GetStream().Write(bytes, 0, bytes.Length);
                }
                Assert.Equal(100, Net.Next().respHeader.cmd);
                Assert.Equal(5202, Net.Next().respHeader.cmd);
            }
        }
        finally
        {
            Net.CloseClient();
            raw.Stop();
        }
    }
}
