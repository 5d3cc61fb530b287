/*
 * Runs the Tutorial_Level with timed command scripts and checks the show output for damage
 * overlays, the crouch button's texture and the wave label. Each Run starts a new host process, so
 * every timing counts from that script's load.
 */
using Xunit;

/// <summary>The Tutorial_Level's waves: one archer, then an archer and an axeman. The first archer's first arrow
/// reaches the hero about 11.8 s in.</summary>
public class EnemyTests
{
    [Fact]
    public void AnArchersArrowHurtsTheStandingHeroButNotTheCrouchingOne()
    {
        string standing = HostRun.After(HostRun.Run("load Tutorial_Level;wait 11.8;show"), "show");
        Assert.Contains("): m_ArrowDamage", standing);
        Assert.Contains("): m_BloodSplatter", standing);
        // Crouching at 4 s leaves the crouch button on its get-up texture at 11.7 s (4 + 7.7), and
        // no arrow damage texture shows then.
        string crouching = HostRun.After(HostRun.Run("load Tutorial_Level;wait 4;tap CrouchButton;wait 7.7;show"), "show");
        Assert.Contains("): GetUp_btnTexture", crouching);
        Assert.DoesNotContain("m_ArrowDamage", crouching);
    }

    [Fact]
    public void TheNextWaveComesOnlyWhenTheLastOneIsDead()
    {
        string alive = HostRun.After(HostRun.Run("load Tutorial_Level;wait 17;show"), "show");
        Assert.DoesNotContain("\"Wave 2\"", alive);
        // This drag is the same headshot aim as in the level tests, so one arrow kills the only
        // archer of wave 1.
        string killed = HostRun.After(HostRun.Run("load Tutorial_Level;wait 8;drag 640 400 593 398;wait 1;tap FireButton;wait 7;show"), "show");
        Assert.Contains("gui Label (x:320, y:512, w:640, h:200) \"Wave 2\"", killed);
    }

    [Fact]
    public void AnAxemansAxesShowTheAxeOverlay()
    {
        string output = HostRun.Run("load Tutorial_Level;wait 8;drag 640 400 593 398;wait 1;tap FireButton;wait 13.3;show;wait 0.3;show;wait 0.3;show");
        Assert.Contains("): m_AxeDamage", output);
    }
}
