/*
 * Drives the vault terminal's puzzle with the frontend controls and checks that solving it opens
 * the vault door with the trolleys the settings choose, that cancelling leaves it shut, and that
 * an opened vault stays open on a later entry. The shared cursor tracks the selected slot, so
 * OpenVault resets it before picking.
 */
using System;
using GTA;
using Xunit;

public class VaultTests
{
    /// <summary>
    /// Selected slot of the puzzle: its column is slot % 2 and its row slot / 2, starting at slot
    /// 0.
    /// </summary>
    static int cursor;

    static void Key(Control c)
    {
        ScriptHost.Press(c);
        ScriptHost.Tick();
    }

    static void Pick(int slot)
    {
        // Moves to the column first, then the row, one key and one tick a step, then accepts; from
        // slot 0, Pick(5) presses Right once and Down twice.
        for (; cursor % 2 < slot % 2; cursor++) Key(Control.FrontendRight);
        for (; cursor % 2 > slot % 2; cursor--) Key(Control.FrontendLeft);
        for (; cursor / 2 < slot / 2; cursor += 2) Key(Control.FrontendDown);
        for (; cursor / 2 > slot / 2; cursor -= 2) Key(Control.FrontendUp);
        Key(Control.FrontendAccept);
    }

    // Enters by the back door, kills the guard, and sorts resethack's pieces by the controls.
    public static void OpenVault(params string[] settings)
    {
        Heist.Start(1, settings);
        Heist.Use(Heist.Back0);
        ScriptHost.Kill("s_m_m_security_01");
        Heist.Use(Heist.At(Heist.Props("ba_prop_battle_secpanel")[0]));
        // Each pass swaps the slot holding piece t with slot t, so piece t ends in slot t. For t =
        // 0 the piece sits in slot 2, slots 2 and 0 are picked and the array becomes {0, 4, 1, 2,
        // 3, 6, 7, 5}; six swaps sort it.
        int[] pieces = { 1, 4, 0, 2, 3, 6, 7, 5 };
        cursor = 0;
        for (int t = 0; t < 8; t++)
        {
            int j = Array.IndexOf(pieces, t);
            if (j != t)
            {
                // No trolley exists until the puzzle is solved.
                Assert.Empty(Heist.Props("ch_prop_gold_trolly_01c"));
                Pick(j);
                Pick(t);
                pieces[j] = pieces[t];
                pieces[t] = t;
            }
        }
    }

    static float Door()
    {
        // A Z rotation of -90 is the shut door, 118.7139 the open one.
        return Heist.Props("prop_ld_vault_door")[0].Rotation.Z;
    }

    [Fact]
    public void Solving_the_puzzle_opens_the_vault_with_the_set_trolleys()
    {
        OpenVault("Side Allways Cash", "Back Allways Cash", "Vault Allways Gold");
        Assert.Equal(118.7139f, Door());
        Assert.Equal(2, Heist.Props("ch_prop_gold_trolly_01c").Count);
        Assert.Equal(2, Heist.Blips("Gold").Count);
        Assert.Empty(Heist.Blips("Vault Terminal"));
    }

    [Fact]
    public void Cancelling_leaves_the_vault_shut()
    {
        Heist.Start(1, Heist.Shipped);
        Heist.Use(Heist.Back0);
        Heist.Use(Heist.At(Heist.Props("ba_prop_battle_secpanel")[0]));
        Key(Control.FrontendAccept);
        Assert.Contains(ScriptHost.Natives, n => n.Key == GTA.Native.Hash.DRAW_SPRITE);
        Key(Control.FrontendCancel);
        // Cleared so that only natives from the next five ticks are checked.
        ScriptHost.Natives.Clear();
        ScriptHost.Tick(5);
        Assert.DoesNotContain(ScriptHost.Natives, n => n.Key == GTA.Native.Hash.DRAW_SPRITE);
        Assert.Equal(-90f, Door());
        Assert.Single(Heist.Blips("Vault Terminal"));
        Assert.DoesNotContain(ScriptHost.Entities, e => e.Model.Name.Contains("trolly"));
    }

    [Fact]
    public void A_later_entry_finds_the_vault_open()
    {
        OpenVault("Side Allways Cash", "Back Allways Cash", "Vault Allways Diamonds");
        Heist.Use(Heist.InBack);
        ScriptHost.Tick(100);
        Heist.Use(Heist.Fronts[0]);
        Assert.Equal(118.7139f, Door());
        Assert.Empty(Heist.Blips("Vault Terminal"));
        Assert.Equal(2, Heist.Props("ch_prop_diamond_trolly_01c").Count);
        Assert.Equal(2, Heist.Blips("Diamonds").Count);
    }
}
