/*
 * Checks the bank gates, each locked while its FreezePosition is set: three shots at a gate or the
 * jailer's keys unlock it, and an unlocked gate stays unlocked across visits.
 */
using System.Linq;
using GTA;
using GTA.Math;
using Xunit;

public class GateTests
{
    /// <summary>
    /// Gate i is the ith gate prop in entity order; the list is empty while the bank is unloaded.
    /// </summary>
    static Prop Gate(int i)
    {
        return Heist.Props("v_ilev_bk_gate2")[i];
    }

    [Fact]
    public void Three_shots_unlock_a_gate_and_two_do_not()
    {
        Heist.Start(1, Heist.Shipped);
        Heist.Use(Heist.Back0);
        Vector3 g = Gate(0).Position;
        for (int shot = 1; shot <= 3; shot++)
        {
            Assert.True(Gate(0).FreezePosition, "locked before shot " + shot);
            // A shot is applied only on the next tick, so each one is followed by a Tick.
            ScriptHost.Shoot(g);
            ScriptHost.Tick();
        }
        Assert.False(Gate(0).FreezePosition);
        // Shots at gate 0 leave the other gates locked.
        Assert.True(Gate(1).FreezePosition);
    }

    [Fact]
    public void The_keys_unlock_a_gate()
    {
        Heist.Start(1, Heist.Shipped);
        Heist.Use(Heist.Back0);
        Heist.Use(Heist.At(Gate(1)));
        // Using the gate before picking up the keys leaves it locked.
        Assert.True(Gate(1).FreezePosition);
        Heist.Use(Heist.At(Heist.Props("bkr_prop_jailer_keys_01a")[0]));
        Assert.Single(Heist.Props("bkr_prop_jailer_keys_01a"));
        Heist.Use(Heist.At(Gate(1)));
        Assert.False(Gate(1).FreezePosition);
        Assert.Contains(ScriptHost.Natives, n => n.Key == GTA.Native.Hash.TASK_PLAY_ANIM && (string)n.Value[1] == "anim@scripted@heist@ig13_jailor_key_turn@male@");
    }

    [Fact]
    public void An_unlocked_gate_stays_unlocked_on_a_later_entry()
    {
        Heist.Start(1, Heist.Shipped);
        Heist.Use(Heist.Back0);
        for (int shot = 0; shot < 3; shot++)
        {
            ScriptHost.Shoot(Gate(2).Position);
            ScriptHost.Tick();
        }
        // Leaving by the back spot unloads the bank, so no gate props remain; 100 ticks (5 s) then
        // pass before a new entry is allowed.
        Heist.Use(Heist.InBack);
        Assert.Empty(Heist.Props("v_ilev_bk_gate2"));
        ScriptHost.Tick(100);
        Heist.Use(Heist.Fronts[0]);
        Assert.Equal(new[] { true, true, false }, Heist.Props("v_ilev_bk_gate2").Select(p => p.FreezePosition));
    }
}
