// Stand-in for the game's server: an HttpListener on 127.0.0.1 that keeps what it is sent in memory and answers from
// it. It serves the chapter-2 asset bundle (a blank placeholder), the leaderboards and player rank computed from the
// scores that levels upload, and the promo form.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public partial class GameServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly object gate = new object();
    /// <summary>Every score sent: who, how much, when.</summary>
    public readonly List<Tuple<string, int, DateTime>> Scores = new List<Tuple<string, int, DateTime>>();
    /// <summary>Every promo form sent: name and e-mail.</summary>
    public readonly List<Tuple<string, string>> Promos = new List<Tuple<string, string>>();
    public int Port { get; private set; }

    public static void Main(string[] args)
    {
        using (GameServer s = Start(args.Length > 0 ? int.Parse(args[0]) : 8080))
        {
            Console.WriteLine("game server stand-in on 127.0.0.1:" + s.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    /// <summary>Starts on the port, or on a free one when it is 0.</summary>
    public static GameServer Start(int port)
    {
        GameServer s = new GameServer();
        for (int tries = 0; ; tries++)
        {
            s.Port = port != 0 ? port : new Random().Next(20000, 60000);
            s.listener.Prefixes.Add("http://127.0.0.1:" + s.Port + "/");
            try { s.listener.Start(); break; }
            catch (HttpListenerException) when (port == 0 && tries < 20) { s = new GameServer(); } // a failed start disposes the listener
        }
        new Thread(s.Serve) { IsBackground = true }.Start();
        return s;
    }

    public void Dispose() { try { listener.Stop(); } catch (ObjectDisposedException) { } }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext c;
            try { c = listener.GetContext(); } catch (Exception) { return; }
            try { Answer(c); } catch (Exception e) { Reply(c, 500, e.Message); }
        }
    }

    void Answer(HttpListenerContext c)
    {
        NameValueCollection q = c.Request.QueryString;
        if (c.Request.HasEntityBody)
        {
            string body = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
            NameValueCollection form = System.Web.HttpUtility.ParseQueryString(body);
            foreach (string k in form.AllKeys) if (k != null) q[k] = form[k];
        }
        string path = c.Request.Url.AbsolutePath;
        lock (gate)
        {
            // Answers plain text, not an asset bundle that Unity could load.
            if (path.StartsWith("/norvavoArcher/") && path.EndsWith(".unity3d")) { Reply(c, 200, "asset bundle placeholder"); return; }
            switch (path)
            {
                case "/GSCommonBoardDev/servercheck.php": Reply(c, 200, "OK"); return;
                case "/GSCommonBoardDev/leaderboard.php":
                    int max = int.TryParse(q["showMax"], out max) ? max : 30;
                    Reply(c, 200, JsonSerializer.Serialize(new { high_scores = Board(q).Take(max).Select(e => new { gs_login = LoginOf(e.Key), score = e.Value }) }));
                    return;
                case "/GSCommonBoardDev/playerRank.php":
                    List<KeyValuePair<string, int>> board = Board(q);
                    int rank = board.FindIndex(e => e.Key == (q["uid"] ?? ""));
                    Reply(c, 200, JsonSerializer.Serialize(new { RANK = rank < 0 ? -1 : rank + 1, SCORE = rank < 0 ? 0 : board[rank].Value }));
                    return;
                case "/leaderboard/scoreManager.php":
                    int value;
                    if (q["action"] != "update" || !int.TryParse(q["value"], out value)) { Reply(c, 400, "bad request"); return; }
                    Scores.Add(Tuple.Create(q["uid"] ?? "", value, DateTime.Now));
                    Reply(c, 200, "OK");
                    return;
                case "/promo/submit.php":
                    Promos.Add(Tuple.Create(q["name"] ?? "", q["email"] ?? ""));
                    Reply(c, 200, "OK");
                    return;
            }
            if (!SignIn(c, path, q)) Reply(c, 404, "not found");
        }
    }

    /// <summary>Each player's total of the scores sent today (daily), this month (monthly) or ever, highest first.</summary>
    List<KeyValuePair<string, int>> Board(NameValueCollection q)
    {
        DateTime now = DateTime.Now;
        IEnumerable<Tuple<string, int, DateTime>> s = Scores;
        if (q["daily"] == "true") s = s.Where(x => x.Item3.Date == now.Date);
        else if (q["monthly"] == "true") s = s.Where(x => x.Item3.Year == now.Year && x.Item3.Month == now.Month);
        return s.GroupBy(x => x.Item1).Select(g => new KeyValuePair<string, int>(g.Key, g.Sum(x => x.Item2)))
            .OrderByDescending(e => e.Value).ThenBy(e => e.Key, StringComparer.Ordinal).ToList();
    }

    static void Reply(HttpListenerContext c, int status, string text)
    {
        byte[] b = Encoding.UTF8.GetBytes(text);
        c.Response.StatusCode = status;
        c.Response.ContentLength64 = b.Length;
        c.Response.OutputStream.Write(b, 0, b.Length);
        c.Response.Close();
    }
}
