// Stand-in for ScriptHookVDotNet (v2 API) and the game: the host side. One in-memory world a
// process: it loads a Script, ticks it (50 ms of game time a tick), takes the controls pressed and
// the shots fired for the next tick, moves the player, kills peds, sets the wanted level, aborts
// the script, and lets the caller read the world and the record of what the game would show.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GTA.Math;
using GTA.Native;

namespace GTA
{
    public static class ScriptHost
    {
        public static readonly List<Entity> Entities = new List<Entity>();
        public static readonly List<Blip> Blips = new List<Blip>();
        public static readonly HashSet<string> Ipls = new HashSet<string>();
        public static bool NorthYankton;
        public static readonly List<string> Record = new List<string>();
        public static readonly List<KeyValuePair<Hash, object[]>> Natives = new List<KeyValuePair<Hash, object[]>>();
        public static readonly List<Vector3> Shots = new List<Vector3>();
        public static readonly HashSet<Control> Pressed = new HashSet<Control>();
        // A synchronized scene's played time in ms (its rate applied); it ends at 3000 ms, phase 1.
        public static readonly List<float> SceneTime = new List<float>();
        public static readonly List<float> SceneRate = new List<float>();
        public static Random Random = new Random();
        public static Player Player;
        public static int GameTime;
        static readonly List<Script> scripts = new List<Script>();
        static readonly HashSet<Control> nextPressed = new HashSet<Control>();
        static readonly List<Vector3> nextShots = new List<Vector3>();

        static ScriptHost()
        {
            Reset(0);
        }

        // A fresh world: the game has run 10 s, the player stands at the origin with no money.
        public static void Reset(int seed)
        {
            Entities.Clear();
            Blips.Clear();
            Ipls.Clear();
            NorthYankton = false;
            Record.Clear();
            Natives.Clear();
            Shots.Clear();
            Pressed.Clear();
            nextPressed.Clear();
            nextShots.Clear();
            SceneTime.Clear();
            SceneRate.Clear();
            scripts.Clear();
            Random = new Random(seed);
            GameTime = 10000;
            Player = new Player { Character = World.CreatePed("player_zero", new Vector3(0f, 0f, 0f), 0f) };
        }

        // Constructs every Script subclass of the assembly, as the game's script host does.
        public static Script Load(Assembly assembly)
        {
            foreach (Type t in assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(Script)) && !t.IsAbstract))
            {
                scripts.Add((Script)Activator.CreateInstance(t));
            }
            return scripts.FirstOrDefault();
        }

        public static void Advance(int ms)
        {
            GameTime += ms;
            for (int i = 0; i < SceneTime.Count; i++)
            {
                SceneTime[i] = System.Math.Min(3000f, SceneTime[i] + ms * SceneRate[i]);
            }
        }

        public static void Tick(int count = 1)
        {
            for (int n = 0; n < count; n++)
            {
                Pressed.UnionWith(nextPressed);
                Shots.AddRange(nextShots);
                nextPressed.Clear();
                nextShots.Clear();
                Advance(50);
                foreach (Script s in scripts.ToList())
                {
                    s.RaiseTick();
                }
                Pressed.Clear();
                Shots.Clear();
            }
        }

        public static void Press(Control control) { nextPressed.Add(control); }
        public static void Shoot(Vector3 at) { nextShots.Add(at); }
        public static void MovePlayer(Vector3 to) { Player.Character.Position = to; }
        public static void SetWanted(int level) { Player.WantedLevel = level; }

        public static void Kill(string model)
        {
            foreach (Ped p in Entities.OfType<Ped>().Where(p => p.Model.Name == model))
            {
                p.IsAlive = false;
            }
        }

        public static void Abort()
        {
            foreach (Script s in scripts.ToList())
            {
                s.RaiseAborted();
            }
            scripts.Clear();
        }
    }
}
