/*
 * Walks the campaign map to its level tiles and checks the scene changes and the chapter 2
 * download. The class fixture shares one GameServer across these tests, and only the test whose
 * download must succeed passes its address. The other tests use a listener that never answers, or
 * no server argument at all. A tile loads its level only on a second tap, passing through the
 * loading scene.
 */
using Xunit;

public class MapTests : IClassFixture<ServerFixture>
{
    readonly ServerFixture fixture;
    public MapTests(ServerFixture fixture) { this.fixture = fixture; }

    [Fact]
    public void ATileTappedTwiceLoadsItsLevelThroughTheLoadingScene()
    {
        // The first level1Button tap is undone with backButton before the map is opened again.
        string output = HostRun.Run("frames 5;tap CAMPAIGN;wait 2;show;tap level1Button;wait 1;tap backButton;wait 1;tap level1Button;wait 1;tap LevelSelection_Courtroom_Level1;wait 0.5;tap LevelSelection_Courtroom_Level1;frames 2;show;wait 1;show");
        Assert.Contains("camera: (10000.0, 10001.0, 10000.0)", output);
        // Output from frames 2 on is the loading scene with its tips, and the last show is the
        // level itself with no tips.
        string loading = output.Substring(output.IndexOf("> frames 2"));
        Assert.Contains("scene: loading", loading);
        Assert.Contains("text tips", loading);
        string level = HostRun.After(output, "show");
        Assert.Contains("scene: Tutorial_Level", level);
        Assert.DoesNotContain("text tips", level);
    }

    [Fact]
    public void ALockedTileLoadsNothing()
    {
        string output = HostRun.Run("frames 5;tap CAMPAIGN;wait 2;tap level1Button;wait 1;tap LevelSelection_Courtroom_Level2;wait 0.5;tap LevelSelection_Courtroom_Level2;wait 1;show");
        // A locked tile only prints its lock message, and the scene stays MainMenu.
        Assert.Contains("down on buton namelock1", output);
        Assert.Contains("scene: MainMenu", HostRun.After(output, "show"));
    }

    [Fact]
    public void Chapter2DownloadsFromTheServerThenItsTilesShow()
    {
        // Tapping the chapter 2 tile before level2Button finds no active object; after the
        // download, the same tap prints the lock message.
        string output = HostRun.Run("frames 5;tap CAMPAIGN;wait 2;tap LevelSelection_PalaceGrounds_Level1;tap level2Button;wait 3;show;tap LevelSelection_PalaceGrounds_Level1", fixture.Address);
        Assert.DoesNotContain("ASSET BUNDLE ERROR", output);
        Assert.Contains("no active object named LevelSelection_PalaceGrounds_Level1", output);
        Assert.DoesNotContain("text downloading", HostRun.After(output, "show"));
        Assert.Contains("down on buton namelock6", HostRun.After(output, "tap LevelSelection_PalaceGrounds_Level1"));
    }

    [Fact]
    public void TheChapter2BarShowsWhileTheServerHasNotAnsweredAndTheGameRunsOn()
    {
        // A server that accepts the request and never answers.
        System.Net.Sockets.TcpListener silent = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        silent.Start();
        try
        {
            // The listener never answers, so the download bar is still up after 1 s, yet Back
            // still returns the camera to the menu position.
            string output = HostRun.Run("frames 5;tap CAMPAIGN;wait 2;tap level2Button;wait 1;show;tap backButton;wait 1;show", "127.0.0.1:" + ((System.Net.IPEndPoint)silent.LocalEndpoint).Port);
            Assert.Contains("text downloading", output.Split("> show")[1]);
            Assert.Contains("camera: (0.0, 0.0, -100.0)", HostRun.After(output, "show"));
        }
        finally { silent.Stop(); }
    }

    [Fact]
    public void AFailedChapter2DownloadShowsNoTilesAndBackBringsTheArmouryBack()
    {
        // With no server argument the download errors, the bar goes and no tiles appear. Going
        // back and opening the store then passes through the loading scene.
        string output = HostRun.Run("frames 5;tap CAMPAIGN;wait 2;tap level2Button;wait 3;show;tap LevelSelection_PalaceGrounds_Level1;tap backButton;wait 2;tap STORE;frames 3;show");
        Assert.Contains("ASSET BUNDLE ERROR", output);
        Assert.DoesNotContain("text downloading", output.Split("> show")[1]);
        Assert.Contains("no active object named LevelSelection_PalaceGrounds_Level1", output);
        Assert.Contains("scene: loading", HostRun.After(output, "show"));
    }
}
