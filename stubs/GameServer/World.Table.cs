// Part of the game server stand-in (not the real server's code): online tables. Enrolling in a
// rule (3001) waits for a second player in it; the two are matched at a table (push 3206 to both,
// each paying the entry fee). The shooter's cue moves (3201) reach the other seat as push 3200, and
// each shot, reported when it is over (3202: its set-up, the first ball touched, the balls
// pocketed), reaches it as push 3202 to be played there. From those reports the server keeps the
// eight-ball groups and ends the game when the 8 (in the wager game, ball 1) goes down: the winner
// takes the prize, and both get push 3205 with the winner. Chat (3400) goes to the other seat.
// After the end, continuing (3300) or leaving (3301) is told to the other seat (push 3303); when
// both continue, a new game starts at the same table (push 3206).
using System.Collections.Generic;
using System.Linq;

public class GameTable
{
    public long id;
    public GameInfo rule;
    public Session[] seats = new Session[2];
    public int cuIndex;
    public int[] groups = new int[2];           // 0 none yet, 1 balls 1-7, 2 balls 9-15
    public HashSet<int> pocketed = new HashSet<int>();
    public bool over;
    public bool[] continues = new bool[2];
    public List<Session> watchers = new List<Session>();
    public NewSyncBallData[] balls;             // where the last shot left them
    public Tournament tournament;
    public HashSet<Session> entered = new HashSet<Session>();   // a tournament table's players in
}

public partial class World
{
    const int TURN_SECONDS = 60;
    const int WIN_EXP = 10;

    readonly Dictionary<int, Session> waiting = new Dictionary<int, Session>();
    readonly List<GameTable> tables = new List<GameTable>();
    long nextTableId = 1;

    // The latest table the player sits at: a tournament keeps its finished tables.
    GameTable TableOf(Session s) { return tables.LastOrDefault(t => t.seats.Contains(s)); }

    Reply Enroll(Session s, int ruleid)
    {
        GameInfo rule = catalog.rules.FirstOrDefault(r => r.ruleid == ruleid);
        if (rule == null) return Reply.Error(40, "no such rule");
        if (s.role.coins < rule.entryfee) return Reply.Error(6, "not enough coins");
        foreach (int r in waiting.Where(w => w.Value == s).Select(w => w.Key).ToArray()) waiting.Remove(r);
        Session other;
        if (!waiting.TryGetValue(ruleid, out other) || !sessions.Contains(other))
        {
            waiting[ruleid] = s;
            return Reply.Ok(true);
        }
        waiting.Remove(ruleid);
        GameTable table = new GameTable { id = nextTableId++, rule = rule };
        table.seats[0] = other;
        table.seats[1] = s;
        tables.Add(table);
        return StartGame(table, s);
    }

    // A new game at the table: the asker has it after its reply, the other seat at once.
    Reply StartGame(GameTable table, Session s)
    {
        Reply reply = Reply.Ok(true);
        reply.pushCmd = 3206;
        reply.pushData = NewGame(table);
        ToOther(table, s, 3206, reply.pushData);
        return reply;
    }

    Reply CancelEnroll(Session s)
    {
        int[] rules = waiting.Where(w => w.Value == s).Select(w => w.Key).ToArray();
        foreach (int r in rules) waiting.Remove(r);
        return Reply.Ok(rules.Length > 0);
    }

    // A fresh rack at the table, each seat paying the entry fee; the earlier winner's opponent
    // (first the seat that waited) breaks.
    NewSyncTableRespData NewGame(GameTable table)
    {
        foreach (Session seat in table.seats) seat.role.coins -= table.rule.entryfee;
        table.groups = new int[2];
        table.pocketed.Clear();
        table.balls = null;
        table.over = false;
        table.continues = new bool[2];
        return TableData(table);
    }

