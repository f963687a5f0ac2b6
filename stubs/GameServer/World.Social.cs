// Part of the game server stand-in (not the real server's code): mail, tasks, the login rewards
// and friends. A role's mails are copied from the catalogue when it is made; a task counts one of
// the role's stats (a PlayerInfo field) like an achievement; log-in days are the days the role's
// account inited its character.
using System;
using System.Collections.Generic;
using System.Linq;

// A task of the catalogue, in its group (DAY, WEEK, GROWTH or ACT).
public class Task : AllTasksData
{
    public int tid;
    public string group;
    public string stat;
}

public partial class World
{
    const long GIFT_INTERVAL = 3 * 3600 * 1000;

    static long Now() { return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds; }

    // Adds a reward's coins, diamonds and items to the account.
    void Give(Account a, ItemDraw draw)
    {
        a.role.coins += draw.gold;
        a.role.golds += draw.diamond;
        foreach (GetItemData item in ToolFunc.getItemData(0, 0, draw.items)) Own(a, item.itemID, item.itemNum, 0);
    }

    PlayerTaskInfoRespData Tasks(Account a)
    {
        Func<string, PlayerTasksData[]> group = name => catalog.tasks.Where(t => t.group == name).Select(t => new PlayerTasksData
        {
            id = t.tid, tid = t.tid, ttype = 1, cuvalue = Math.Min(Stat(a.role, t.stat), t.t_value), isaward = a.tasksClaimed.Contains(t.tid) ? 1 : 0,
            taskInfo = new AllTasksData { name = t.name, desc = t.desc, t_value = t.t_value, itemDraw = t.itemDraw }
        }).ToArray();
        return new PlayerTaskInfoRespData { DAY = group("DAY"), WEEK = group("WEEK"), GROWTH = group("GROWTH"), ACT = group("ACT") };
    }

    Reply ClaimTask(Account a, long id)
    {
        Task task = catalog.tasks.FirstOrDefault(t => t.tid == id);
        if (task == null) return Reply.Error(20, "no such task");
        if (a.tasksClaimed.Contains(task.tid)) return Reply.Error(21, "reward already claimed");
        if (Stat(a.role, task.stat) < task.t_value) return Reply.Error(22, "task not finished");
        a.tasksClaimed.Add(task.tid);
        Give(a, task.itemDraw);
        return Reply.Ok(true);
    }

    // Monday is the week's first day.
    static int WeekOfDay() { return ((int)DateTime.Today.DayOfWeek + 6) % 7 + 1; }

    DailyRewardRespData DailyRewards(Account a)
    {
        int today = WeekOfDay();
        Reward7Items[] week = catalog.weekRewards.Select((r, i) => new Reward7Items
        {
            gold = r.gold, diamond = r.diamond, items = r.items, isGet = i == today - 1 && a.weekRewardClaimed != DateTime.Today ? 1 : 0
        }).ToArray();
        return new DailyRewardRespData
        {
            weekLoginRewardItem = new DailyRewardResp7Data { weekOfDay = today, rewardItems = week },
            totalLoginRewardItem = new DailyRewardResp30Data { totalLoginDays = a.loginDays.Count, rewardItems = catalog.totalRewards }
        };
    }

    Reply ClaimWeekReward(Account a)
    {
        if (a.weekRewardClaimed == DateTime.Today) return Reply.Error(23, "today's reward already claimed");
        a.weekRewardClaimed = DateTime.Today;
        Reward7Items r = catalog.weekRewards[WeekOfDay() - 1];
        ItemDraw draw = new ItemDraw { gold = r.gold, diamond = r.diamond, items = r.items };
        Give(a, draw);
        return Reply.Ok(draw);
    }

    Reply ClaimTotalReward(Account a, int day)
    {
        Reward30Items r = catalog.totalRewards.FirstOrDefault(x => x.day == day);
        if (r == null) return Reply.Error(24, "no reward for that day");
        if (a.loginDays.Count < day) return Reply.Error(25, "not enough login days");
        if (!a.totalRewardsClaimed.Add(day)) return Reply.Error(26, "reward already claimed");
        Give(a, new ItemDraw { gold = r.gold, diamond = r.diamond, items = r.items });
        return Reply.Ok(true);
    }

    Reply ReadMail(Account a, long mid)
    {
        MailItem mail = a.mails.FirstOrDefault(m => m.mid == mid);
        if (mail == null) return Reply.Error(27, "no such mail");
        mail.status = 0;
        return Reply.Ok(true);
    }

    // Each attachment is given once.
    Reply CollectMail(Account a, long[] mids)
    {
        MailItem[] mails = a.mails.Where(m => mids.Contains(m.mid) && m.itemDraw != null && m.drawisget == 0).ToArray();
        if (mails.Length == 0) return Reply.Error(28, "nothing to collect");
        foreach (MailItem mail in mails)
        {
            mail.drawisget = 1;
            mail.status = 0;
            Give(a, mail.itemDraw);
        }
        return Reply.Ok(true);
    }

    Reply DeleteMail(Account a, long[] mids)
    {
        return Reply.Ok(a.mails.RemoveAll(m => mids.Contains(m.mid)) > 0);
    }

    // Both become each other's friend.
    Reply AddFriend(Account a, long uid)
    {
        Account other = AccountOf(uid);
        if (other == null || other.role == null || other == a) return Reply.Error(5, "no such player");
        if (a.friends.Contains(uid)) return Reply.Error(29, "already friends");
        a.friends.Add(uid);
        other.friends.Add(a.info.accountid);
        return Reply.Ok(true);
    }

    FriendListData[] Friends(Account a)
    {
        long now = Now();
        return a.friends.Select(AccountOf).Where(f => f != null && f.role != null).Select(f => new FriendListData
        {
            friend_id = f.info.accountid, friend_nickname = f.role.nickname, itemid = f.role.character.itemid, level = f.role.level,
            systime = now, last_present_time = a.giftTimes.ContainsKey(f.info.accountid) ? a.giftTimes[f.info.accountid] : 0,
            tableId = TableIdOf(f)
        }).ToArray();
    }

    // The table where the account plays a game now, or 0.
    long TableIdOf(Account a)
    {
        GameTable table = tables.FirstOrDefault(t => !t.over && t.seats.Any(x => x.account == a));
        return table == null ? 0 : table.id;
    }

    // A gift of coins to a friend, once in three hours.
    Reply GiveMoney(Account a, long uid)
    {
        Account friend = a.friends.Contains(uid) ? AccountOf(uid) : null;
        if (friend == null || friend.role == null) return Reply.Error(30, "not a friend");
        long now = Now();
        if (a.giftTimes.ContainsKey(uid) && now - a.giftTimes[uid] < GIFT_INTERVAL) return Reply.Error(31, "a gift was sent within three hours");
        a.giftTimes[uid] = now;
        friend.role.coins += catalog.giftCoins;
        return Reply.Ok(true);
    }
}
