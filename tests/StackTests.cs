/*
 * Checks cash and gold stacks: taking one needs between 115 and 125 ticks, pays an amount in the
 * stack's range and removes its prop and blip, and a taken stack stays gone on a later entry.
 */
using GTA;
using Xunit;

public class StackTests
{
    [Fact]
    public void The_side_stack_and_both_back_stacks_are_taken()
    {
        Heist.Start(1, "Side Allways Cash", "Back Allways Gold");
        Heist.Use(Heist.Back0);
        ScriptHost.Kill("s_m_m_security_01");
        Heist.Use(Heist.At(Heist.Props("h4_prop_h4_cash_stack_01a")[0]), 115);
        Assert.Empty(Heist.Loot("Cash"));
        // 115 ticks (5.75 s) are not enough; 10 more finish the take.
        ScriptHost.Tick(10);
        Assert.InRange(Assert.Single(Heist.Loot("Cash")), 20000, 30000);
        Assert.Empty(Heist.Props("h4_prop_h4_cash_stack_01a"));
        Assert.Empty(Heist.Blips("Cash"));
        // Props(...)[0] is read again for each take, since a taken stack leaves the list.
        Heist.Use(Heist.At(Heist.Props("h4_prop_h4_gold_stack_01a")[0]), 125);
        Heist.Use(Heist.At(Heist.Props("h4_prop_h4_gold_stack_01a")[0]), 125);
        Assert.Equal(2, Heist.Loot("Gold").Count);
        Assert.All(Heist.Loot("Gold"), n => Assert.InRange(n, 30000, 40000));
        Assert.Empty(Heist.Props("h4_prop_h4_gold_stack_01a"));
        Assert.Empty(Heist.Blips("Gold"));
    }

    [Fact]
    public void A_taken_stack_does_not_come_back_on_a_later_entry()
    {
        Heist.Start(1, "Side Allways Gold", "Back Allways Cash");
        Heist.Use(Heist.Back0);
        Heist.Use(Heist.At(Heist.Props("h4_prop_h4_gold_stack_01a")[0]), 125);
        Heist.Use(Heist.InBack);
        // 100 ticks (5 s) pass so that the front entry is allowed.
        ScriptHost.Tick(100);
        Heist.Use(Heist.Fronts[0]);
        Assert.Empty(Heist.Props("h4_prop_h4_gold_stack_01a"));
        Assert.Empty(Heist.Blips("Gold"));
        Assert.Equal(2, Heist.Props("h4_prop_h4_cash_stack_01a").Count);
    }
}