    NewSyncTableRespData TableData(GameTable table)
    {
        NewSyncTableRespData data = new NewSyncTableRespData
        {
            tableId = table.id, cuIndex = table.cuIndex, cuplayeruid = table.seats[table.cuIndex].role.uid, turnsSec = TURN_SECONDS,
            roles = table.seats.Select(x => x.role).ToArray(), endingCoins = table.rule.entryfee
        };
        // The wager game is the cue ball on its spot and ball 1 on the way to the top right pocket, as
        // in the tutorial (physics units).
        data.balls = table.balls;
        if (table.rule.gametype == 6 && data.balls == null)
            data.balls = new[] {
                new NewSyncBallData { number = 0, mXcoord = 355 << 12, mYcoord = 276 << 12 },
                new NewSyncBallData { number = 1, mXcoord = 775 << 12, mYcoord = 143 << 12 } };
        return data;
    }

    // To the table's other seat.
    static void ToOther(GameTable table, Session s, int cmd, object data)
    {
        foreach (Session seat in table.seats)
            if (seat != s) seat.Send(cmd, Reply.Ok(data));
    }

    // To the other seat and those watching.
    static void ToTable(GameTable table, Session s, int cmd, object data)
    {
        ToOther(table, s, cmd, data);
        foreach (Session watcher in table.watchers.ToArray()) watcher.Send(cmd, Reply.Ok(data));
    }

    Reply CueMove(Session s, SendCueInfoReq req)
    {
        GameTable table = TableOf(s);
        if (table == null) return Reply.Error(41, "not at a table");
        MoveVector move = new MoveVector { power = req.power, cue = req.cue, spin = req.spin, white = req.white, status = req.status, pocketindex = req.pocketindex };
        ToTable(table, s, 3200, new GetCueInfoRespData { cuplayeruid = s.role.uid, tableid = table.id, moveVector = new List<MoveVector> { move } });
        return Reply.Ok(true);
    }

    static int Group(int ball) { return ball < 8 ? 1 : 2; }

    // The report of a finished shot: it is passed on, and judged as eight ball (or the wager
    // game) is: a foul or a pocket of the 8 before one's group is cleared loses.
    Reply Shot(Session s, HitBallReq req)
    {
        GameTable table = TableOf(s);
        if (table == null || table.over) return Reply.Error(41, "not at a table");
        int seat = System.Array.IndexOf(table.seats, s);
        ToTable(table, s, 3202, req);
        int[] down = (req.inputBall ?? new InputBall[0]).Select(b => b.number).ToArray();
        bool scratch = down.Contains(0);
        int winner = -1;
        if (table.rule.gametype == 6)
        {
            if (down.Contains(1)) winner = scratch ? 1 - seat : seat;
        }
        else
        {
            int own = table.groups[seat];
            bool cleared = own != 0 && Enumerable.Range(own == 1 ? 1 : 9, 7).All(b => table.pocketed.Contains(b) || down.Contains(b));
            bool foul = scratch || req.targetBall <= 0 || (own == 0 ? req.targetBall == 8
                : req.targetBall == 8 ? !Enumerable.Range(own == 1 ? 1 : 9, 7).All(b => table.pocketed.Contains(b)) : Group(req.targetBall) != own);
            int first = down.FirstOrDefault(b => b != 0 && b != 8);
            if (own == 0 && !foul && first != 0)
            {
                table.groups[seat] = Group(first);
                table.groups[1 - seat] = 3 - Group(first);
            }
            if (down.Contains(8)) winner = !foul && cleared ? seat : 1 - seat;
            bool keep = !foul && down.Any(b => b != 0 && b != 8 && (table.groups[seat] == 0 || Group(b) == table.groups[seat]));
            if (!keep) table.cuIndex = 1 - seat;
        }
        foreach (int b in down.Where(b => b != 0)) table.pocketed.Add(b);
        if (req.points != null)
            table.balls = req.points.Select((p, i) => new NewSyncBallData { number = i, mXcoord = p.x, mYcoord = p.y, isInPocket = table.pocketed.Contains(i) }).ToArray();
        if (winner >= 0) EndTable(table, winner, null);
        return Reply.Ok(true);
    }

