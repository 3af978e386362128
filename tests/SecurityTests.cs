/*
 * Checks the alarms and the loud path: a shot inside alerts the bank at once, a camera that sees
 * the player alerts it after about ten seconds unless its guard is dead or the camera was shot,
 * and a loud run ends with wanted level 4, police at the front and the take paid once the wanted
 * level drops.
 */
using System.Linq;
using GTA;
using GTA.Math;
using Xunit;

public class SecurityTests
{
    /// <summary>
    /// Floor spot below the first camera; the camera itself is shot at the same X and Y, 85.6961
    /// high.
    /// </summary>
    static readonly Vector3 UnderCamera1 = new Vector3(5315.504f, -5182.486f, 83.52f);

    /// <summary>
    /// Bank 0 gets one locked police car with two cops at its front door, bank 2 none.
    /// </summary>
    [Theory]
    [InlineData(0, 1)]
    [InlineData(2, 0)]
    public void Loud_robbery_calls_the_police_and_the_getaway_pays(int bank, int cars)
    {
        Heist.Start(1, "Side Allways Cash", "Back Allways Cash", "Spawn Civilians");
        Heist.Use(Heist.Fronts[bank]);
        ScriptHost.Shoot(new Vector3(5313f, -5210f, 84f));
        ScriptHost.Tick();
        Assert.Contains("Bank alerted.", Heist.Notes(""));
        Assert.Equal("fight", Heist.Peds("s_m_m_security_01")[0].Task.Last);
        // Civilians are the peds whose model starts with a_, except a_m_y_business_02.
        var civilians = ScriptHost.Entities.OfType<Ped>().Where(p => p.Model.Name.StartsWith("a_") && p.Model.Name != "a_m_y_business_02").ToList();
        Assert.NotEmpty(civilians);
        Assert.All(civilians, p => Assert.Equal("cower", p.Task.Last));
        // 125 ticks (6.25 s) are enough to take a cash stack.
        Heist.Use(Heist.At(Heist.Props("h4_prop_h4_cash_stack_01a")[0]), 125);
        int take = Assert.Single(Heist.Loot("Cash"));
        Heist.Use(Heist.InFront);
        Assert.Equal(4, ScriptHost.Player.WantedLevel);
        var car = ScriptHost.Entities.OfType<Vehicle>().Where(v => v.Model.Name == "police2" && v.LockStatus == VehicleLockStatus.Locked).ToList();
        Assert.Equal(cars, car.Count);
        Assert.Equal(2 * cars, Heist.Peds("s_m_y_cop_01").Count(p => p.Position.DistanceTo(Heist.Fronts[bank]) < 50f));
        ScriptHost.MovePlayer(Heist.Far);
        ScriptHost.Tick();
        // While the player is wanted, reaching Far pays nothing.
        Assert.Empty(Heist.Notes("You got away"));
        ScriptHost.SetWanted(0);
        ScriptHost.Tick();
        Assert.Equal(new[] { "$" + take + "." }, Heist.Notes("You got away with "));
        Assert.Equal(take, ScriptHost.Player.Money);
        // Paying out removes every blip, every prop and every ped except the player's.
        Assert.Empty(ScriptHost.Blips);
        Assert.Empty(ScriptHost.Entities.OfType<Prop>());
        Assert.Single(ScriptHost.Entities.OfType<Ped>());
    }

    [Fact]
    public void A_camera_that_sees_the_player_alerts_the_bank_after_ten_seconds()
    {
        Heist.Start(1, Heist.Shipped);
        Heist.Use(Heist.Back0);
        ScriptHost.MovePlayer(UnderCamera1);
        ScriptHost.Tick();
        Assert.Contains("text: Take: $0", ScriptHost.Record);
        Assert.Equal(new[] { "Camera alerted." }, Heist.Notes(""));
        // Counting the first tick, 9.55 s pass without a bank alert; 20 more ticks make it 10.55
        // s.
        ScriptHost.Tick(190);
        Assert.DoesNotContain("Bank alerted.", Heist.Notes(""));
        ScriptHost.Tick(20);
        Assert.Contains("Bank alerted.", Heist.Notes(""));
    }

    [Fact]
    public void A_dead_guard_or_a_shot_camera_raises_no_alarm()
    {
        Heist.Start(1, Heist.Shipped);
        Heist.Use(Heist.Back0);
        ScriptHost.MovePlayer(UnderCamera1);
        ScriptHost.Tick();
        ScriptHost.Kill("s_m_m_security_01");
        // 12.5 s under the camera with a dead guard still raise no bank alert.
        ScriptHost.Tick(250);
        Assert.Equal(new[] { "Camera alerted." }, Heist.Notes(""));
        // Start resets the world, so the second case begins fresh.
        Heist.Start(1, Heist.Shipped);
        Heist.Use(Heist.Back0);
        ScriptHost.Shoot(new Vector3(5315.504f, -5182.486f, 85.6961f));
        ScriptHost.Tick();
        ScriptHost.MovePlayer(UnderCamera1);
        ScriptHost.Tick(250);
        Assert.Empty(Heist.Notes(""));
    }
}
