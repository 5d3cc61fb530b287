using Xunit;

public class MainMenuTests
{
    [Fact]
    public void FirstStartGives400CoinsAndStartsAnalyticsAndAdMob()
    {
        string output = HostRun.Run("frames 10;show;prefs");
        Assert.Contains("[Flurry] onStartSession", output);
        Assert.Contains("[AdMob] init", output);
        Assert.DoesNotContain("requestInterstital", output);
        Assert.Contains("text coinText: 400", HostRun.After(output, "show"));
        Assert.Contains("TotalCoins = 400", HostRun.After(output, "prefs"));
    }
}
