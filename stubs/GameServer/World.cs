// Part of the game server stand-in (not the real server's code): its state in memory — accounts,
// their roles and what they own — and the answer to each command, computed from the request, that
// state and the catalogue in catalog.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public class Account
{
    public RegisterInfo info;
    public string passwd;
    public PlayerInfo role;
    public List<long> friends = new List<long>();
    public List<PackageCueInfo> package = new List<PackageCueInfo>();
    public List<MailItem> mails = new List<MailItem>();
    public HashSet<int> tasksClaimed = new HashSet<int>();
    public HashSet<DateTime> loginDays = new HashSet<DateTime>();
    public DateTime weekRewardClaimed;
    public HashSet<int> totalRewardsClaimed = new HashSet<int>();
    // When a gift last went to each friend, in milliseconds.
    public Dictionary<long, long> giftTimes = new Dictionary<long, long>();
}

// The new role, with the items it starts with.
public class NewRole : PlayerInfo
{
    public int cueItem;
    public int tableItem;
    public int heroItem;
}

// An achievement counts one of the role's stats (a PlayerInfo field) up to its value.
public class Achievement : NewOneAchievementsData
{
    public string stat;
}

public class Catalog
{
    public GetAllItemsData items;
    public Achievement[] achievements;
    public SystemNotifyRespData[] notices;
    public ActivityRespData[] activities;
    public GameInfo[] rules;
    public string[] marquee;
    public NewRole newRole;
    public ShopEntry[] shops;
    public GetChargeInfoRespData[] charges;
    public MailItem[] mails;
    public Task[] tasks;
    public Reward7Items[] weekRewards;
    public Reward30Items[] totalRewards;
    public int giftCoins;
}

public partial class World
{
    readonly Catalog catalog;
    readonly List<Account> accounts = new List<Account>();
    readonly List<Session> sessions = new List<Session>();
    long nextAccountId = 10001;
    int nextMarquee;

    public World(string catalogPath)
    {
        catalog = JsonParser.ToObject<Catalog>(File.ReadAllText(catalogPath));
    }

    public void Join(Session s) { lock (this) sessions.Add(s); }
    public void Leave(Session s) { lock (this) sessions.Remove(s); }

    public void CloseAll()
    {
        lock (this)
            foreach (Session s in sessions.ToArray()) s.Close();
    }

