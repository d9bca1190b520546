/*
 * Main finds the folder holding Assets/Resources, points the engine host at it, loads a scene,
 * runs it briefly and then hands each line from standard input to Commands.Run until input ends or
 * the host asks to quit. Commands splits a line into words and dispatches on the first word.
 * Objects are looked up by name in EngineHost.Objects through Named, which puts active matches
 * first. The key, click, call and set commands advance the host one Step after acting, so their
 * effects are visible to the next command. Missing or malformed arguments are caught and printed,
 * so a bad line never ends the loop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The play host: loads the first scene, runs a few frames, then plays the commands read from standard input.
public static class Program
{
    public static void Main(string[] args)
    {
        // The executable's folder is searched only when no folder above the working directory
        // holds Assets/Resources.
        string root = FindRoot(Directory.GetCurrentDirectory()) ?? FindRoot(AppContext.BaseDirectory);
        if (root == null) { Console.WriteLine("Assets/Resources not found"); return; }
        // The scripts write their files (missions, icons) under Assets/ relative to the working directory.
        Directory.SetCurrentDirectory(root);
        EngineHost.ResourcesRoot = Path.Combine(root, "Assets", "Resources");
        EngineHost.PrefsFile = Path.Combine(root, "play", "prefs.txt");
        Scenes.Register();
        // The scene is the first argument, or Splash when none is given.
        EngineHost.LoadScene(args.Length > 0 ? args[0] : "Splash");
        // The scene runs for the same kind of span a wait command takes before any input is read.
        EngineHost.Run(0.1f);
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null) Commands.Run(line);
        // Prefs are saved once, both when input runs out and when a quit was requested.
        PlayerPrefs.Save();
    }

    // The repo folder: the first one up from dir that holds Assets/Resources.
    static string FindRoot(string dir)
    {
        // The walk ends after the filesystem root, whose Parent is null.
        for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
            if (Directory.Exists(Path.Combine(d.FullName, "Assets", "Resources"))) return d.FullName;
        return null;
    }
}

// The host's commands, one a line (see README.md "Play"); the tests drive the same ones.
public static class Commands
{
    /// <summary>
    /// Runs of spaces and tabs count as one separator, and blank lines or lines starting with # are
    /// skipped.
    /// </summary>
    public static void Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        // For "set Volume 0.5" rest is "0.5". With fewer than three words rest is null, which
        // makes set fail below with an ArgumentException (printed as a bad argument).
        string rest = w.Length > 2 ? string.Join(" ", w, 2, w.Length - 2) : null;
        try
        {
            // A word that is not there throws IndexOutOfRangeException, so "axis Horizontal"
            // prints "missing argument". Bad numbers throw FormatException and unknown enum names
            // throw ArgumentException.
            switch (w[0])
            {
                case "call": Call(w[1], w[2], w.Skip(3).ToArray()); break;
                case "set": Set(w[1], rest); break;
                case "axis": EngineHost.SetAxis(w[1], Number(w[2])); break;
                case "key": EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); EngineHost.Step(); break;
                // The name is taken from the raw line after the five letters of "click", so "click
                // Start Game" clicks "Start Game" with its inner spacing kept.
                case "click": EngineHost.ClickGUI(line.Substring(5).Trim()); EngineHost.Step(); break;
                // The speed defaults to 1 and becomes a downward velocity in Contact.
                case "touch": Contact(w[1], w[2], true, w.Length > 3 ? Number(w[3]) : 1f); break;
                case "leave": Contact(w[1], w[2], false, 0f); break;
                // "mouse up" releases button 0 without moving the pointer; "mouse 100 200" moves
                // the pointer and holds the button down.
                case "mouse": if (w[1] != "up") EngineHost.MousePosition = new Vector3(Number(w[1]), Number(w[2]), 0f); EngineHost.SetMouseButton(0, w[1] != "up"); break;
                // Numbers are read in groups of four (x, y, dx, dy), and leftover words are
                // ignored. Eight numbers give fingers 0 and 1; none gives an empty touch array.
                case "fingers": EngineHost.SetTouches(Enumerable.Range(0, (w.Length - 1) / 4).Select(i => new Touch { fingerId = i, phase = TouchPhase.Moved,
                    position = new Vector2(Number(w[1 + 4 * i]), Number(w[2 + 4 * i])), deltaPosition = new Vector2(Number(w[3 + 4 * i]), Number(w[4 + 4 * i])) }).ToArray()); break;
                case "tilt": EngineHost.Acceleration = new Vector3(Number(w[1]), Number(w[2]), Number(w[3])); break;
                case "platform": EngineHost.Platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), w[1], true); break;
                case "wait": EngineHost.Run(Number(w[1])); break;
                case "show": Show(w[1]); break;
                case "where": Where(w[1]); break;
                // A stored value prints in invariant culture, and a missing key prints "(none)".
                case "prefs": Console.WriteLine(w[1] + " = " + (PlayerPrefs.HasKey(w[1]) ? System.Convert.ToString(PlayerPrefs.Get(w[1]), CultureInfo.InvariantCulture) : "(none)")); break;
                default: Console.WriteLine("unknown command: " + w[0]); break;
            }
        }
        catch (IndexOutOfRangeException) { Console.WriteLine("missing argument: " + line); }
        catch (FormatException) { Console.WriteLine("bad argument: " + line); }
        catch (ArgumentException) { Console.WriteLine("bad argument: " + line); }
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same in every locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    // Every object of that name (or root/child path), active ones first; inactive ones only when asked for.
    static List<GameObject> Named(string name, bool inactiveToo)
    {
        // Only the first slash splits, so "Panel/Row/Button" matches an object named Panel and
        // passes "Row/Button" to Transform.Find.
        string[] path = name.Split(new[] { '/' }, 2);
        List<GameObject> found = new List<GameObject>();
        foreach (GameObject g in EngineHost.Objects)
            if (path.Length == 2 ? g.name == path[0] && g.transform.Find(path[1]) != null : g.name == name)
                found.Add(path.Length == 2 ? g.transform.Find(path[1]).gameObject : g);
        // OrderBy is stable, so objects keep the host's order within the active group and within
        // the inactive group.
        return found.Where(g => inactiveToo || g.activeInHierarchy).OrderBy(g => g.activeInHierarchy ? 0 : 1).ToList();
    }

    /// <summary>
    /// Returns the first active match, or null after printing why.
    /// </summary>
    static GameObject One(string name)
    {
        GameObject go = Named(name, false).FirstOrDefault();
        if (go == null) Console.WriteLine("no active object " + name);
        return go;
    }

    // A public method, instance or static (as a scene's button event or another script calls), of a component of the named
    // object, with each argument converted to its parameter's type.
    static void Call(string objectName, string method, string[] arg)
    {
        // Objects and their components are tried in order. The first public method whose name and
        // parameter count match is the only one invoked; other overloads of the same count are
        // never tried.
        List<GameObject> objects = Named(objectName, false);
        if (objects.Count == 0) { Console.WriteLine("no active object " + objectName); return; }
        int count = arg.Length;
        foreach (GameObject go in objects)
            foreach (Component c in go.GetComponents<Component>())
            {
                MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == count);
                if (m == null) continue;
                // A single argument that fails to convert ends the whole call, without trying
                // other components.
                object[] args = new object[count];
                for (int i = 0; i < count; i++)
                    if (!ToArg(arg[i], m.GetParameters()[i].ParameterType, out args[i])) { Console.WriteLine("cannot pass " + arg[i] + " to " + method); return; }
                // An exception thrown inside the method is logged from its inner exception, and
                // the host still steps afterwards.
                try { m.Invoke(m.IsStatic ? null : c, args); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                EngineHost.Step();
                return;
            }
        Console.WriteLine(objectName + " has no public method " + method + " with " + count + " arguments");
    }

    /// <summary>
    /// Handles string, bool, int, float and enums (ignoring case), plus GameObject or component
    /// types found by name among active objects; any other parameter type makes the call fail.
    /// </summary>
    static bool ToArg(string arg, Type type, out object value)
    {
        value = null;
        if (type == typeof(string)) { value = arg; return true; }
        if (type == typeof(bool)) { bool b; bool ok = bool.TryParse(arg, out b); value = b; return ok; }
        if (type == typeof(int)) { int i; bool ok = int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out i); value = i; return ok; }
        if (type == typeof(float)) { float f; bool ok = float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out f); value = f; return ok; }
        if (type.IsEnum) { try { value = Enum.Parse(type, arg, true); return true; } catch (ArgumentException) { return false; } }
        if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
        {
            foreach (GameObject go in Named(arg, false))
            {
                // For a component type, the first matching object that actually has that component
                // wins.
                value = type == typeof(GameObject) ? (object)go : go.GetComponent(type);
                if (value != null) return true;
            }
            return false;
        }
        return false;
    }

    // A Slider's value or a Toggle's isOn.
    static void Set(string objectName, string value)
    {
        // A Slider is checked before a Toggle on each object. "set X 1 2" gives "1 2" and fails
        // with a FormatException.
        foreach (GameObject go in Named(objectName, false))
        {
            Slider slider = go.GetComponent<Slider>();
            if (slider != null) { slider.value = Number(value); EngineHost.Step(); return; }
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle != null) { toggle.isOn = bool.Parse(value); EngineHost.Step(); return; }
        }
        Console.WriteLine("no active slider or toggle " + objectName);
    }

    /// <summary>
    /// Both objects must be active. EngineHost.Contact returns the object lacking an enabled
    /// collider, or null when the contact happened.
    /// </summary>
    static void Contact(string a, string b, bool enter, float speed)
    {
        GameObject ga = One(a), gb = One(b);
        // If either name is missing, One has already printed it and no contact is attempted.
        GameObject none = ga != null && gb != null ? EngineHost.Contact(ga, gb, enter, new Vector3(0f, -speed, 0f)) : null;
        if (none != null) Console.WriteLine("no contact: " + none.name + " has no enabled collider");
    }

    // Whether the object is active, and what its UI component holds.
    static void Show(string objectName)
    {
        // Inactive objects are included too, but an active match is preferred.
        GameObject go = Named(objectName, true).FirstOrDefault();
        if (go == null) { Console.WriteLine("no object " + objectName); return; }
        string s = objectName + ": " + (go.activeInHierarchy ? "active" : "inactive");
        Text text = go.GetComponent<Text>();
        if (text != null) s += ", text \"" + text.text + "\"";
        TextMesh mesh = go.GetComponent<TextMesh>();
        if (mesh != null) s += ", text \"" + mesh.text + "\"";
        Image image = go.GetComponent<Image>();
        if (image != null) s += ", sprite " + (image.sprite != null ? image.sprite.name : "none");
        Slider slider = go.GetComponent<Slider>();
        if (slider != null) s += ", value " + slider.value.ToString(CultureInfo.InvariantCulture);
        Toggle toggle = go.GetComponent<Toggle>();
        // ToLower turns "True" into "true" to match the input syntax of set.
        if (toggle != null) s += ", isOn " + toggle.isOn.ToString().ToLower();
        RawImage raw = go.GetComponent<RawImage>();
        if (raw != null) s += ", uvRect (" + F(raw.uvRect.x, "0.####") + ", " + F(raw.uvRect.y, "0.####") + ")";
        Renderer renderer = go.GetComponent<Renderer>();
        if (renderer != null) s += ", renderer " + (renderer.enabled ? "on" : "off") + (renderer.sharedMaterial != null && renderer.sharedMaterial.mainTexture != null ? " texture " + renderer.sharedMaterial.mainTexture.name : "");
        Light light = go.GetComponent<Light>();
        if (light != null) s += ", light " + (light.enabled ? "on" : "off");
        Camera cam = go.GetComponent<Camera>();
        if (cam != null) s += ", fieldOfView " + F(cam.fieldOfView) + ", farClipPlane " + F(cam.farClipPlane);
        AudioSource sound = go.GetComponent<AudioSource>();
        if (sound != null) s += ", sound " + (sound.isPlaying ? "playing" : "stopped") + " volume " + F(sound.volume, "0.##") + " pitch " + F(sound.pitch, "0.##");
        Console.WriteLine(s);
    }

    // Rounded, without a minus on zero.
    static string F(float f, string format = "0.#") { return ((float)Math.Round(f, format.Length - 2) + 0f).ToString(format, CultureInfo.InvariantCulture); }
    /// <summary>
    /// F rounds to format length minus two decimals ("0.#" gives 1, "0.###" gives 3), and adding 0f
    /// turns a negative zero into zero. So (1.26, -0.04, 0) prints as (1.3, 0, 0).
    /// </summary>
    static string V(Vector3 p, string format = "0.#") { return "(" + F(p.x, format) + ", " + F(p.y, format) + ", " + F(p.z, format) + ")"; }

    // Where the object is: its parent, world position, euler angles and scale.
    static void Where(string objectName)
    {
        // Works on inactive objects too, preferring an active one.
        GameObject go = Named(objectName, true).FirstOrDefault();
        if (go == null) { Console.WriteLine("no object " + objectName); return; }
        Transform t = go.transform;
        Vector3 r = t.eulerAngles;
        // Taking each angle modulo 359.95 makes values just under 360 print as 0 rather than 360;
        // for example, 359.97 becomes 0.02, which rounds to 0.
        Console.WriteLine(objectName + ": parent " + (t.parent != null ? t.parent.name : "none") + ", position " + V(t.position)
            + ", rotation " + V(new Vector3(r.x % 359.95f, r.y % 359.95f, r.z % 359.95f)) + ", scale " + V(t.localScale, "0.###"));
    }
}
