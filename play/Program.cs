// The start: plays the Unity player's part. It loads the scene Login, runs frames at a fixed step and
// obeys the commands typed on standard input (see README).
using System;
using System.Globalization;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// Drives the engine one fixed frame at a time from typed commands.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Every frame advances the engine by 1/30 s, whatever the real time.
        /// </summary>
        public const float Step = 1f / 30f;

        /// <summary>A fresh world with the game's scenes, at the first scene.</summary>
        public static void Boot(string scene = "Login")
        {
            Engine.Reset();
            // Prefabs are registered before the scene loads, so the paths its builder asks for are
            // already present.
            Prefabs.Register();
            Engine.SceneBuilder = Scenes.Build;
            Engine.LoadScene(scene);
        }

        public static void Frames(int n)
        {
            // Stops early once a command has asked to quit.
            for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Frame(Step);
        }

        public static int Main()
        {
            Boot();
            // One frame runs before the first command is read, so the first scene has started.
            Frames(1);
            string line;
            // Ends on quit or at end of input.
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                // Splits on spaces only, with runs of spaces collapsed.
                string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                try
                {
                    if (!Command(words)) Console.WriteLine("? commands: click <object>, tap <x> <y>, hold <x> <y> <n>, drag <x1> <y1> <x2> <y2> <n>, mail <title> <sender>, frames <n>, key <name>, text <object> [typed], pref <key>, scene, battle, quit");
                }
                catch (Exception e)
                {
                    Console.WriteLine("! " + e.Message);
                }
            }
            // Prefs are written out on every exit path of the loop.
            PlayerPrefs.Save();
            return 0;
        }

        /// <summary>One typed command, split into words; false for one it does not know.</summary>
        public static bool Command(params string[] words)
        {
            // Main never passes an empty array; a direct call with no words throws.
            switch (words[0])
            {
                case "quit": Engine.QuitRequested = true; return true;
                case "frames": Frames(int.Parse(words[1])); return true;
                case "scene": Console.WriteLine(Application.loadedLevelName); return true;
                case "click": UICamera.Click(Scenes.Find(words[1])); Frames(1); return true;
                case "tap":
                    // A tap takes two frames: one pressed and one released.
                    Input.mousePosition = new Vector3(F(words[1]), F(words[2]), 0f);
                    Input.SetMouseButton(0, true); Frames(1);
                    Input.SetMouseButton(0, false); Frames(1);
                    return true;
                case "hold":
                    Input.mousePosition = new Vector3(F(words[1]), F(words[2]), 0f);
                    // For example, "hold 100 200 5" runs 5 pressed frames plus 1 release, 6 frames
                    // in all.
                    Input.SetMouseButton(0, true); Frames(int.Parse(words[3]));
                    Input.SetMouseButton(0, false); Frames(1);
                    return true;
                case "drag":
                    Vector3 from = new Vector3(F(words[1]), F(words[2]), 0f), to = new Vector3(F(words[3]), F(words[4]), 0f);
                    int n = int.Parse(words[5]);
                    Input.mousePosition = from; Frames(1);
                    Input.SetMouseButton(0, true);
                    // Steps at i/n end exactly on the target. With n = 4 the fractions are 0.25,
                    // 0.5, 0.75 and 1. With n = 0 the loop is skipped and the release happens at
                    // the start point.
                    for (int i = 1; i <= n; i++) { Input.mousePosition = Vector3.Lerp(from, to, (float)i / n); Frames(1); }
                    Input.SetMouseButton(0, false); Frames(1);
                    return true;
                case "mail":
                    EmailClickEvent mail = Scenes.Find("emailPanel").GetComponent<EmailClickEvent>();
                    // Initializes the panel first unless it is already the current instance.
                    if (EmailClickEvent.Instance != mail) mail.EmailInit();
                    mail.NewEmailAdd(words[1], words[2]); Frames(1);
                    return true;
                case "battle": Console.WriteLine(BattleScene.Status()); return true;
                case "key":
                    // The key name is matched ignoring case; the key is held for one frame and
                    // released for one.
                    Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true), true); Frames(1);
                    Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true), false); Frames(1);
                    return true;
                case "text":
                    UILabel label = Scenes.Find(words[1]).GetComponent<UILabel>();
                    // The words are joined with single spaces, so the spacing typed in the
                    // original line is not kept.
                    if (label != null && words.Length > 2) label.text = string.Join(" ", words, 2, words.Length - 2);
                    else Console.WriteLine(label != null ? label.text : "(no label)");
                    return true;
                case "pref":
                    float f = PlayerPrefs.GetFloat(words[1], float.NaN);
                    // An absent key prints "(none)" and a float key prints its value with
                    // invariant formatting. Otherwise it prints GetString, whose default is the
                    // int reading, so a key with neither gives its int value.
                    Console.WriteLine(!PlayerPrefs.HasKey(words[1]) ? "(none)" : !float.IsNaN(f) ? f.ToString(CultureInfo.InvariantCulture) : PlayerPrefs.GetString(words[1], PlayerPrefs.GetInt(words[1], 0).ToString()));
                    return true;
            }
            // Main prints the list of commands when this returns false.
            return false;
        }

        /// <summary>
        /// Invariant culture, so "1.5" parses the same in every locale.
        /// </summary>
        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
    }
}
