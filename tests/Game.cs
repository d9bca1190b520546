using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a fresh process would: the engine reset, every static of the game and the stand-ins back to its
// first value, PlayerPrefs in memory, and what the scripts print captured; random draws repeat from run to run.
public static class Game
{
    static readonly List<KeyValuePair<FieldInfo, object>> statics = new List<KeyValuePair<FieldInfo, object>>();
    static readonly Dictionary<IList, object[]> lists = new Dictionary<IList, object[]>();
    static StringWriter output;

    static Game()
    {
        foreach (Assembly a in new[] { typeof(PelroVex).Assembly, typeof(GameObject).Assembly })
            foreach (Type t in a.GetTypes().Where(t => !t.IsGenericTypeDefinition))
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsLiteral) continue;
                    object v = f.GetValue(null);
                    if (!f.IsInitOnly) statics.Add(new KeyValuePair<FieldInfo, object>(f, v));
                    if (v is IList list && !list.IsFixedSize) lists[list] = list.Cast<object>().ToArray();
                }
            }
    }

    public static string Root
    {
        get
        {
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Helicopter.slnx"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }

    public static void Fresh()
    {
        foreach (KeyValuePair<FieldInfo, object> s in statics) s.Key.SetValue(null, s.Value);
        foreach (KeyValuePair<IList, object[]> l in lists) { l.Key.Clear(); foreach (object o in l.Value) l.Key.Add(o); }
        EngineHost.Reset();
        UnityEngine.Random.seed = 1;
        EngineHost.ResourcesRoot = Path.Combine(Root, "Assets", "Resources");
        output = new StringWriter();
        Console.SetOut(output);
    }

    // What the scripts printed since the last call.
    public static string Printed()
    {
        string s = output.ToString();
        output.GetStringBuilder().Clear();
        return s;
    }

    public static int Count(string text, string part)
    {
        int n = 0;
        for (int i = text.IndexOf(part); i >= 0; i = text.IndexOf(part, i + part.Length)) n++;
        return n;
    }
}

// The play host's start and commands, as a user drives them.
public static class Host
{
    // A fresh start in the named scene (the host's first scene is Splash).
    public static void Start(string scene = "Splash")
    {
        Game.Fresh();
        Scenes.Register();
        EngineHost.LoadScene(scene);
        EngineHost.Run(0.1f);
    }

    // From the splash to the menu of GameScene, as a first start does.
    public static void Menu()
    {
        Start();
        Run("wait 8");
        Game.Printed();
    }

    // Runs the commands and gives what they and the scripts printed.
    public static string Run(params string[] commands)
    {
        foreach (string c in commands) Commands.Run(c);
        return Game.Printed();
    }
}
