// Test helpers: each test starts a fresh stand-in world, writes the settings file it needs and
// loads DepositBankHeists as the host does. The world is one per process, so tests run one at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GTA;
using GTA.Math;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Heist
{
    /// <summary>
    /// Front doors of the three banks, indexed by bank; Back0 is the back door of bank 0. Using a
    /// door teleports the player to InFront or InBack, and using those spots again leaves.
    /// </summary>
    public static readonly Vector3[] Fronts = { new Vector3(-405.39f, 6150.61f, 31.68f), new Vector3(-1570.72f, -481.76f, 35.82f), new Vector3(386.84f, -988.51f, 29.42f) };
    public static readonly Vector3 Back0 = new Vector3(-428.19f, 6162.12f, 31.68f);
    public static readonly Vector3 InFront = new Vector3(5313.0f, -5216.0f, 83.52f);
    public static readonly Vector3 InBack = new Vector3(5318.0f, -5187.0f, 83.52f);
    public static readonly Vector3 Far = new Vector3(0f, 0f, 70f);
    /// <summary>
    /// Settings turned on for the shipped configuration; every other key in keys is written as
    /// False.
    /// </summary>
    public static readonly string[] Shipped = { "Side Random", "Back Random", "Spawn Civilians", "Vault Random" };
    static readonly string[] keys = { "Side Allways Cash", "Side Allways Gold", "Side Random", "Back Allways Cash", "Back Allways Gold", "Back Random", "Spawn Civilians", "Vault Allways Cash", "Vault Allways Gold", "Vault Allways Diamonds", "Vault Random" };

    public static void Start(int seed, params string[] on)
    {
        // The settings file is written beside the test assembly and is in place before Load
        // constructs the script.
        Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        Directory.CreateDirectory("scripts");
        File.WriteAllLines("scripts/DepositBankHeists.ini", new[] { "[Settings]" }.Concat(keys.Select(k => k + "=" + (on.Contains(k) ? "True" : "False"))));
        ScriptHost.Reset(seed);
        ScriptHost.Load(typeof(DepositBankHeists.DepositBankHeists).Assembly);
        // One tick lets the script run once before the test acts.
        ScriptHost.Tick();
    }

    public static void Use(Vector3 at, int ticks = 1)
    {
        ScriptHost.MovePlayer(at);
        // The press is queued for the next tick only, so of the ticks only the first sees Context;
        // the rest let timed actions run on.
        ScriptHost.Press(Control.Context);
        ScriptHost.Tick(ticks);
    }

    public static Vector3 At(Entity e)
    {
        // 83.52 is the interior floor height, the same Z as InFront and InBack.
        return new Vector3(e.Position.X, e.Position.Y, 83.52f);
    }

    public static List<Prop> Props(string model)
    {
        return ScriptHost.Entities.OfType<Prop>().Where(p => p.Model.Name == model).ToList();
    }

    public static List<Ped> Peds(string model)
    {
        return ScriptHost.Entities.OfType<Ped>().Where(p => p.Model.Name == model).ToList();
    }

    public static List<Blip> Blips(string name)
    {
        return ScriptHost.Blips.Where(b => b.Name == name).ToList();
    }

    public static List<string> Notes(string start)
    {
        // 8 is the length of "notify: "; with start "Cash +$" the record "notify: Cash +$25000"
        // yields "25000".
        return ScriptHost.Record.Where(r => r.StartsWith("notify: " + start)).Select(r => r.Substring(8 + start.Length)).ToList();
    }

    // The amounts of the loot notifications that start with what, e.g. "Cash +$".
    public static List<int> Loot(string what)
    {
        // int.Parse throws if a matching note does not end in a bare number.
        return Notes(what + " +$").Select(int.Parse).ToList();
    }

    public static bool Inside
    {
        // Inside means within 100 m of the front-entry spot.
        get { return ScriptHost.Player.Character.Position.DistanceTo(InFront) < 100f; }
    }
}
