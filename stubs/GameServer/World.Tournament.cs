// Part of the game server stand-in (not the real server's code): eight-player tournaments.
// Enrolling (3100) joins the rule's open tournament; a stand-in player takes an empty seat each
// second (push 3101 with the roles so far) until there are eight. The quarter-finals pair the
// real players first: two real players meet at a table (status 6 sends them in, 3205 gives its
// data, and it is played and judged as any online table); a stand-in loses to a real player and
// the first of two stand-ins wins, without a game. Each round starts when the one before it is
// over; the final's winner takes the prize (won info, 3106). The bracket is 3102.
using System.Collections.Generic;
using System.Linq;
using System.Threading;

public class Tournament
{
    public long id;
    public GameInfo rule;
    public List<Session> entrants = new List<Session>();
    public List<PlayerInfo> players = new List<PlayerInfo>();
    public SearchOppenentRespData[][] rounds = { new SearchOppenentRespData[4], new SearchOppenentRespData[2], new SearchOppenentRespData[1] };
    public Timer filler;
    public bool over;
}

public partial class World
{
    const int TOURNAMENT_SIZE = 8;
    const int FILL_MS = 1000;
    const int STATUS_PLAY = 6;
    const int STATUS_OVER = 2;

    readonly List<Tournament> tournaments = new List<Tournament>();
    long nextTournamentId = 1;
    long nextStandInId = 900001;

    Tournament TournamentOf(long id) { return tournaments.FirstOrDefault(t => t.id == id); }

    static NewSyncTournamentsPlayerRoles[] Roles(Tournament t)
    {
        return t.players.Select(p => new NewSyncTournamentsPlayerRoles { uid = p.uid, itemid = p.character.itemid }).ToArray();
    }

    Reply EnrollTournament(Session s, int ruleid)
    {
        GameInfo rule = catalog.rules.FirstOrDefault(r => r.ruleid == ruleid && r.gametype == 2);
        if (rule == null) return Reply.Error(40, "no such rule");
        if (s.role.coins < rule.entryfee) return Reply.Error(6, "not enough coins");
        Tournament t = tournaments.FirstOrDefault(x => x.rule == rule && x.players.Count < TOURNAMENT_SIZE);
        if (t == null)
        {
            t = new Tournament { id = nextTournamentId++, rule = rule };
            tournaments.Add(t);
            Tournament filling = t;
            t.filler = new Timer(_ => { lock (this) AddStandIn(filling); }, null, FILL_MS, FILL_MS);
        }
        s.role.coins -= rule.entryfee;
        t.entrants.Add(s);
        t.players.Add(s.role);
        return Reply.Ok(new EnrollTournamentsRespData { tournamentid = t.id, roles = Roles(t) });
    }

    void AddStandIn(Tournament t)
    {
        if (t.players.Count >= TOURNAMENT_SIZE) return;
        PlayerInfo p = JsonParser.ToObject<PlayerInfo>(JsonParser.ToString(catalog.newRole));
        p.uid = nextStandInId++;
        p.nickname = "Stand-in " + (p.uid - 900000);
        p.character = new GoodsItem_Hero { itemid = catalog.newRole.heroItem, num = 1, useflag = 1, subtype = 1 };
        t.players.Add(p);
        foreach (Session s in t.entrants) s.Send(3101, Reply.Ok(new SyncTournamentsPlayerNumberRespData { roles = Roles(t) }));
        if (t.players.Count == TOURNAMENT_SIZE)
        {
            t.filler.Dispose();
            List<PlayerInfo> order = t.players.Where(IsReal).Concat(t.players.Where(p2 => !IsReal(p2))).ToList();
            for (int i = 0; i < 4; i++) t.rounds[0][i] = Pairing(t, order[2 * i], order[2 * i + 1]);
            Advance(t);
        }
    }

    bool IsReal(PlayerInfo p) { return p.uid < 900000; }

