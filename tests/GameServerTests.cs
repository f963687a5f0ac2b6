using Xunit;

// The game server stand-in by itself, as the client's socket reaches it.
public class GameServerTests
{
    static NetRequest Call(int cmd, Req body)
    {
        NetRequest req = Net.Send(cmd, body);
        Assert.Same(req, Net.Next());
        return req;
    }

    [Fact]
    public void MakesTheAccountThenTheRoleAndRefusesAnUnknownCommand()
    {
        Net.Served(() =>
        {
        RegisterReq register = new RegisterReq();
        register.macaddr = "Quick-server";
        register.type = "0";
        RegisterInfo account = JsonParser.ToObject<RegisterResp>(Call(1000, register).resp).data;
        Assert.Equal(account.accountid, JsonParser.ToObject<RegisterResp>(Call(1000, register).resp).data.accountid);

        InitCharacterReq init = new InitCharacterReq();
        init.uid = account.accountid;
        NetRequest first = Call(2000, init);
        Assert.NotEqual(0, first.respHeader.code);
        PlayerInfo role = JsonParser.ToObject<InitCharacterResp>(Call(2000, init).resp).data.role;
        Assert.Equal(account.accountid, role.uid);
        Assert.Equal(2001, role.cue.itemid);

        NetRequest unknown = Call(9999, new Req());
        Assert.NotEqual(0, unknown.respHeader.code);
        Assert.Contains("9999", unknown.respHeader.desc);
        Assert.Equal(0, Call(100, new HeartReq()).respHeader.code);
        });
    }
}
