/*
 * Checks the leaderboard screen and the sign-in prompt in front of it. The boards are read from
 * GameServer instances whose scores are seeded over HTTP before the host starts. Each test passes
 * its server's loopback address to Run so the host reads the boards from it. Open taps through to
 * the board and dismisses the prompt with Continue, and the two toggle constants are clicks on the
 * daily and monthly switches.
 */
using System.Net.Http;
using Xunit;

public class LeaderboardTests
{
    const string Open = "frames 5;tap LEADERBOARDS;wait 3;button Continue;wait 3;";
    const string DailyToggle = "click 128 240;", MonthlyToggle = "click 128 328;";

    /// <summary>
    /// Takes uid and score in alternating order, so it needs an even count. Each request is waited
    /// on, so every score is stored before the server is returned.
    /// </summary>
    static GameServer ServerWith(params string[] uidAndScore)
    {
        GameServer s = GameServer.Start(0);
        using (HttpClient c = new HttpClient())
            for (int i = 0; i < uidAndScore.Length; i += 2)
                c.GetStringAsync("http://127.0.0.1:" + s.Port + "/leaderboard/scoreManager.php?action=update&uid=" + uidAndScore[i] + "&value=" + uidAndScore[i + 1]).Wait();
        return s;
    }

    [Fact]
    public void BoardsListTheSentScoresHighestFirst()
    {
        using (GameServer s = ServerWith("alice", "120", "bob", "300", "alice", "250"))
        {
            string output = HostRun.Run(Open + "show;" + MonthlyToggle + "wait 1;show", "127.0.0.1:" + s.Port);
            // This covers everything from the first show, which is the board shown before any
            // toggle. Its rows must read rank, uid, score, with the first uid's two scores summed
            // to 370 (120 + 250) and ranked above 300.
            string daily = output.Substring(output.IndexOf("> show"));
            Assert.Matches("\"1\"\\s+gui Label [^\\n]*\"alice\"\\s+gui Label [^\\n]*\"370\"[\\s\\S]*\"2\"\\s+gui Label [^\\n]*\"bob\"\\s+gui Label [^\\n]*\"300\"", daily);
            // After picks the last show, the one taken after the monthly toggle.
            Assert.Contains("\"alice\"", HostRun.After(output, "show"));
        }
    }

    [Fact]
    public void AnEmptyBoardListsNoRowsAndNoRank()
    {
        using (GameServer s = ServerWith())
        {
            string show = HostRun.After(HostRun.Run(Open + DailyToggle + "wait 1;show", "127.0.0.1:" + s.Port), "show");
            Assert.Contains("\"LEADERBOARDS\"", show);
            // No label in the row column at x 166 means no rows, and exactly two dash labels are
            // expected.
            Assert.DoesNotContain("gui Label (x:166", show);
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(show, "\"--\"").Count);
        }
    }

    [Fact]
    public void ThePlayersRankShowsWhenRankedAndDashesWhenNot()
    {
        using (GameServer ranked = ServerWith("", "90", "bob", "300"), unranked = ServerWith("bob", "300"))
        {
            string rankedShow = HostRun.After(HostRun.Run(Open + DailyToggle + "wait 1;show", "127.0.0.1:" + ranked.Port), "show");
            // The row at x 845 is the player's own entry, ranked 2 with 90 behind the 300 score.
            Assert.Matches("gui Label \\(x:845[^\\n]*\"2\"\\s+gui Label [^\\n]*\\s+gui Label [^\\n]*\"90\"", rankedShow);
            string unrankedShow = HostRun.After(HostRun.Run(Open + DailyToggle + "wait 1;show", "127.0.0.1:" + unranked.Port), "show");
            Assert.Matches("gui Label \\(x:845[^\\n]*\"--\"", unrankedShow);
        }
    }

    [Fact]
    public void WithoutAServerItSaysNotConnectedAndOkClosesIt()
    {
        // With no server argument the popup appears. It must still show in the output after OK,
        // and only the last show, 3 s later, has it gone and the 400 coins back.
        string output = HostRun.Run("frames 5;tap LEADERBOARDS;wait 3;show;button OK;frames 2;show;wait 3;show");
        Assert.Contains("\"Not Connected To Internet\"", output.Substring(output.IndexOf("> show")));
        Assert.Contains("\"Not Connected To Internet\"", output.Substring(output.IndexOf("> frames 2")));
        string after = HostRun.After(output, "show");
        Assert.DoesNotContain("Not Connected", after);
        Assert.Contains("coinText @(185,77): 400", after);
    }
}

public class SignedInLeaderboardTests
{
    [Fact]
    public void LogInOnThePromptOpensTheSignInScene()
    {
        using (GameServer s = GameServer.Start(0))
        {
            // LogIn on the prompt switches the scene to GSlogin.
            string output = HostRun.Run("frames 5;tap LEADERBOARDS;wait 3;button LogIn;frames 3;show", "127.0.0.1:" + s.Port);
            Assert.Contains("scene: GSlogin", HostRun.After(output, "show"));
        }
    }

    [Fact]
    public void ASignedInPlayerSeesTheBoardWithoutThePromptAndTheirRank()
    {
        using (GameServer s = GameServer.Start(0))
        {
            s.Users.Add(new GameServer.User { Email = "bob@example.com", Name = "Bob", Password = "secret", Token = "tok1" });
            // Scores are token, value and time tuples. The year-old 1000 must not count on either
            // board, so the player ranks 2 with 500, behind 900.
            s.Scores.Add(System.Tuple.Create("tok1", 500, System.DateTime.Now));
            s.Scores.Add(System.Tuple.Create("tok1", 1000, System.DateTime.Now.AddYears(-1)));
            s.Scores.Add(System.Tuple.Create("other", 900, System.DateTime.Now));
            string output = HostRun.Run("load GSlogin;frames 3;click 640 392;frames 3;click 747 415;type bob@example.com;click 747 485;type secret;click 769 635;wait 3;"
                + "click 640 694;frames 5;wait 1;tap LEADERBOARDS;wait 3;show;click 128 240;wait 1;show", "127.0.0.1:" + s.Port);
            // Segment [1] is the first show, taken before the toggle click, and the last show
            // comes after it; both must place the player second.
            Assert.Matches("gui Label \\(x:84\\d[^\\n]*\"2\"\\s+gui Label [^\\n]*\"Bob\"\\s+gui Label [^\\n]*\"500\"", output.Split("> show")[1]);
            string show = HostRun.After(output, "show");
            Assert.DoesNotContain("LogIn To Get", show);
            // The score label's x must lie between 1000 and 1279, inside the 1280-wide screen.
            Assert.Matches("gui Label \\(x:84\\d[^\\n]*\"2\"\\s+gui Label [^\\n]*\"Bob\"\\s+gui Label \\(x:1(?:[01]\\d|2[0-7])\\d,[^\\n]*\"500\"", show);
            Assert.Matches("\"1\"\\s+gui Label [^\\n]*\"other\"[\\s\\S]*\"2\"\\s+gui Label [^\\n]*\"Bob\"", show);
        }
    }
}
