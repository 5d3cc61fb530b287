// Stand-in for the game's community sign-in service, part of the server stand-in: one POST call point
// (/GSCommonBoardDev/gcapi.php, fields call, token, a0, a1...) answering JSON. Registered users are kept in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text.Json;

public partial class GameServer
{
    public class User { public string Email, Name, Password, Token; public int Points; }
    public readonly List<User> Users = new List<User>();

    static readonly string[][] Games = { new[] { "Castle Siege", "http://203.0.113.10/games/castle-siege" }, new[] { "Sky Runner", "http://203.0.113.10/games/sky-runner" },
        new[] { "Jungle Dash", "http://203.0.113.10/games/jungle-dash" }, new[] { "River Raft", "http://203.0.113.10/games/river-raft" } };
    static readonly string[][] Rewards = { new[] { "Golden Bow", "500" }, new[] { "Hero T-Shirt", "1500" }, new[] { "Poster", "300" } };

    /// <summary>The name a player is shown under on the boards: a signed-in user's name, or "guest".</summary>
    string LoginOf(string uid)
    {
        User u = Users.FirstOrDefault(x => x.Token == uid);
        return u != null ? u.Name : uid.Length == 0 ? "guest" : uid;
    }

    bool SignIn(HttpListenerContext c, string path, NameValueCollection q)
    {
        if (path != "/GSCommonBoardDev/gcapi.php") return false;
        string a0 = q["a0"] ?? "", a1 = q["a1"] ?? "", a2 = q["a2"] ?? "", a3 = q["a3"] ?? "";
        User me = Users.FirstOrDefault(x => x.Token == (q["token"] ?? "") && x.Token.Length > 0);
        object reply;
        switch (q["call"])
        {
            case "LoginUser":
                User u = Users.FirstOrDefault(x => x.Email == a0 && x.Password == a1);
                reply = u == null ? Error("Wrong Email ID or Password") : Details(u);
                break;
            case "RegisterUser":
                string problem = !a0.Contains("@") || !a0.Contains(".") ? "Enter a valid E-Mail"
                    : a1.Trim().Length == 0 ? "Enter a User Name"
                    : a2.Length == 0 ? "Enter a Password"
                    : a2 != a3 ? "Passwords do not match"
                    : Users.Any(x => x.Email == a0) ? "E-Mail already registered" : null;
                if (problem != null) { reply = Error(problem); break; }
                Users.Add(new User { Email = a0, Name = a1.Trim(), Password = a2, Token = Guid.NewGuid().ToString("N") });
                reply = new { status = "ok", message = "Successfully Registered" };
                break;
            case "ResetPassword":
                reply = Users.Any(x => x.Email == a0) ? new { status = "ok", message = "Password Reset Mail Sent" } : Error("E-Mail not registered");
                break;
            case "RetrieveDetails":
            case "GetUserDetail":
                reply = me == null ? Error("Not logged in") : Details(me);
                break;
            case "ShowGameList":
                reply = new { status = "ok", message = "", items = Games.Select(g => new { name = g[0], score = g[1], link = g[1] }) };
                break;
            case "RewardList":
                reply = new { status = "ok", message = "", items = Rewards.Select(r => new { name = r[0], score = r[1], link = "" }) };
                break;
            case "LeaderAllTime":
            case "LeaderWeekly":
            case "LeaderMonthly":
            case "ContestLeaderBoard":
                reply = new { status = "ok", message = "", items = Period(q["call"]).Select(e => new { name = LoginOf(e.Key), score = e.Value.ToString(), link = "" }) };
                break;
            case "GetContestRank1":
                List<KeyValuePair<string, int>> board = Period("ContestLeaderBoard");
                int rank = me == null ? -1 : board.FindIndex(e => e.Key == me.Token);
                reply = new { status = "ok", message = "", NAME = me == null ? "guest" : me.Name, RANK = rank < 0 ? -1 : rank + 1, SCORE = rank < 0 ? 0 : board[rank].Value };
                break;
            case "IsContestTimeExpired":
                reply = new { status = "ok", message = "", expired = false };
                break;
            default:
                reply = Error("Unknown call");
                break;
        }
        Reply(c, 200, JsonSerializer.Serialize(reply));
        return true;
    }

    static object Error(string message) { return new { status = "error", message = message }; }
    static object Details(User u) { return new { status = "ok", message = "", token = u.Token, name = u.Name, login = u.Email, points = u.Points }; }

    /// <summary>The board of a community call: all-time, the last 7 days, or this month (the contest runs by the month).</summary>
    List<KeyValuePair<string, int>> Period(string call)
    {
        NameValueCollection q = new NameValueCollection();
        if (call == "LeaderMonthly" || call == "ContestLeaderBoard") q["monthly"] = "true";
        if (call != "LeaderWeekly") return Board(q);
        DateTime since = DateTime.Now.AddDays(-7);
        return Scores.Where(x => x.Item3 >= since).GroupBy(x => x.Item1).Select(g => new KeyValuePair<string, int>(g.Key, g.Sum(x => x.Item2)))
            .OrderByDescending(e => e.Value).ToList();
    }
}