    // The winner takes the prize (a tournament's is the final's); the table hears the end
    // (push 3205), but for the seat given.
    NewSyncTableRespData EndTable(GameTable table, int winner, Session except)
    {
        table.over = true;
        table.cuIndex = 1 - winner;
        PlayerInfo won = table.seats[winner].role;
        int prize = table.tournament == null ? table.rule.winaward : 0;
        foreach (Session x in table.seats) x.role.total++;
        won.win++;
        won.coins += prize;
        won.winnings += prize;
        won.exp += WIN_EXP;
        NewSyncTableRespData end = TableData(table);
        end.winner = won;
        end.won = new WonInfo { coins = prize, winexp = WIN_EXP };
        ToTable(table, except, 3205, end);
        if (table.tournament != null) TournamentTableOver(table.tournament, table.id, won.uid);
        return end;
    }

    // A tournament player whose time ran out loses the table, once both have come to it.
    Reply Timeup(Session s, long tableid)
    {
        GameTable table = TableOf(s);
        if (table == null || table.id != tableid || table.over) return Reply.Error(41, "not at that table");
        if (table.entered.Count < 2) return Reply.Error(46, "the opponent has not come yet");
        NewSyncTableRespData end = EndTable(table, 1 - System.Array.IndexOf(table.seats, s), s);
        return Reply.Ok(new TournamentsTimeupRespData { tableid = table.id, cuplayeruid = (int)end.cuplayeruid, winner = end.winner, won = end.won });
    }

    // A tournament table's data, as its players enter it.
    Reply BeginTable(Session s, long tableid)
    {
        GameTable table = TableOf(s);
        if (table == null || table.id != tableid) return Reply.Error(41, "not at that table");
        table.entered.Add(s);
        return Reply.Ok(TableData(table));
    }

    Reply Chat(Session s, ChatReq req)
    {
        GameTable table = TableOf(s);
        if (table == null) return Reply.Error(41, "not at a table");
        ToOther(table, s, 3400, new GetChatData { tableid = table.id, sendUid = s.role.uid, msg = req.msg });
        return Reply.Ok(req.msg);
    }

    // After the end: the other seat hears who continues or leaves; with both in, a new game.
    Reply AfterGame(Session s, bool stay)
    {
        GameTable table = TableOf(s);
        if (table == null) return Reply.Error(41, "not at a table");
        int seat = System.Array.IndexOf(table.seats, s);
        ToOther(table, s, 3303, new FinishPlayerStateData { uid = s.role.uid, isContinue = stay });
        if (!stay)
        {
            tables.Remove(table);
            return Reply.Ok(true);
        }
        table.continues[seat] = true;
        if (table.continues.All(c => c))
        {
            if (table.seats.Any(x => x.role.coins < table.rule.entryfee)) return Reply.Error(6, "not enough coins");
            return StartGame(table, s);
        }
        return Reply.Ok(true);
    }

    // Watching a table: its data with the balls where they lie, then its shots as its seats get
    // them; the watchers are told who watches (push 3007) and each other's chat (push 3402).
    Reply OpenWatch(Session s, long tableid)
    {
        GameTable table = tables.FirstOrDefault(t => t.id == tableid && !t.over);
        if (table == null) return Reply.Error(44, "no game at that table");
        if (!table.watchers.Contains(s)) table.watchers.Add(s);
        Lookers(table, s);
        return Reply.Ok(TableData(table));
    }

    Reply ExitWatch(Session s, long tableid)
    {
        GameTable table = tables.FirstOrDefault(t => t.id == tableid);
        bool left = table != null && table.watchers.Remove(s);
        if (left) Lookers(table, null);
        return Reply.Ok(left);
    }

    static WatchPlayerData Watching(GameTable table)
    {
        return new WatchPlayerData { lookers = table.watchers.Select(w => new WatchPlayerHeadData { uid = w.role.uid, face = w.role.face }).ToArray() };
    }

    static void Lookers(GameTable table, Session except)
    {
        foreach (Session w in table.watchers.Where(x => x != except).ToArray()) w.Send(3007, Reply.Ok(Watching(table)));
    }

    Reply WatchChat(Session s, WatchChatReq req)
    {
        GameTable table = tables.FirstOrDefault(t => t.id == req.tableid && t.watchers.Contains(s));
        if (table == null) return Reply.Error(45, "not watching that table");
        foreach (Session w in table.watchers.ToArray())
            w.Send(3402, Reply.Ok(new WatchChatDispatcherData { tableid = table.id, sendUid = s.role.uid, msg = req.msg }));
        return Reply.Ok(req.msg);
    }
}
