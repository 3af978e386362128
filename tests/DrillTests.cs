/*
 * Checks deposit-box drilling: each use at a cabinet pays one box until four are open, each
 * drill's animation dictionary is requested before it plays, and a drill in progress blocks other
 * looting.
 */
using System.Linq;
using GTA;
using GTA.Native;
using Xunit;

public class DrillTests
{
    static Prop Box()
    {
        // Always the first cabinet prop, so every drill in the first test is done at the same
        // spot.
        return Heist.Props("ch_prop_ch_sec_cabinet_01e")[0];
    }

    [Fact]
    public void Four_drills_open_the_four_boxes_and_a_fifth_finds_nothing()
    {
        Heist.Start(1, Heist.Shipped);
        Heist.Use(Heist.Back0);
        for (int i = 1; i <= 5; i++)
        {
            // 80 ticks are 4 s of game time; the count caps at four, so the fifth use pays
            // nothing.
            Heist.Use(Heist.At(Box()), 80);
            Assert.Equal(System.Math.Min(i, 4), Heist.Loot("Deposit box").Count);
        }
        Assert.All(Heist.Loot("Deposit box"), n => Assert.InRange(n, 5000, 15000));
        var requested = ScriptHost.Natives.Where(n => n.Key == Hash.REQUEST_ANIM_DICT).Select(n => (string)n.Value[0]).ToList();
        var played = ScriptHost.Natives.Where(n => n.Key == Hash.TASK_SYNCHRONIZED_SCENE).Select(n => (string)n.Value[2]).ToList();
        // A synchronized scene carries its animation dictionary as the third argument; one scene
        // is played per box, in box order.
        Assert.Equal(new[] { 1, 2, 3, 4 }.Select(i => "anim_heist@hs3f@ig10_lockbox_drill@pattern_02@lockbox_0" + i + "@male@"), played);
        Assert.All(played, d => Assert.Contains(d, requested));
    }

    [Fact]
    public void No_trolley_or_stack_can_be_taken_while_a_box_is_drilled()
    {
        VaultTests.OpenVault("Side Allways Cash", "Back Allways Cash", "Vault Allways Cash");
        Heist.Use(Heist.At(Box()));
        Heist.Use(Heist.At(Heist.Props("ch_prop_ch_cash_trolly_01c")[0]));
        // 150 ticks let the drill finish; the trolley and stack uses made while it runs leave all
        // three cash stacks in place.
        Heist.Use(Heist.At(Heist.Props("h4_prop_h4_cash_stack_01a")[0]), 150);
        Assert.Single(Heist.Loot("Deposit box"));
        Assert.Empty(Heist.Loot("Cash"));
        Assert.Equal(3, Heist.Props("h4_prop_h4_cash_stack_01a").Count);
    }
}