    public Reply Handle(Session s, int cmd, string body)
    {
        lock (this)
        {
            switch (cmd)
            {
                case 100: return Reply.Ok(null);
                case 1000: return Register(s, JsonParser.ToObject<RegisterReq>(body));
                case 1001: return FillAccount(s, JsonParser.ToObject<FillAccountReq>(body));
                case 2000: return InitCharacter(s, JsonParser.ToObject<InitCharacterReq>(body));
                case 2002: return GetPlayerInfo(s, JsonParser.ToObject<PlayerInfoReq>(body));
                case 2003: return ChangePlayerInfo(s, JsonParser.ToObject<ChangePlayerInfoReq>(body));
                case 2004: return s.role == null ? NoRole() : Reply.Ok(Achievements(s.role));
                case 2005: return s.role == null ? NoRole() : Reply.Ok(RedPoints(s.account));
                case 3000: return Reply.Ok(catalog.rules.Where(r => r.gametype == JsonParser.ToObject<ChooseGameReq>(body).gametype).ToArray());
                case 3700: return s.role == null ? NoRole() : Reply.Ok(Package(s.account, JsonParser.ToObject<GetPackageContentReq>(body).shoptype));
                case 4000: return s.role == null ? NoRole() : Reply.Ok(Shop(s.account, JsonParser.ToObject<GetShopContentReq>(body).shoptype));
                case 4002: return s.role == null ? NoRole() : Buy(s.account, JsonParser.ToObject<BuyGoodsReq>(body));
                case 4003: return s.role == null ? NoRole() : Use(s.account, JsonParser.ToObject<UseGoodsReq>(body));
                case 4006: return s.role == null ? NoRole() : UpgradeCue(s.account, JsonParser.ToObject<CueStarUpReq>(body).gid, false);
                case 4007: return Reply.Ok(catalog.items);
                case 4008: return s.role == null ? NoRole() : UpgradeCue(s.account, JsonParser.ToObject<CueGradeUpReq>(body).gid, true);
                case 5200: return Reply.Ok(catalog.notices);
                case 5203: return Reply.Ok(catalog.activities);
                case 3001: return s.role == null ? NoRole() : Enroll(s, JsonParser.ToObject<EnrollGameReq>(body).ruleid);
                case 3003: return s.role == null ? NoRole() : CancelEnroll(s);
                case 3004: return s.role == null ? NoRole() : OpenWatch(s, JsonParser.ToObject<OpenWatchReq>(body).tableid);
                case 3005: return s.role == null ? NoRole() : ExitWatch(s, JsonParser.ToObject<ExitWatchReq>(body).tableid);
                case 3006: return Reply.Ok(Watching(tables.FirstOrDefault(t => t.id == JsonParser.ToObject<GetWatchPlayerReq>(body).tableid) ?? new GameTable()));
                case 3403: return s.role == null ? NoRole() : WatchChat(s, JsonParser.ToObject<WatchChatReq>(body));
                case 3100: return s.role == null ? NoRole() : EnrollTournament(s, JsonParser.ToObject<EnrollTournamentsReq>(body).ruleid);
                case 3101: return TournamentReply(s, JsonParser.ToObject<SyncTournamentsPlayerNumberReq>(body).tournamentid, t => Reply.Ok(new SyncTournamentsPlayerNumberRespData { roles = Roles(t) }));
                case 3102: return TournamentReply(s, JsonParser.ToObject<TournamentsDetailsReq>(body).tournamentid, t => Reply.Ok(Bracket(t)));
                case 3103: return TournamentReply(s, JsonParser.ToObject<CancelTournamentsReq>(body).tournamentid, t => CancelTournament(t, s));
                case 3104: return s.role == null ? NoRole() : Timeup(s, JsonParser.ToObject<TournamentsTimeupReq>(body).tableid);
                case 3105: return TournamentReply(s, JsonParser.ToObject<QuitTournamentsReq>(body).tournamentid, t => QuitTournament(t, s));
                case 3106: return TournamentReply(s, JsonParser.ToObject<TournamentsWonInfoReq>(body).tournamentid, t => WonInfo(t, s));
                case 3205: return s.role == null ? NoRole() : BeginTable(s, JsonParser.ToObject<NewSearchOppenentReq>(body).tableid);
                case 3201: return s.role == null ? NoRole() : CueMove(s, JsonParser.ToObject<SendCueInfoReq>(body));
                case 3202: return s.role == null ? NoRole() : Shot(s, JsonParser.ToObject<HitBallReq>(body));
                case 3300: return s.role == null ? NoRole() : AfterGame(s, true);
                case 3301: return s.role == null ? NoRole() : AfterGame(s, false);
                case 3400: return s.role == null ? NoRole() : Chat(s, JsonParser.ToObject<ChatReq>(body));
                case 3601: return s.role == null ? NoRole() : Reply.Ok(Tasks(s.account));
                case 3602: return s.role == null ? NoRole() : ClaimTask(s.account, JsonParser.ToObject<MissionCompleteReq>(body).id);
                case 4103: return s.role == null ? NoRole() : Reply.Ok(DailyRewards(s.account));
                case 4104: return s.role == null ? NoRole() : ClaimWeekReward(s.account);
                case 4105: return s.role == null ? NoRole() : ClaimTotalReward(s.account, JsonParser.ToObject<GetTotalLoginRewardReq>(body).totalLoginDays);
                case 5000: return s.role == null ? NoRole() : Reply.Ok(Ranking(accounts.Where(a => a.role != null).Select(a => a.role), JsonParser.ToObject<RankReq>(body).type));
                case 5100: return s.role == null ? NoRole() : Reply.Ok(new SyncMailRespData { maillist = s.account.mails.ToArray() });
                case 5101: return s.role == null ? NoRole() : ReadMail(s.account, JsonParser.ToObject<ReadMailReq>(body).mid);
                case 5102: return s.role == null ? NoRole() : CollectMail(s.account, JsonParser.ToObject<GetMailItemReq>(body).mids);
                case 5103: return s.role == null ? NoRole() : DeleteMail(s.account, JsonParser.ToObject<DeleteMailReq>(body).mids);
                case 6000: return s.role == null ? NoRole() : AddFriend(s.account, JsonParser.ToObject<FriendAddReq>(body).targetUid);
                case 6004: return s.role == null ? NoRole() : Reply.Ok(Friends(s.account));
                case 6005: return FriendRanking(s, JsonParser.ToObject<FriendRankingReq>(body));
                case 6006: return s.role == null ? NoRole() : GiveMoney(s.account, JsonParser.ToObject<FriendGiveMoneyReq>(body).targetUid);
                // The stand-in cannot have a receipt checked by the store, so none counts as paid.
                case 7000: return Reply.Ok(new GetApplePayRespData { isSucceeded = 1 });
                default: return Reply.Error(99, "unknown command " + cmd);
            }
        }
    }

