/*
 * Plays the Tutorial_Level and one courtroom level through scripted taps and drags. Coins and
 * arrow counts are checked in prefs, and crosshair textures and camera positions in show. AimBody
 * and AimHead differ only in the drag's end point. BuySpecials buys one explosive-tip and one
 * split-shot arrow before the level loads, and those counts carry into the level run. Splitting
 * the output on a command selects its n-th run, while After selects the last.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The Tutorial_Level: the hero reaches Cover3 about 3 s in; the first archer takes cover at (-6, 0, 24)
/// and stands up to shoot about 9 s in. A drag of 47 px to the left and 2 px down puts the crosshair on its body, 2 px up on its head.</summary>
public class LevelTests
{
    const string AimBody = "load Tutorial_Level;wait 8;drag 640 400 593 402;wait 1;";
    const string AimHead = "load Tutorial_Level;wait 8;drag 640 400 593 398;wait 1;";
    /// <summary>
    /// Each power-up button is tapped twice, the pattern that the store tests show buys exactly
    /// one.
    /// </summary>
    const string BuySpecials = "frames 5;tap STORE;wait 1;tap weaponsButton;wait 1.5;tap explosiveTipButton;wait 0.5;tap explosiveTipButton;wait 0.5;tap splitShotButton;wait 0.5;tap splitShotButton;wait 1;";

    /// <summary>
    /// Returns the first camera coordinate, so camera: (0.4, 1.5, -1.5) gives 0.4; the invariant
    /// culture keeps the dot as the decimal separator.
    /// </summary>
    static float CameraX(string show) { return float.Parse(Regex.Match(show, @"camera: \(([-0-9.]+),").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture); }

    [Fact]
    public void TheHeroRunsToTheFirstCoverAndTheHudComesUp()
    {
        string output = HostRun.Run("load Tutorial_Level;frames 2;show;wait 4;show");
        // intro is the first show, two frames after load, taken before the crosshair exists.
        string intro = output.Split("> show")[1], aim = HostRun.After(output, "show");
        Assert.DoesNotContain("guitexture Crosshair", intro);
        Assert.Contains("camera: (0.4, 1.5, -1.5)", aim);
        Assert.Contains("guitexture Crosshair (x:627, y:388, w:26, h:24): crosshair", aim);
    }

    [Fact]
    public void TwoBodyShotsKillAnArcherAndPayFifty()
    {
        string output = HostRun.Run(AimBody + "tap FireButton;wait 1.5;prefs;show;tap FireButton;wait 1.2;show;prefs");
        Assert.Contains("Collided with Archer's Body", output);
        // The slice between the two prefs runs must hold no coin total, since the first arrow only
        // halves the archer's health.
        Assert.DoesNotContain("TotalCoins", output.Split("> prefs")[1]);
        Assert.Contains("\"health 50%\"", output.Split("> show")[1]);
        Assert.Contains("text EconomyVisual(Clone)", HostRun.After(output, "show"));
        Assert.Contains("TotalCoins = 50", HostRun.After(output, "prefs"));
    }

    [Fact]
    public void AHeadshotKillsWithOneArrowAndPaysSeventyFive()
    {
        string output = HostRun.Run(AimHead + "tap FireButton;wait 1;prefs");
        Assert.Contains("TotalCoins = 75", HostRun.After(output, "prefs"));
    }

    [Fact]
    public void AnArmouredArchersHelmetTakesTheFirstHeadshotAndTheSecondKillsForAHundred()
    {
        // The armoured archer's first headshot pays nothing; only the second pays 100.
        string output = HostRun.Run("load CourtRoom_Lvl05;wait 6;drag 640 400 593 398;wait 0.5;tap FireButton;wait 1.2;prefs;tap FireButton;wait 1.2;prefs");
        Assert.DoesNotContain("TotalCoins", output.Split("> prefs")[1]);
        Assert.Contains("TotalCoins = 100", HostRun.After(output, "prefs"));
    }

    [Fact]
    public void SwapCyclesTheArrowsWithStockAndASpecialShotSpendsOne()
    {
        // Swap cycles explosive, then split shot, then regular. The shot fired in between spends
        // the only explosive tip, so its count drops to 0 while split shot stays at 1.
        string output = HostRun.Run(BuySpecials + "load Tutorial_Level;wait 4;tap SwapButton;frames 2;show;tap FireButton;wait 1.5;prefs;tap SwapButton;frames 2;show;tap SwapButton;frames 2;show");
        string[] shows = output.Split("> show");
        Assert.Contains("): ExplosiveCrossHair", shows[1]);
        Assert.Contains("explosiveTipCount = 0", HostRun.After(output, "prefs"));
        Assert.Contains("splitShotCount = 1", HostRun.After(output, "prefs"));
        Assert.Contains("): SplitShotCrossHair", shows[2]);
        Assert.Contains("): crosshair", shows[3]);
    }

    [Fact]
    public void AnExplosiveArrowKillsWithOneBodyShotAndTheLastOneGoesBackToRegular()
    {
        string output = HostRun.Run(BuySpecials + "load Tutorial_Level;wait 3;tap SwapButton;wait 5;drag 640 400 593 400;wait 1;tap FireButton;wait 2;prefs;show;tap FireButton;wait 2;prefs");
        // first covers everything up to the last fire, including the explosive kill and its coins,
        // which may read 100 or 125.
        string first = output.Substring(0, output.LastIndexOf("> tap FireButton"));
        Assert.Contains("Explosion(Clone) Collided with Archer's Body", first);
        Assert.Matches("TotalCoins = (100|125)", first);
        Assert.Contains("): crosshair", HostRun.After(output, "show"));
        Assert.Contains("explosiveTipCount = 0", HostRun.After(output, "prefs"));
        // No explosion follows the last fire, since the only explosive tip is spent.
        Assert.DoesNotContain("Explosion(Clone)", output.Substring(output.LastIndexOf("> tap FireButton")));
    }

    [Fact]
    public void TheHeroRunsRightAndLeftCrouchesGetsUpAndZooms()
    {
        string output = HostRun.Run("load Tutorial_Level;wait 4;tap RightButton;wait 2;show;tap CrouchButton;wait 1;show;tap CrouchButton;wait 1;show;tap ZoomButton;wait 1;show;tap LeftButton;wait 2;show");
        string[] shows = output.Split("> show");
        // Running right puts the camera x between 3.5 and 5.5, and running left later brings it
        // back between 0 and 2.
        Assert.InRange(CameraX(shows[1]), 3.5f, 5.5f);
        Assert.Contains("guitexture CrouchButton (x:870, y:640, w:128, h:120): GetUp_btnTexture", shows[2]);
        Assert.Contains("guitexture CrouchButton (x:870, y:640, w:128, h:120): Crouch_btnTexture", shows[3]);
        // Zoom is checked only as a change in the whole camera line between the third and fourth
        // shows.
        Assert.NotEqual(Regex.Match(shows[3], "camera: .*").Value, Regex.Match(shows[4], "camera: .*").Value);
        Assert.InRange(CameraX(shows[5]), 0f, 2f);
    }
}
