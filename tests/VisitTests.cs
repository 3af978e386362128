/*
 * Checks entering and leaving a bank: a front or back entry teleports the player into the loaded
 * interior, the settings decide the stacks and civilians, leaving or aborting removes every
 * spawned entity and blip, and a new entry needs five seconds after leaving.
 */
using System.Linq;
using GTA;
using Xunit;

public class VisitTests
{
    [Fact]
    public void Abort_leaves_nothing_that_the_script_spawned()
    {
        Heist.Start(1, Heist.Shipped);
        Heist.Use(Heist.Fronts[0]);
        // A front visit spawns over 100 entities, all removed by Abort except the player's ped.
        Assert.True(ScriptHost.Entities.Count > 100);
        ScriptHost.Abort();
        Assert.Equal(new Entity[] { ScriptHost.Player.Character }, ScriptHost.Entities);
        Assert.Empty(ScriptHost.Blips);
    }

    [Fact]
    public void Front_door_visit_builds_the_bank_and_leaving_takes_it_away()
    {
        Heist.Start(1, Heist.Shipped);
        Heist.Use(Heist.Fronts[0]);
        Assert.Equal(Heist.InFront, ScriptHost.Player.Character.Position);
        Assert.True(ScriptHost.NorthYankton);
        Assert.Contains("prologue06_int", ScriptHost.Ipls);
        Assert.Single(Heist.Props("ba_prop_battle_secpanel"));
        Assert.Single(Heist.Peds("s_m_m_security_01"));
        Assert.Single(Heist.Blips("Vault Terminal"));
        // Using the entry spot again leaves through the front door that was used.
        Heist.Use(Heist.InFront);
        Assert.Equal(Heist.Fronts[0], ScriptHost.Player.Character.Position);
        Assert.False(ScriptHost.NorthYankton);
        Assert.Empty(ScriptHost.Ipls);
        Assert.Single(ScriptHost.Entities);
        Assert.Empty(ScriptHost.Blips);
    }

    [Fact]
    public void A_new_entry_waits_five_seconds_after_leaving()
    {
        Heist.Start(1, Heist.Shipped);
        Heist.Use(Heist.Fronts[0]);
        Heist.Use(Heist.InFront);
        // Only 50 ms after leaving, the entry is refused.
        Heist.Use(Heist.Fronts[0]);
        Assert.False(Heist.Inside);
        // 100 ticks are 5 s of game time.
        ScriptHost.Tick(100);
        Heist.Use(Heist.Fronts[0]);
        Assert.True(Heist.Inside);
    }

    [Fact]
    public void Back_door_entry_starts_the_heist()
    {
        Heist.Start(1, Heist.Shipped);
        Heist.Use(Heist.Back0);
        Assert.Equal(Heist.InBack, ScriptHost.Player.Character.Position);
        // A back entry shows the cameras warning and starts the suspense music.
        Assert.Contains(ScriptHost.Record, r => r.StartsWith("help: ~r~Security cameras"));
        Assert.Contains("music: HEI4_FIN_SUSPENSE_LOW", ScriptHost.Record);
    }

    [Fact]
    public void Settings_decide_the_stacks_and_the_civilians()
    {
        Heist.Start(1, "Side Allways Gold", "Back Allways Cash");
        Heist.Use(Heist.Fronts[0]);
        Assert.Single(Heist.Props("h4_prop_h4_gold_stack_01a"));
        Assert.Single(Heist.Blips("Gold"));
        Assert.Equal(2, Heist.Props("h4_prop_h4_cash_stack_01a").Count);
        Assert.Equal(2, Heist.Blips("Cash").Count);
        // Without Spawn Civilians three peds exist, the player's and the guard among them.
        Assert.Equal(3, ScriptHost.Entities.OfType<Ped>().Count());
        // Start resets the world before the second set of settings.
        Heist.Start(1, "Side Allways Cash", "Back Allways Gold", "Spawn Civilians");
        Heist.Use(Heist.Fronts[0]);
        Assert.Single(Heist.Blips("Cash"));
        Assert.Equal(2, Heist.Blips("Gold").Count);
        Assert.True(ScriptHost.Entities.OfType<Ped>().Count() > 3);
    }
}