    // A table of the bracket: two real players play it, else it is decided at once.
    SearchOppenentRespData Pairing(Tournament t, PlayerInfo a, PlayerInfo b)
    {
        SearchOppenentRespData slot = new SearchOppenentRespData { roles = new[] { a, b } };
        if (IsReal(a) && IsReal(b))
        {
            GameTable table = new GameTable { id = nextTableId++, rule = t.rule, tournament = t };
            table.seats[0] = t.entrants.First(x => x.role == a);
            table.seats[1] = t.entrants.First(x => x.role == b);
            tables.Add(table);
            slot.tableID = table.id;
            slot.tableStatus = STATUS_PLAY;
        }
        else
        {
            slot.tableStatus = STATUS_OVER;
            slot.winnerPlayer = IsReal(b) ? b.uid : a.uid;
        }
        return slot;
    }

    // A table's winner goes on.
    void TournamentTableOver(Tournament t, long tableId, long winner)
    {
        foreach (SearchOppenentRespData slot in t.rounds.SelectMany(r => r).Where(x => x != null && x.tableID == tableId))
        {
            slot.winnerPlayer = winner;
            slot.tableStatus = STATUS_OVER;
        }
        Advance(t);
    }

    // When a round is over the next is paired; the final's winner takes the prize.
    void Advance(Tournament t)
    {
        for (int r = 0; r < 2; r++)
        {
            SearchOppenentRespData[] round = t.rounds[r];
            if (t.rounds[r + 1][0] != null || round.Any(x => x == null || x.winnerPlayer == 0)) continue;
            for (int i = 0; i < round.Length / 2; i++)
                t.rounds[r + 1][i] = Pairing(t, Winner(round[2 * i]), Winner(round[2 * i + 1]));
        }
        SearchOppenentRespData final = t.rounds[2][0];
        if (t.over || final == null || final.winnerPlayer == 0) return;
        t.over = true;
        foreach (Session s in t.entrants) s.role.totaltournament++;
        PlayerInfo champion = Winner(final);
        if (IsReal(champion))
        {
            champion.tournamentwon++;
            champion.coins += t.rule.winaward;
            champion.winnings += t.rule.winaward;
        }
    }

    static PlayerInfo Winner(SearchOppenentRespData slot) { return slot.roles.First(p => p.uid == slot.winnerPlayer); }

    TournamentsRoundData Bracket(Tournament t)
    {
        SearchOppenentRespData[][] r = t.rounds.Select(round => round.Select(x => x ?? new SearchOppenentRespData()).ToArray()).ToArray();
        return new TournamentsRoundData { round = new TournamentsDetailsRespData { Quarter = r[0], Semi = r[1], Final = r[2] } };
    }

    Reply TournamentReply(Session s, long id, System.Func<Tournament, Reply> answer)
    {
        Tournament t = TournamentOf(id);
        if (t == null || !t.entrants.Contains(s)) return Reply.Error(42, "not in that tournament");
        return answer(t);
    }

    // Before it is full an entrant may leave, and has the fee back.
    Reply CancelTournament(Tournament t, Session s)
    {
        if (t.players.Count == TOURNAMENT_SIZE) return Reply.Ok(false);
        t.entrants.Remove(s);
        t.players.Remove(s.role);
        s.role.coins += t.rule.entryfee;
        return Reply.Ok(true);
    }

    // Leaving a tournament gives up a table being played.
    Reply QuitTournament(Tournament t, Session s)
    {
        GameTable table = TableOf(s);
        if (table != null && table.tournament == t && !table.over)
        {
            table.over = true;
            TournamentTableOver(t, table.id, table.seats.First(x => x != s).role.uid);
        }
        t.entrants.Remove(s);
        return Reply.Ok(true);
    }

    Reply WonInfo(Tournament t, Session s)
    {
        SearchOppenentRespData final = t.rounds[2][0];
        if (final == null || final.winnerPlayer != s.role.uid) return Reply.Error(43, "no prize");
        return Reply.Ok(new WonInfo { coins = t.rule.winaward, winexp = WIN_EXP });
    }
}
