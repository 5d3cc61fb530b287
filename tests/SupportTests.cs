/*
 * Drives the game host with scripted command strings and checks its text output. SupportTests buys
 * support powers with free-share coins, checks that they clear waves and are spent, and plays the
 * siege tutorial to victory. LevelEndTests, which shares one ServerFixture, checks the victory
 * scorecard, the saved prefs, the score sent to the server and the unlocked next level, and then
 * defeat at no health.
 */
using System.Linq;
using Xunit;

/// <summary>The support powers and the siege levels. Coins for the powers come from the coin shop's free share.</summary>
public class SupportTests
{
    /// <summary>
    /// Builds a purchase script: one FBSHARE tap per share on the free-coins screen, then the
    /// weapons tab of the store, where the button is tapped twice. For example, Buy(2,
    /// "reginoffireButton") shares twice.
    /// </summary>
    static string Buy(int shares, string button)
    {
        return "frames 5;tap TotalCoinsIcon;wait 1;tap freecoins;wait 1;" + string.Concat(Enumerable.Repeat("tap FBSHARE;wait 1;", shares))
            + "load MainMenu;frames 3;tap STORE;wait 1;tap weaponsButton;wait 1.5;tap " + button + ";wait 0.5;tap " + button + ";wait 1;";
    }

    [Fact]
    public void TheCatapultStrikeKillsTheArcherAtTheMarkerAndSpendsOne()
    {
        // The drag aims the catapult marker, and the 8.6 s wait lets the strike land before show.
        // A stock of zero afterwards means the bought catapult was used.
        string output = HostRun.Run(Buy(6, "catapultButton") + "load Tutorial_Level;wait 10;tap CatapultButton;wait 1;drag 640 400 620 333;wait 1;tap FireButton;wait 8.6;show;prefs");
        Assert.Contains("catapultCount = 0", HostRun.After(output, "prefs"));
        Assert.Contains("\"Wave 2\"", HostRun.After(output, "show"));
    }

    [Fact]
    public void RainOfArrowsNeedsStockThenKillsTheWaveAndSpendsOne()
    {
        // With nothing bought, tapping the power still leaves the crosshair on screen.
        string none = HostRun.After(HostRun.Run("load Tutorial_Level;wait 8;tap RainOfArrowsButton;wait 1;show"), "show");
        Assert.Contains("guitexture Crosshair", none);
        string output = HostRun.Run(Buy(2, "reginoffireButton") + "load Tutorial_Level;wait 8;tap RainOfArrowsButton;wait 1;show;wait 8.5;show;prefs");
        // Index 1 is the text between the first and second "> show", which is the screen just
        // after the power was used with stock.
        Assert.DoesNotContain("guitexture Crosshair", output.Split("> show")[1]);
        Assert.Contains("\"Wave 2\"", HostRun.After(output, "show"));
        Assert.Contains("reginofFireCount = 0", HostRun.After(output, "prefs"));
    }

    [Fact]
    public void TheParticleRainOfArrowsKillsTheWholeWave()
    {
        string output = HostRun.Run(Buy(2, "reginoffireButton") + "load PalaceGrounds_Lvl01;wait 8;tap RainOfArrowsButton;wait 10;show");
        Assert.Contains("\"Wave 2\"", HostRun.After(output, "show"));
    }

    [Fact]
    public void TheSiegeTutorialPausesUntilContinueAndDestroyingTheCatapultWins()
    {
        string output = HostRun.Run("load PalaceGrounds_Lvl04;wait 5;show;button Continue;wait 4;drag 640 400 590 400;wait 1;"
            + string.Concat(Enumerable.Repeat("tap FireButton;wait 0.8;", 11)) + "wait 6;prefs");
        // The first show runs before "button Continue", so it captures the paused tutorial with
        // its fixed camera and its heading text.
        string paused = output.Split("> show")[1];
        Assert.Contains("camera: (0.0, 1.5, -6.9)", paused);
        Assert.Contains("\"Destroying Catapults\"", paused);
        Assert.Contains("[Flurry] logEvent Total_Victory_Count", output);
        Assert.Contains("TotalCoins = 575", HostRun.After(output, "prefs"));
    }
}

/// <summary>The end of a level: victory after the last wave, defeat at no health, and the map afterwards.</summary>
public class LevelEndTests : IClassFixture<ServerFixture>
{
    /// <summary>
    /// The fixture is shared across the class. Its Address points the game at the test server, and
    /// its Scores list records submitted scores.
    /// </summary>
    readonly ServerFixture fixture;
    public LevelEndTests(ServerFixture fixture) { this.fixture = fixture; }

    /// <summary>
    /// Buys rain of arrows, fires one aimed shot for the headshot, then uses the power to end the
    /// wave, and ends on the scorecard show.
    /// </summary>
    const string Win = "frames 5;tap TotalCoinsIcon;wait 1;tap freecoins;wait 1;tap FBSHARE;wait 1;tap FBSHARE;wait 1;load MainMenu;frames 3;"
        + "tap STORE;wait 1;tap weaponsButton;wait 1.5;tap reginoffireButton;wait 0.5;tap reginoffireButton;wait 1;"
        + "load Tutorial_Level;wait 8;drag 640 400 593 398;wait 1;tap FireButton;wait 12;tap RainOfArrowsButton;wait 12;show;";

    [Fact]
    public void AWonLevelShowsTheScorecardKeepsAndSendsTheScoreAndOpensTheNextLevel()
    {
        string output = HostRun.Run(Win + "prefs;button Continue;wait 2;tap CAMPAIGN;wait 2;tap level1Button;wait 1;show;tap LevelSelection_Courtroom_Level2", fixture.Address);
        string card = output.Split("> show")[1], prefs = HostRun.After(output, "prefs");
        Assert.Contains("\"Headshots: 1\"", card);
        Assert.Contains("\"Continue\"", card);
        Assert.Contains("HeadShots = 1", prefs);
        Assert.Contains("CourtRoom_Lvl01 = 1", prefs);
        Assert.Contains("Tutorial_LevelMedalRating = 3", prefs);
        // Each recorded score is a tuple, and one with Item2 equal to 1 must have arrived.
        Assert.Contains(fixture.Server.Scores, s => s.Item2 == 1);
        string map = HostRun.After(output, "show");
        Assert.Matches(@"text Time @\([-0-9]+,[-0-9]+\): 00:[0-9]{2}", map);
        Assert.Contains("down on buton nameLevelSelection_Courtroom_Level2", HostRun.After(output, "tap LevelSelection_Courtroom_Level2"));
    }

    [Fact]
    public void AtNoHealthTheHeroIsDefeatedAndTheScreenLeadsBackToTheMenu()
    {
        // Waiting 150 s without acting lets the hero reach no health. The first show segment holds
        // the defeat screen.
        string output = HostRun.Run("load Tutorial_Level;wait 150;show;tap MainMenuButton;wait 2;show");
        Assert.Contains("guitext DefeatedScreen: DEFEATED", output.Split("> show")[1]);
        Assert.Contains("[Flurry] logEvent Total_Defeats_Count", output);
        Assert.Contains("Sending daily data failed", output);
        Assert.Contains("scene: MainMenu", HostRun.After(output, "show"));
    }
}
