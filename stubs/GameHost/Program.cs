// The example host: it does the part of the game's script host (ScriptHookVDotNet) on the
// stand-in in stubs/ScriptHookVDotNet2. It constructs DepositBankHeists, reads commands from
// standard input and prints what the record gains after each. Run it from the repo root so that
// scripts\DepositBankHeists.ini is found.
using System;
using System.Globalization;
using System.Linq;
using GTA;
using GTA.Math;

static class Program
{
    static int shown;

    static void Main()
    {
        ScriptHost.Reset(Environment.TickCount);
        // ScriptHookVDotNet loads every script from the game's scripts folder and ticks them each
        // frame, but this host loads only the DepositBankHeists assembly and advances only when a
        // command asks.
        ScriptHost.Load(typeof(DepositBankHeists.DepositBankHeists).Assembly);
        Console.WriteLine("commands: tick [n], goto x y z, press CONTROL, shoot x y z, kill MODEL, wanted N, state, quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0)
            {
                continue;
            }
            try
            {
                switch (w[0])
                {
                    case "tick": ScriptHost.Tick(w.Length > 1 ? int.Parse(w[1]) : 1); break;
                    case "goto": ScriptHost.MovePlayer(At(w)); break;
                    case "press": ScriptHost.Press((Control)Enum.Parse(typeof(Control), w[1], true)); break;
                    case "shoot": ScriptHost.Shoot(At(w)); break;
                    case "kill": ScriptHost.Kill(w[1]); break;
                    case "wanted": ScriptHost.SetWanted(int.Parse(w[1])); break;
                    case "state": State(); break;
                    case "quit": ScriptHost.Abort(); Flush(); State(); return;
                    default: Console.WriteLine("unknown command: " + w[0]); break;
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException || ex is ArgumentException)
            {
                Console.WriteLine("bad command: " + line);
            }
            Flush();
        }
    }

    static Vector3 At(string[] w)
    {
        Func<int, float> f = i => float.Parse(w[i], CultureInfo.InvariantCulture);
        return new Vector3(f(1), f(2), f(3));
    }

    // Prints the record's new entries; a run of the same entry is printed once with its count.
    static void Flush()
    {
        while (shown < ScriptHost.Record.Count)
        {
            string entry = ScriptHost.Record[shown];
            int n = 0;
            while (shown < ScriptHost.Record.Count && ScriptHost.Record[shown] == entry)
            {
                shown++;
                n++;
            }
            Console.WriteLine("  " + entry + (n > 1 ? " (x" + n + ")" : ""));
        }
    }

    static void State()
    {
        Player p = ScriptHost.Player;
        Console.WriteLine("player at " + p.Character.Position + ", money $" + p.Money + ", wanted " + p.WantedLevel + ", IPLs loaded " + ScriptHost.Ipls.Count + (ScriptHost.NorthYankton ? ", North Yankton map on" : ""));
        var entities = ScriptHost.Entities.Where(x => x != p.Character).ToList();
        Console.WriteLine(entities.Count + " entities, " + ScriptHost.Blips.Count + " blips");
        foreach (Entity x in entities)
        {
            Ped ped = x as Ped;
            Vehicle veh = x as Vehicle;
            Console.WriteLine("  " + x.GetType().Name.ToLowerInvariant() + " " + x.Model.Name + " at " + x.Position + " heading " + x.Heading.ToString("0.##", CultureInfo.InvariantCulture)
                + (x.FreezePosition ? " frozen" : "") + (x.AttachedTo != null ? " attached" : "") + (x.IsDead ? " dead" : "")
                + (ped != null && ped.Task.Last != null ? " " + ped.Task.Last : "") + (veh != null ? " " + veh.LockStatus : ""));
        }
        foreach (Blip b in ScriptHost.Blips)
        {
            Console.WriteLine("  blip " + b.Name + " at " + b.Position);
        }
    }
}