    static Reply NoRole() { return Reply.Error(4, "no character yet"); }

    Account AccountOf(long id) { return accounts.FirstOrDefault(a => a.info.accountid == id); }

    // A guest is known by its device (macaddr); a named account by its user id and password.
    Reply Register(Session s, RegisterReq req)
    {
        Account a = string.IsNullOrEmpty(req.userid)
            ? accounts.FirstOrDefault(x => x.info.mac == req.macaddr && x.passwd == null)
            : accounts.FirstOrDefault(x => x.info.userid == req.userid);
        if (a != null && !string.IsNullOrEmpty(req.userid) && a.passwd != req.passwd) return Reply.Error(1, "wrong password");
        if (a == null)
        {
            a = new Account { passwd = string.IsNullOrEmpty(req.userid) ? null : req.passwd };
            a.info = new RegisterInfo { accountid = nextAccountId++, userid = req.userid, mac = req.macaddr, creattime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
            accounts.Add(a);
        }
        s.account = a;
        return Reply.Ok(a.info);
    }

    // A guest account becomes a named one.
    Reply FillAccount(Session s, FillAccountReq req)
    {
        Account a = s.account ?? accounts.FirstOrDefault(x => x.info.mac == req.macaddr);
        if (a == null) return Reply.Error(3, "no account");
        if (accounts.Any(x => x != a && x.info.userid == req.userid)) return Reply.Error(2, "account name taken");
        a.info.userid = req.userid;
        a.passwd = req.passwd;
        return Reply.Ok(a.info);
    }

    // The first init of an account finds no character: it is made then, and the client takes the
    // new player's path; later inits return it.
    Reply InitCharacter(Session s, InitCharacterReq req)
    {
        Account a = AccountOf(req.uid);
        if (a == null) return Reply.Error(3, "no account");
        s.account = a;
        a.loginDays.Add(DateTime.Today);
        if (a.role == null)
        {
            NewRole(a);
            return NoRole();
        }
        return Reply.Ok(RoleData(a));
    }

    PlayerInfo NewRole(Account a)
    {
        PlayerInfo role = JsonParser.ToObject<PlayerInfo>(JsonParser.ToString(catalog.newRole));
        role.uid = a.info.accountid;
        role.userid = a.info.userid;
        role.nickname = "Guest" + a.info.accountid;
        a.role = role;
        foreach (int item in new[] { catalog.newRole.cueItem, catalog.newRole.tableItem, catalog.newRole.heroItem })
            Equip(a, Own(a, item, 1, 0));
        foreach (MailItem m in catalog.mails)
        {
            MailItem mail = JsonParser.ToObject<MailItem>(JsonParser.ToString(m));
            mail.mid = a.info.accountid * 100 + a.mails.Count + 1;
            mail.createtime = a.info.creattime;
            a.mails.Add(mail);
        }
        return role;
    }

    PlayerInfoRespData RoleData(Account a)
    {
        PlayerInfoRespData data = new PlayerInfoRespData();
        data.role = a.role;
        data.achievement = Achievements(a.role, true).Select(x => new AchievementsAcquired { achievementid = x.id }).ToArray();
        data.goods = a.package.Select(x => new GoodsItem { itemid = x.itemid, num = x.num, useflag = x.useflag }).ToArray();
        return data;
    }

    // Any known role; asking for one's own also brings the news ticker (push 5202).
    Reply GetPlayerInfo(Session s, PlayerInfoReq req)
    {
        Account a = AccountOf(req.uid);
        if (a == null || a.role == null) return Reply.Error(5, "no such player");
        Reply reply = Reply.Ok(RoleData(a));
        if (a == s.account && catalog.marquee.Length > 0)
        {
            reply.pushCmd = 5202;
            reply.pushData = new DrawMarqueeRespData { content = catalog.marquee[nextMarquee++ % catalog.marquee.Length] };
        }
        return reply;
    }

    Reply ChangePlayerInfo(Session s, ChangePlayerInfoReq req)
    {
        if (s.role == null) return NoRole();
        if (!string.IsNullOrEmpty(req.nickname)) s.role.nickname = req.nickname;
        if (!string.IsNullOrEmpty(req.face)) s.role.face = req.face;
        return Reply.Ok(RoleData(s.account));
    }

    static int Stat(PlayerInfo role, string field)
    {
        return Convert.ToInt32(typeof(PlayerInfo).GetField(field).GetValue(role));
    }

    IEnumerable<NewOneAchievementsData> Achievements(PlayerInfo role, bool completeOnly)
    {
        foreach (Achievement x in catalog.achievements)
        {
            int value = Stat(role, x.stat);
            if (completeOnly && value < x.value) continue;
            yield return new NewOneAchievementsData
            {
                id = x.id, name = x.name, type = x.type, content = x.content, value = x.value, image = x.image,
                currentValue = Math.Min(value, x.value), isComplete = value >= x.value
            };
        }
    }

    NewAchievementsTypeData Achievements(PlayerInfo role)
    {
        NewOneAchievementsData[] all = Achievements(role, false).ToArray();
        NewAchievementsTypeData data = new NewAchievementsTypeData();
        data.type1 = all.Where(x => x.type == 1).ToArray();
        data.type2 = all.Where(x => x.type == 2).ToArray();
        data.type3 = all.Where(x => x.type == 3).ToArray();
        return data;
    }

    RedPointData RedPoints(Account a)
    {
        RedPointData data = new RedPointData();
        data.mail = a.mails.Count(m => m.status == 1 || (m.itemDraw != null && m.drawisget == 0));
        data.task = catalog.tasks.Count(t => !a.tasksClaimed.Contains(t.tid) && Stat(a.role, t.stat) >= t.t_value);
        data.achievement = Achievements(a.role, true).Count();
        data.activity = catalog.activities.Length;
        return data;
    }

    static RankPlayerInfo Rank(PlayerInfo role)
    {
        return new RankPlayerInfo
        {
            uid = role.uid, itemid = role.character.itemid, face = role.face, nickname = role.nickname, level = role.level,
            coins = role.coins, inputBalls = role.totalballs, tournamentPoints = role.tournamentwon
        };
    }

    // The role and its friends, ranked.
    Reply FriendRanking(Session s, FriendRankingReq req)
    {
        if (s.role == null) return NoRole();
        return Reply.Ok(Ranking(s.account.friends.Select(AccountOf).Where(a => a != null && a.role != null).Select(a => a.role).Concat(new[] { s.role }), req.type));
    }

    // type: 0 level, 1 coins, 2 balls pocketed, 3 tournament points; the highest first.
    static RankPlayerInfo[] Ranking(IEnumerable<PlayerInfo> roles, int type)
    {
        Func<RankPlayerInfo, long> key = type == 1 ? (Func<RankPlayerInfo, long>)(r => r.coins)
            : type == 2 ? (Func<RankPlayerInfo, long>)(r => r.inputBalls)
            : type == 3 ? (Func<RankPlayerInfo, long>)(r => r.tournamentPoints)
            : r => r.level;
        return roles.Select(Rank).OrderByDescending(key).ToArray();
    }
}
