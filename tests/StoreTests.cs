/*
 * Buys items in the armoury store and the coin shop, checking coin totals and counts in prefs and
 * the screen in show. Every run starts from 400 coins, so a price shows as the drop from 400.
 * Repeat builds long scripts by concatenating one command string a set number of times.
 * CoinShopTests share one GameServer through the class fixture, so the free-coins email reaches
 * its promo list.
 */
using System.Linq;
using Xunit;

public class StoreTests
{
    const string ToWeapons = "frames 5;tap STORE;wait 1;tap weaponsButton;wait 1.5;";

    /// <summary>
    /// Repeat("tap A;", 2) gives tap A;tap A;.
    /// </summary>
    static string Repeat(string commands, int times) { return string.Concat(Enumerable.Repeat(commands, times)); }

    [Fact]
    public void APowerUpTappedTwiceCostsItsPriceAndCountsOne()
    {
        string output = HostRun.Run(ToWeapons + "tap explosiveTipButton;wait 0.5;tap explosiveTipButton;wait 1;prefs;show;tap backToArmour;wait 1.5;tap backToArmour;wait 2;show");
        string prefs = HostRun.After(output, "prefs");
        // 400 less 250 means the explosive tip costs 150, and the two taps count only one.
        Assert.Contains("TotalCoins = 250", prefs);
        Assert.Contains("explosiveTipCount = 1", prefs);
        Assert.Contains("text explosiveTipCount", output);
        Assert.Contains("text coinsText @(1185,72): 250", output.Split("> show")[1]);
        // Two backToArmour taps step back out to the main menu.
        Assert.Contains("scene: MainMenu", HostRun.After(output, "show"));
    }

    [Fact]
    public void TheCharacterButtonsSwapAndBackFromUpgradesReturnsToTheMenu()
    {
        string output = HostRun.Run("frames 5;tap STORE;wait 1;tap characterRana;wait 1;tap characterRajni;wait 1;tap upgradeButton;wait 1.5;show;tap backToArmour;wait 1.5;tap backToArmour;wait 2;show");
        // The Rana tap prints no host: line, while the Rajni tap prints changed tex.
        Assert.DoesNotContain("host:", HostRun.After(output, "tap characterRana"));
        Assert.Contains("changed tex", HostRun.After(output, "tap characterRajni"));
        Assert.Contains("text coinsText @(1185,72): 400", output.Split("> show")[1]);
        Assert.DoesNotContain("host:", output.Substring(output.IndexOf("> tap backToArmour")));
        Assert.Contains("scene: MainMenu", HostRun.After(output, "show"));
    }

    [Fact]
    public void TooFewCoinsBuysNothingAndShowsTheMessage()
    {
        string output = HostRun.Run(ToWeapons + "tap catapultButton;wait 0.5;tap catapultButton;wait 0.5;prefs;show");
        Assert.Contains("TotalCoins = 400", HostRun.After(output, "prefs"));
        // The catapult costs more than the 400 held, so the coins stay and no count pref is
        // written.
        Assert.DoesNotContain("catapultCount =", HostRun.After(output, "prefs"));
        Assert.Contains("text NoCoinsMsg", HostRun.After(output, "show"));
    }

    [Fact]
    public void ACountStopsAt99()
    {
        // 190 share taps on the free-coins page earn coins, and loading MainMenu leaves that page
        // for the store.
        string earn = "frames 5;tap TotalCoinsIcon;wait 1;tap freecoins;wait 1;" + Repeat("tap FBSHARE;wait 1;", 190) + "load MainMenu;frames 3;";
        // 101 taps try to buy two past the cap; the count stays at 99 and the coins end at exactly
        // 0.
        string output = HostRun.Run(earn + "tap STORE;wait 1;tap weaponsButton;wait 1.5;" + Repeat("tap rapidFireButton;", 101) + "prefs");
        string prefs = HostRun.After(output, "prefs");
        Assert.Contains("rapidFireCount = 99", prefs);
        Assert.Contains("TotalCoins = 0", prefs);
    }
}

public class CoinShopTests : IClassFixture<ServerFixture>
{
    readonly ServerFixture fixture;
    public CoinShopTests(ServerFixture fixture) { this.fixture = fixture; }

    [Fact]
    public void PacksStayUnpaidAndFreeCoinsPayThenBackReturns()
    {
        string output = HostRun.Run("frames 5;tap TotalCoinsIcon;wait 1;tap pouchOfCoins;wait 1;tap pouchOfCoins;wait 1;prefs;"
            + "tap freecoins;wait 1;tap FBSHARE;wait 1;tap Textbox;type me@example.com;wait 1;tap submit;wait 3;prefs;"
            + "tap backButton;wait 1;tap backButton;wait 1;show", fixture.Address);
        Assert.Contains("purchaseProduct pouch_of_coins: not paid", output);
        Assert.Contains("TotalCoins = 400", output.Split("> prefs")[1]);
        // The unpaid pack leaves 400, and the share plus the email submit raise it to 480.
        Assert.Contains("TotalCoins = 480", HostRun.After(output, "prefs"));
        // Each promo entry holds the submitted email as Item2.
        Assert.Contains(fixture.Server.Promos, p => p.Item2 == "me@example.com");
        Assert.Contains("camera: (0.0, 0.0, -100.0)", HostRun.After(output, "show"));
    }

    [Fact]
    public void TheDownloadRewardIsPaidOnce()
    {
        string output = HostRun.Run("frames 5;tap TotalCoinsIcon;wait 1;tap freecoins;wait 1;tap download;wait 1;tap download;wait 1;prefs");
        // Two download taps give 475, so the 75 reward is paid only for the first.
        Assert.Contains("TotalCoins = 475", HostRun.After(output, "prefs"));
    }

    [Fact]
    public void TheShopOpenedFromTheArmouryGoesBackThere()
    {
        string output = HostRun.Run("frames 5;tap STORE;wait 1;tap coinIcon;wait 1.5;show;tap backButton;wait 1;show");
        // Opened from the store, the shop is inAppScene, and its back button returns to the store.
        Assert.Contains("scene: inAppScene", output.Substring(output.IndexOf("> show")));
        Assert.Contains("scene: store", HostRun.After(output, "show"));
    }
}
