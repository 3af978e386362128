// Stand-in for ScriptHookVDotNet (v2 API) and the game: Script, Game, the player and the on-screen
// UI. What the game would show (notifications, help texts, fades, drawn texts) goes to
// ScriptHost.Record.
using System;
using System.Drawing;

namespace GTA
{
    public enum Control
    {
        Context = 51,
        FrontendDown = 187,
        FrontendUp = 188,
        FrontendLeft = 189,
        FrontendRight = 190,
        FrontendAccept = 201,
        FrontendCancel = 202,
    }

    public abstract class Script
    {
        public event EventHandler Tick;
        public event EventHandler Aborted;

        /// <summary>
        /// ScriptHookVDotNet's Wait pauses the script and lets game frames run, but here it only
        /// passes the delay to ScriptHost.Advance.
        /// </summary>
        public static void Wait(int ms)
        {
            ScriptHost.Advance(ms);
        }

        internal void RaiseTick()
        {
            if (Tick != null) Tick(this, EventArgs.Empty);
        }

        internal void RaiseAborted()
        {
            if (Aborted != null) Aborted(this, EventArgs.Empty);
        }
    }

    public class Player
    {
        public Ped Character { get; internal set; }
        public int WantedLevel { get; set; }
        public int Money { get; set; }
    }

    public static class Game
    {
        public static Player Player { get { return ScriptHost.Player; } }
        public static int GameTime { get { return ScriptHost.GameTime; } }

        public static void FadeScreenIn(int time) { ScriptHost.Record.Add("fade in " + time); }
        public static void FadeScreenOut(int time) { ScriptHost.Record.Add("fade out " + time); }

        /// <summary>
        /// inputGroup is ignored here, and a control counts as just pressed whenever it is in
        /// ScriptHost.Pressed.
        /// </summary>
        public static bool IsControlJustPressed(int inputGroup, Control control)
        {
            return ScriptHost.Pressed.Contains(control);
        }
    }

    public static class UI
    {
        public static void Notify(string message) { ScriptHost.Record.Add("notify: " + message); }

        public static void ShowHelpMessage(string helpText, int duration = -1, bool sound = true)
        {
            ScriptHost.Record.Add("help: " + helpText);
        }
    }

    public class UIText
    {
        public UIText(string caption, Point position, float scale)
        {
            Caption = caption;
            Position = position;
            Scale = scale;
        }

        public string Caption { get; set; }
        public Point Position { get; set; }
        public float Scale { get; set; }

        public void Draw() { ScriptHost.Record.Add("text: " + Caption); }
    }
}
