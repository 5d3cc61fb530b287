/*
 * Runs the sign-in pages against a fresh GameServer in each test, checking the popup messages and
 * the users the server stores. Register and LogIn are format strings whose one slot is the confirm
 * password and the password respectively. Every OK is followed by a 3 s wait for the server's
 * answer. Open loads GSlogin and clicks past its first page.
 */
using Xunit;

public class SignInTests
{
    // Reference rects of the pages (1280 x 800, the host's screen): the fields, OK, register and reset links.
    const string Open = "load GSlogin;frames 3;click 640 392;frames 3;";
    /// <summary>
    /// The four fields get email, name, password and {0}, so any {0} other than secret gives
    /// unmatched passwords.
    /// </summary>
    const string Register = "click 451 634;frames 3;click 747 340;type bob@example.com;click 747 415;type Bob;click 747 490;type secret;click 747 565;type {0};click 769 635;wait 3;";
    const string LogIn = "click 747 415;type bob@example.com;click 747 485;type {0};click 769 635;wait 3;";

    static string Run(GameServer s, string commands) { return HostRun.Run(commands, "127.0.0.1:" + s.Port); }

    [Fact]
    public void RegisterThenLogInShowsTheGamesAndContinueReturnsToTheMenu()
    {
        using (GameServer s = GameServer.Start(0))
        {
            string output = Run(s, Open + string.Format(Register, "secret") + "show;" + string.Format(LogIn, "secret") + "show;click 640 694;frames 5;show");
            Assert.Contains("\"Successfully Registered\"", output.Split("> show")[1]);
            // Exactly three of the four game names must appear after log-in.
            string games = output.Split("> show")[2];
            Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(games, "\"(Castle Siege|Sky Runner|Jungle Dash|River Raft)\"").Count);
            Assert.Contains("scene: MainMenu", HostRun.After(output, "show"));
            // The server must now hold the registered email with the typed name.
            Assert.Contains(s.Users, u => u.Email == "bob@example.com" && u.Name == "Bob");
        }
    }

    [Fact]
    public void AWrongPasswordIsRefused()
    {
        using (GameServer s = GameServer.Start(0))
        {
            string output = Run(s, Open + string.Format(Register, "secret") + string.Format(LogIn, "nope") + "show");
            string show = HostRun.After(output, "show");
            Assert.Contains("\"Wrong Email ID or Password\"", show);
            Assert.Contains("scene: GSlogin", show);
        }
    }

    [Fact]
    public void RegisteringWithUnmatchedPasswordsOrTwiceFails()
    {
        using (GameServer s = GameServer.Start(0))
        {
            // Each case has its own server, so the second one starts with no users.
            string output = Run(s, Open + string.Format(Register, "other") + "show");
            Assert.Contains("\"Passwords do not match\"", HostRun.After(output, "show"));
            Assert.Empty(s.Users);
        }
        using (GameServer s = GameServer.Start(0))
        {
            // After one registration the register page is opened again and OK is pressed without
            // typing; the server refuses and still holds a single user.
            string output = Run(s, Open + string.Format(Register, "secret") + "click 451 634;frames 3;click 769 635;wait 3;show");
            Assert.Contains("\"E-Mail already registered\"", HostRun.After(output, "show"));
            Assert.Single(s.Users);
        }
    }

    [Fact]
    public void RegisteringAgainAfterAFailedTryClosesTheForm()
    {
        using (GameServer s = GameServer.Start(0))
        {
            // The first try skips the password field at 747 490, so the message asks for a
            // password. The second try fills only that field and succeeds.
            string output = Run(s, Open + "click 451 634;frames 3;click 747 340;type bob@example.com;click 747 415;type Bob;click 747 565;type secret;click 769 635;wait 3;show;"
                + "click 747 490;type secret;click 769 635;wait 3;show");
            Assert.Contains("\"Enter a Password\"", output.Split("> show")[1]);
            string show = HostRun.After(output, "show");
            Assert.Contains("\"Successfully Registered\"", show);
            // The form's terms of service text is gone after success.
            Assert.DoesNotContain("terms of service", show);
        }
    }

    [Fact]
    public void ResettingAnUnknownEmailFailsAndAKnownOneIsSent()
    {
        using (GameServer s = GameServer.Start(0))
        {
            const string reset = "click 767 694;frames 3;click 747 445;type {0};click 769 635;wait 3;show;";
            // The unknown email is tried before any user exists, and the known one only after
            // Register.
            string output = Run(s, Open + string.Format(reset, "nobody@example.com") + "click 416 687;frames 3;" + string.Format(Register, "secret") + string.Format(reset, "bob@example.com"));
            Assert.Contains("\"E-Mail not registered\"", output.Split("> show")[1]);
            Assert.Contains("\"Password Reset Mail Sent\"", output.Split("> show")[2]);
            // After the sent message, the reset field at (447,405) is no longer drawn.
            Assert.DoesNotContain("gui TextField (x:447, y:405", output.Split("> show")[2]);
        }
    }
}
