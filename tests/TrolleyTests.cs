/*
 * Checks the vault trolleys: each pays one gold take between 150000 and 200000 once, a second use
 * of a looted trolley pays nothing, and ending a run leaves no trolley blip.
 */
using System.Linq;
using GTA;
using Xunit;

public class TrolleyTests
{
    [Fact]
    public void Both_trolleys_are_looted_once_each()
    {
        VaultTests.OpenVault("Side Allways Cash", "Back Allways Cash", "Vault Allways Gold");
        // Captured before looting, so the second use of trolleys[0] goes to a looted trolley.
        var trolleys = Heist.Props("ch_prop_gold_trolly_01c");
        Heist.Use(Heist.At(trolleys[0]), 30);
        Assert.Empty(Heist.Loot("Gold"));
        // 30 ticks do not finish a trolley; 61 in all do.
        ScriptHost.Tick(31);
        Assert.Single(Heist.Loot("Gold"));
        Assert.Single(Heist.Blips("Gold"));
        Heist.Use(Heist.At(trolleys[0]), 70);
        Assert.Single(Heist.Loot("Gold"));
        Heist.Use(Heist.At(trolleys[1]), 70);
        var loot = Heist.Loot("Gold");
        Assert.Equal(2, loot.Count);
        Assert.All(loot, n => Assert.InRange(n, 150000, 200000));
        Assert.Empty(Heist.Blips("Gold"));
        // The shown take is the sum of both trolleys, as no stack was taken.
        Assert.Equal("text: Take: $" + loot.Sum(), ScriptHost.Record.Last(r => r.StartsWith("text: ")));
    }

    [Fact]
    public void A_run_that_ends_with_a_trolley_unlooted_leaves_no_trolley_blip()
    {
        VaultTests.OpenVault("Side Allways Cash", "Back Allways Cash", "Vault Allways Diamonds");
        Heist.Use(Heist.InBack);
        // With no wanted level, reaching Far ends the run on the next tick.
        ScriptHost.MovePlayer(Heist.Far);
        ScriptHost.Tick();
        Assert.Single(Heist.Notes("You got away"));
        Assert.Empty(ScriptHost.Blips);
    }
}
