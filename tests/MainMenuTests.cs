/*
 * Drives the main menu and its settings, controls, credits, achievements and share screens from a
 * first start. Positions and values are read from show output and from prefs. After with quit
 * reads the shutdown lines, because Run always appends quit to the script. CreditsY extracts one y
 * coordinate from a credits text line so that two shows can be compared.
 */
using System.Linq;
using Xunit;

public class MainMenuTests
{
    [Fact]
    public void FirstStartGives400CoinsAndStartsAnalyticsAndAdMobAndQuittingEndsThem()
    {
        string output = HostRun.Run("frames 10;show;prefs");
        // Session end and banner teardown are printed only after quit.
        Assert.Contains("[Flurry] onEndSession", HostRun.After(output, "quit"));
        Assert.Contains("[AdMob] destroyBanner", HostRun.After(output, "quit"));
        Assert.Contains("[Flurry] onStartSession", output);
        Assert.Contains("[AdMob] init", output);
        Assert.DoesNotContain("requestInterstital", output);
        Assert.Contains("coinText @(185,77): 400", HostRun.After(output, "show"));
        Assert.Contains("TotalCoins = 400", HostRun.After(output, "prefs"));
    }
}

public class MenuScreenTests
{
    [Fact]
    public void OptionsFlipMusicAndSoundPrefsBackAndForth()
    {
        string output = HostRun.Run("frames 5;tap SETTINGS;wait 1.5;tap Music;tap Sound;prefs;tap Music;prefs;tap Back_Settings;wait 1.5;show");
        // The first prefs, taken after one tap on each toggle, has both at 0; the last, after a
        // second Music tap, has music back at 1.
        string first = output.Split("> prefs")[1];
        Assert.Contains("music = 0", first);
        Assert.Contains("sound = 0", first);
        Assert.Contains("music = 1", HostRun.After(output, "prefs"));
        Assert.Contains("musicText @(-", HostRun.After(output, "show"));
    }

    [Fact]
    public void ControlsThenBackBringsTheCoinIconBack()
    {
        string output = HostRun.Run("frames 5;tap SETTINGS;wait 1.5;tap ControlsButton;wait 1.5;show;tap Back_Controls;wait 1.5;show");
        // The coin text at (185,77) is absent before Back_Controls, and the last show has it back
        // with 400.
        Assert.DoesNotContain("coinText @(185,77)", output.Substring(0, output.IndexOf("> tap Back_Controls")));
        Assert.Contains("coinText @(185,77): 400", HostRun.After(output, "show"));
    }

    [Fact]
    public void CreditsShowTheTextFileAndScroll()
    {
        string output = HostRun.Run("frames 5;tap SETTINGS;wait 1.5;tap CreditsButton;wait 1;show;wait 1;show");
        string first = output.Substring(output.IndexOf("> show"));
        int y1 = CreditsY(first), y2 = CreditsY(HostRun.After(output, "show"));
        Assert.Contains("Thank you for playing!", first);
        Assert.True(y2 < y1, "credits scroll up: " + y1 + " -> " + y2);
    }

    /// <summary>
    /// Finds the first credits text line and returns the second number inside its parentheses; text
    /// Credits @(640,500) splits to 640,500 and gives 500.
    /// </summary>
    static int CreditsY(string show)
    {
        string line = show.Split('\n').First(l => l.Contains("text Credits @("));
        return int.Parse(line.Split('(', ')')[1].Split(',')[1]);
    }

    [Fact]
    public void AchievementsListTwelveBlocksScrollToTheLastAndJUnlocksFirstBlood()
    {
        // Two upward drags of 780 px, each followed by a 10 s wait, scroll to the last block, and
        // key J sets Firstblood.
        string output = HostRun.Run("frames 5;tap ACHIEVMENTS;wait 1;show;drag 640 790 640 10;wait 10;drag 640 790 640 10;wait 10;show;key J;prefs");
        string before = output.Substring(output.IndexOf("> show"));
        // Title lines are counted only in the first show, before the first drag, and all 12 must
        // be there.
        Assert.Equal(12, before.Substring(0, before.IndexOf("> drag")).Split('\n').Count(l => l.Contains("text title @(")));
        Assert.Contains("title @(494,388): First blood", before);
        Assert.Contains("title @(494,726): Geared up!", HostRun.After(output, "show"));
        Assert.Contains("Firstblood = 1", HostRun.After(output, "prefs"));
    }

    [Fact]
    public void ShareAndInviteOpenTheSharer()
    {
        string output = HostRun.Run("frames 5;tap Fshare;tap Finvite");
        // Both taps print an OpenURL line for the same sharer address.
        Assert.Contains("[OpenURL] https://www.facebook.com/sharer/sharer.php", HostRun.After(output, "tap Fshare"));
        Assert.Contains("[OpenURL] https://www.facebook.com/sharer/sharer.php", HostRun.After(output, "tap Finvite"));
    }
}
