// Test helper: one start of the program through host/, as the player runs it by taps, with the
// game's statics as they were at load, PlayerPrefs in a file of the test's own and a fixed seed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests share the game's statics and PlayerPrefs.FilePath, so they run one at a time.
/// </summary>
public class TestGame
{
    /// <summary>
    /// Taken once, on the first start in the process, and reused by every later start.
    /// </summary>
    static List<KeyValuePair<FieldInfo, object>> initial;
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// Length of output already handed back, so Run returns only new text.
    /// </summary>
    int read;
    public readonly Host.Game Game;

    // A new start; prefs names the PlayerPrefs file (a fresh one when null), keys are set before the start.
    public TestGame(int seed = 1, string prefs = null, params string[] keys)
    {
        // Runs first so nothing left by an earlier test reaches the new Host.Game.
        ResetStatics();
        PlayerPrefs.FilePath = prefs ?? NewPrefs();
        foreach (string key in keys) PlayerPrefs.SetInt(key, 1);
        UnityEngine.Random.InitState(seed);
        // Debug text is dropped so only the game's own output is compared.
        Debug.writer = TextWriter.Null;
        Game = new Host.Game(output);
    }

    /// <summary>
    /// A GUID in the name gives each start its own file.
    /// </summary>
    public static string NewPrefs() { return Path.Combine(Path.GetTempPath(), "dafuweng-test-" + Guid.NewGuid() + ".json"); }

    // Runs command lines; returns what they printed. A script's exception fails the test.
    public string Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Game.Run(line);
            // Checked after every line so a failure names the line that caused it.
            Assert.True(Engine.LastError == null, line + ": " + Engine.LastError);
        }
        string all = output.ToString(), now = all.Substring(read);
        read = all.Length;
        return now;
    }

    public static readonly string[] Story = { "tap menu", "tap moshi0", "tap next button", "wait 2" };
    public static readonly string[] StoryDialogue = Enumerable.Repeat("tap JqButton", 5).Concat(new[] { "wait 3.5" }).ToArray();
    public static readonly string[] Free = { "tap menu", "tap moshi1", "tap 0", "tap select button", "tap 1", "tap select button",
        "tap 2", "tap select button", "tap 3", "tap select button", "tap next button", "tap nextbutton", "wait 2", "wait 3" };

    // A new start that has played through the first story's dialogue up to its first roll.
    public static TestGame OnStoryBoard(int seed = 1, params string[] keys)
    {
        var g = new TestGame(seed, null, keys);
        g.Run(Story);
        g.Run(StoryDialogue);
        return g;
    }

    // The game's statics back to their values at load, as a new start of the program has them.
    static void ResetStatics()
    {
        if (initial == null)
        {
            initial = new List<KeyValuePair<FieldInfo, object>>();
            foreach (Type t in typeof(yindong).Assembly.GetTypes())
            {
                // Class constructors run first so the snapshot holds initialized values, not
                // defaults.
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) initial.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
            }
        }
        // A copy is set each time, so a test writing into an array never alters the snapshot.
        foreach (var kv in initial) kv.Key.SetValue(null, Copy(kv.Value));
    }

    /// <summary>
    /// Only the top level of an array is copied; anything it refers to stays shared.
    /// </summary>
    static object Copy(object value) { return value is Array a ? a.Clone() : value; }
}
