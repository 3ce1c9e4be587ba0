// One run of the game: the scene, the frame loop at sixty frames a second of game time, the
// player's taps and back key, and what the screen shows, printed as it changes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Drives one run of the game. The constructor resets Engine, hooks panel show and hide into
    /// events, builds the scene, throws away the build's events, runs one frame and reports. Each
    /// command drives Input and Engine frames. Report then prints the queued events and every
    /// screen line whose text differs from the stored snapshot. Frame records marquee motion and
    /// new notices between reports. Visible decides what counts as on screen for Look, Tap and Show
    /// alike.
    /// </summary>
    public class Game
    {
        readonly TextWriter output;
        /// <summary>
        /// Lines queued by the panel hook and by notice detection; the next Report prints and
        /// clears them.
        /// </summary>
        readonly List<string> events = new List<string>();
        /// <summary>
        /// Notices already announced, so each one prints once while it exists.
        /// </summary>
        readonly HashSet<TiShiItem> notices = new HashSet<TiShiItem>();
        /// <summary>
        /// The snapshot the next Report compares against.
        /// </summary>
        Dictionary<string, string> screen = new Dictionary<string, string>();
        float marqueeX;
        /// <summary>
        /// True when the marquee's x changed during the latest frame; the first frame compares
        /// against 0.
        /// </summary>
        bool marqueeMoving;

        public Game(TextWriter output)
        {
            this.output = output;
            Engine.Reset();
            UIPanel.changed = (panel, shown) => events.Add((shown ? "+ " : "- ") + panel.name);
            Scene.Build();
            // Drops the panel changes made while building, so the first report starts from the
            // built scene.
            events.Clear();
            Frame();
            Report();
        }

        public bool Ended { get { return Application.quitRequested; } }

        void Frame()
        {
            Engine.Frame();
            GameObject marquee = GameObject.Find("MainMenuManager/MainMenu/MainStr");
            if (marquee != null)
            {
                marqueeMoving = marquee.transform.position.x != marqueeX;
                marqueeX = marquee.transform.position.x;
            }
            foreach (GameObject g in Engine.Roots)
            {
                TiShiItem item = g.GetComponent<TiShiItem>();
                if (item != null && notices.Add(item)) events.Add("notice: " + item.text.Text);
            }
            // Entries that now compare equal to null are dropped, so the set does not keep removed
            // notices.
            notices.RemoveWhere(i => i == null);
        }

        // Runs one command line; prints what changed on screen.
        public void Run(string line)
        {
            // Splits at the first space only: "tap back button" gives the command "tap" and the
            // name "back button".
            string[] words = line.Trim().Split(new[] { ' ' }, 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "tap": Tap(arg); break;
                case "back": Input.PressBack(); Frame(); break;
                // The invariant culture makes "0.5" parse the same everywhere; a bad number throws
                // FormatException, which Program prints as an error.
                case "wait": Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
                // show prints its own report, and quit ends without one.
                case "show": Show(); return;
                case "quit": Application.Quit(); return;
                case "": return;
                default: throw new ArgumentException("unknown command: " + words[0] + " (tap NAME, back, wait SECONDS, show, quit)");
            }
            Report();
        }

        public void Wait(float seconds)
        {
            // Rounds to whole frames: 0.5 s runs 30 frames and 1.01 s runs 61; a zero or negative
            // time runs none, and the loop stops once the game ends.
            for (int i = (int)Math.Round(seconds * 60); i > 0 && !Ended; i--) Frame();
        }

        public void Tap(string name)
        {
            // The first match in Engine.AllObjects order is the one tapped.
            List<GameObject> found = VisibleObjects().Where(g => g.name == name && (g.GetComponent<ControlBase>() != null || IsTile(g))).ToList();
            if (found.Count == 0) throw new ArgumentException("no visible control " + name);
            // Any visible covering panel blocks every tap, whatever it sits over.
            GameObject cover = VisibleObjects().FirstOrDefault(g => Scene.Covering.Contains(g.name));
            if (cover != null) throw new ArgumentException(name + " is covered by " + cover.name);
            ControlBase control = found[0].GetComponent<ControlBase>();
            if (control != null && !control.controlIsEnabled) throw new ArgumentException(name + " is disabled");
            Input.Tap(found[0].transform);
            // Select tiles have no ControlBase and only receive the input tap.
            if (control != null) Engine.Safely(() => control.Tap());
            Frame();
        }

        // Active, under panels that are all brought in, not hidden, not parked off screen, and
        // when it is a list's item, in its list.
        public static bool Visible(GameObject g)
        {
            if (!g.activeInHierarchy) return false;
            for (Transform t = g.transform; t != null; t = t.parent)
            {
                UIPanel panel = t.GetComponent<UIPanel>();
                SpriteBase sprite = t.GetComponent<SpriteBase>();
                IListItem item = t.GetComponent<IListItem>();
                // Parked is matched by exact equality, so an object moved even slightly off it
                // counts as visible.
                if (panel != null && !panel.IsShown || sprite != null && sprite.IsHidden() || item != null && item.List == null
                    || t.position == Scene.Parked)
                    return false;
            }
            return true;
        }

        public static IEnumerable<GameObject> VisibleObjects() { return Engine.AllObjects().Where(Visible); }

        // A character tile of the Select panel, that select.cs finds by its tag and number.
        static bool IsTile(GameObject g) { return g.tag == "Select" && int.TryParse(g.name, out _); }

        /// <summary>
        /// Objects under DFGC are left to Board.Look and Board.Draw instead of being listed as
        /// generic text or toggles.
        /// </summary>
        static bool OnBoard(GameObject g)
        {
            for (Transform t = g.transform; t != null; t = t.parent) if (t.name == "DFGC") return true;
            return false;
        }

        Dictionary<string, string> Look()
        {
            var now = new Dictionary<string, string>();
            // Notices are skipped here because Frame already reports them as events.
            foreach (GameObject g in VisibleObjects().Where(g => !OnBoard(g) && g.GetComponent<TiShiItem>() == null))
            {
                SpriteText text = g.GetComponent<SpriteText>();
                UIStateToggleBtn toggle = g.GetComponent<UIStateToggleBtn>();
                if (text != null && text.Text != "")
                {
                    IListItem item = g.transform.parent?.GetComponent<IListItem>();
                    // Text inside a list item is labelled by list and position, such as
                    // TimuList[2]; other text uses the object's name.
                    string label = item != null && item.List != null ? item.List.name + "[" + item.List.Items.IndexOf(item) + "]" : g.name;
                    now["text " + label] = label + ": " + text.Text;
                }
                // Keys use the object name, so among same-named objects only the last one seen is
                // kept.
                if (toggle != null) now["state " + g.name] = g.name + "=" + toggle.StateNum;
            }
            var music = MusicManager.MM;
            if (music != null)
            {
                string[] playing = new[] { music.audioSP, music.audioMap0, music.audioMap1, music.audioMap2, music.audioMap3, music.audioMap4 }
                    .Where(a => a.isPlaying).Select(a => a.name).ToArray();
                now["music"] = "music: " + (playing.Length > 0 ? string.Join(", ", playing) : "off");
            }
            GameObject marquee = GameObject.Find("MainMenuManager/MainMenu/MainStr");
            if (marquee != null && Visible(marquee)) now["marquee"] = "marquee " + (marqueeMoving ? "moving" : "still");
            if (GameObject.Find("/JuqingManager/DFGC") != null && yindong.role != null) Board.Look(now);
            return now;
        }

        void Report()
        {
            foreach (string e in events) output.WriteLine(e);
            events.Clear();
            Dictionary<string, string> now = Look();
            foreach (KeyValuePair<string, string> kv in now)
                if (screen.TryGetValue(kv.Key, out string old) ? old != kv.Value : !kv.Value.EndsWith("level 0, owner none")) output.WriteLine(kv.Value);
            screen = now;
        }

        public void Show()
        {
            Report();
            output.WriteLine("panels: " + string.Join(", ", VisibleObjects().Where(g => g.GetComponent<UIPanel>() != null).Select(g => g.name)));
            bool covered = VisibleObjects().Any(g => Scene.Covering.Contains(g.name));
            // While any covering panel shows, this list is empty; controls on the board are left
            // out and Select tiles are kept.
            output.WriteLine("controls: " + string.Join(", ", VisibleObjects().Where(g => !covered && (g.GetComponent<ControlBase>() != null
                && g.GetComponent<ControlBase>().controlIsEnabled && !OnBoard(g) || IsTile(g))).Select(g => g.name)));
            foreach (string value in screen.Values.Where(v => !v.EndsWith("level 0, owner none"))) output.WriteLine(value);
            // The grid needs the round entry, which exists only when Board.Look ran.
            if (screen.ContainsKey("round")) Board.Draw(output);
        }
    }
}
