// Stand-in for ScriptHookVDotNet (v2 API) and the game: GTA.Native, with the natives that the
// script calls. Function.Call answers from the in-memory world of ScriptHost and records what it draws.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GTA.Math;

namespace GTA.Native
{
    /// <summary>
    /// Members here are numbered from 1 upward, while the library's Hash holds each native's real
    /// 64-bit hash, and only the natives listed here exist.
    /// </summary>
    public enum Hash : ulong
    {
        CLEAR_TIMECYCLE_MODIFIER = 1,
        CREATE_SYNCHRONIZED_SCENE,
        DOES_BLIP_EXIST,
        DOES_ENTITY_EXIST,
        DRAW_RECT,
        DRAW_SPRITE,
        GET_RANDOM_INT_IN_RANGE,
        GET_SYNCHRONIZED_SCENE_PHASE,
        HAS_BULLET_IMPACTED_IN_AREA,
        LOAD_STREAM,
        PLAY_STREAM_FROM_PED,
        PLAY_SYNCHRONIZED_ENTITY_ANIM,
        REMOVE_IPL,
        REQUEST_ANIM_DICT,
        REQUEST_IPL,
        REQUEST_SCRIPT_AUDIO_BANK,
        SET_AUDIO_FLAG,
        SET_BLOCKING_OF_NON_TEMPORARY_EVENTS,
        SET_PED_AS_COP,
        SET_PED_COMBAT_ATTRIBUTES,
        SET_PED_FLEE_ATTRIBUTES,
        SET_SYNCHRONIZED_SCENE_RATE,
        SET_TIMECYCLE_MODIFIER,
        TASK_PLAY_ANIM,
        TASK_SYNCHRONIZED_SCENE,
        TRIGGER_MUSIC_EVENT,
        _SET_NORTH_YANKTON_MAP,
    }

    public enum WeaponHash : uint
    {
        Pistol = 453432689,
        Unarmed = 2725352035,
    }

    public class InputArgument
    {
        public readonly object Value;

        public InputArgument(object value)
        {
            Value = value;
        }

        public static implicit operator InputArgument(bool value) { return new InputArgument(value); }
        public static implicit operator InputArgument(int value) { return new InputArgument(value); }
        public static implicit operator InputArgument(float value) { return new InputArgument(value); }
        public static implicit operator InputArgument(string value) { return new InputArgument(value); }
        public static implicit operator InputArgument(Entity value) { return new InputArgument(value); }
        public static implicit operator InputArgument(Blip value) { return new InputArgument(value); }
    }

    public static class Function
    {
        public static void Call(Hash hash, params InputArgument[] arguments)
        {
            Call<object>(hash, arguments);
        }

        public static T Call<T>(Hash hash, params InputArgument[] arguments)
        {
            object[] a = arguments.Select(x => x == null ? null : x.Value).ToArray();
            ScriptHost.Natives.Add(new KeyValuePair<Hash, object[]>(hash, a));
            object result = Answer(hash, a);
            return result == null ? default(T) : (T)Convert.ChangeType(result, typeof(T));
        }

        static float F(object o)
        {
            return Convert.ToSingle(o);
        }

        /// <summary>
        /// Any native not handled below returns null, so Call&lt;T&gt; gives default(T) and the
        /// call changes nothing, unlike the game, where for example TASK_PLAY_ANIM plays an
        /// animation.
        /// </summary>
        static object Answer(Hash hash, object[] a)
        {
            switch (hash)
            {
                case Hash.DOES_ENTITY_EXIST:
                    return a[0] is Entity && ScriptHost.Entities.Contains((Entity)a[0]);
                case Hash.DOES_BLIP_EXIST:
                    return a[0] is Blip && ScriptHost.Blips.Contains((Blip)a[0]);
                case Hash.GET_RANDOM_INT_IN_RANGE:
                    return ScriptHost.Random.Next((int)a[0], (int)a[1]);
                case Hash.REQUEST_IPL:
                    ScriptHost.Ipls.Add((string)a[0]);
                    return null;
                case Hash.REMOVE_IPL:
                    ScriptHost.Ipls.Remove((string)a[0]);
                    return null;
                case Hash._SET_NORTH_YANKTON_MAP:
                    ScriptHost.NorthYankton = (bool)a[0];
                    return null;
                case Hash.DRAW_SPRITE:
                    ScriptHost.Record.Add(string.Format(CultureInfo.InvariantCulture, "sprite {0} at {1:0.###} {2:0.###}", a[1], a[2], a[3]));
                    return null;
                case Hash.DRAW_RECT:
                    ScriptHost.Record.Add(string.Format(CultureInfo.InvariantCulture, "rect at {0:0.###} {1:0.###}", a[0], a[1]));
                    return null;
                case Hash.TRIGGER_MUSIC_EVENT:
                    ScriptHost.Record.Add("music: " + a[0]);
                    return null;
                case Hash.HAS_BULLET_IMPACTED_IN_AREA:
                    Vector3 p = new Vector3(F(a[0]), F(a[1]), F(a[2]));
                    return ScriptHost.Shots.Any(s => s.DistanceTo(p) <= F(a[3]));
                case Hash.CREATE_SYNCHRONIZED_SCENE:
                    ScriptHost.SceneTime.Add(0f);
                    ScriptHost.SceneRate.Add(1f);
                    return ScriptHost.SceneTime.Count;
                case Hash.SET_SYNCHRONIZED_SCENE_RATE:
                    if ((int)a[0] >= 1 && (int)a[0] <= ScriptHost.SceneRate.Count)
                    {
                        ScriptHost.SceneRate[(int)a[0] - 1] = F(a[1]);
                    }
                    return null;
                case Hash.GET_SYNCHRONIZED_SCENE_PHASE:
                    if ((int)a[0] >= 1 && (int)a[0] <= ScriptHost.SceneTime.Count)
                    {
                        // Phase here is the scene's stored time divided by a fixed 3000, so it
                        // reaches 1 at 3000, while the game measures phase against the animation's
                        // own length.
                        return ScriptHost.SceneTime[(int)a[0] - 1] / 3000f;
                    }
                    return 0f;
            }
            return null;
        }
    }
}
