/*
 * Drives the loaded scene from text commands and prints what each one changed. Start must come
 * first: it loads the named scene, runs one frame and prints the scene. Run records every object's
 * visible state, the global settings and the load count. It then applies the command as one frame
 * of key or drag input, a tilt, a widget value, a run of frames or a call of the same-named public
 * method on the active project scripts. Finally it compares the records and prints the changed
 * parts, the created and destroyed objects, or the whole scene after a load.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using EVP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns typed commands into what a player does: a button's call of a script's public method, a
/// touch on a toggle or slider, a key, a drag, a tilt, or time passing; then prints what changed.
/// </summary>
public class Host
{
    private readonly TextWriter output;
    /// <summary>
    /// Each object's State string at the last Snapshot; PrintChanges compares against it, and keys
    /// that later compare equal to null count as destroyed.
    /// </summary>
    private Dictionary<GameObject, string> before = new Dictionary<GameObject, string>();
    private string globalsBefore;
    /// <summary>
    /// A different World.LoadCount after a command means a scene was loaded.
    /// </summary>
    private int loadsBefore;

    public Host(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>
    /// Loads the first scene, runs its first frame and prints it.
    /// </summary>
    public void Start(string scene)
    {
        // Cleared before loading, since Program's read loop and the wait command both stop as soon
        // as it is set.
        World.QuitRequested = false;
        World.Load(scene);
        World.Frame(World.FixedStep);
        PrintScene();
    }

    /// <summary>
    /// Runs one command line and prints what it changed.
    /// </summary>
    public void Run(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line yields no words and returns before any snapshot, so it prints nothing.
        if (words.Length == 0)
        {
            return;
        }
        Snapshot();
        // The rest of the line after the first word, inner spaces kept, so a path or a method's
        // text argument arrives whole; null when only one word was typed.
        var argument = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : null;
        switch (words[0])
        {
            case "wait":
                // Seconds become whole frames, rounded: with a step of 0.02, 'wait 1.5' runs 75
                // frames; a missing or unreadable number gives 0 frames, though the change print
                // still follows.
                var frames = (int) Math.Round(Number(argument) / World.FixedStep);
                for (var i = 0; i < frames && !World.QuitRequested; i++)
                {
                    World.Frame(World.FixedStep);
                }
                break;
            case "key":
                if (!Enum.TryParse<KeyCode>(argument, true, out var key))
                {
                    output.WriteLine("unknown key " + argument);
                    return;
                }
                // The key is held and pressed for exactly one frame, then released, so GetKeyDown
                // sees it once.
                Input.Held.Add(key);
                Input.Pressed.Add(key);
                World.Frame(World.FixedStep);
                Input.Held.Remove(key);
                Input.Pressed.Remove(key);
                break;
            case "drag":
                // One moved touch, its horizontal delta set to the number, lasts a single frame.
                Input.Touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(Number(argument), 0) });
                World.Frame(World.FixedStep);
                Input.Touches.Clear();
                break;
            case "tilt":
                // Only sets the tilt; no frame runs, so scripts first read it on the next wait,
                // key or drag.
                Input.acceleration = new Vector3(Number(argument), 0, 0);
                output.WriteLine("tilt " + Number(argument));
                break;
            case "set":
                // Needs at least three words; with fewer, both are null and SetWidget reports no
                // match. Words after the third are ignored.
                SetWidget(words.Length > 2 ? words[1] : null, words.Length > 2 ? words[2] : null);
                break;
            case "show":
                Show(argument);
                return;
            default:
                if (!CallScripts(words[0], argument))
                {
                    return;
                }
                // A method call runs no physics frame, only World.EndOfFrame, before the changes
                // are printed.
                World.EndOfFrame();
                break;
        }
        PrintChanges();
    }

    /// <summary>
    /// Parsed with the invariant culture, so '0.5' works whatever the machine's locale; anything
    /// unreadable, null included, becomes 0.
    /// </summary>
    private static float Number(string text) =>
        float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : 0f;

    /// <summary>
    /// The project's own scripts, whose public methods the scene's buttons call.
    /// </summary>
    private static bool IsScript(Type type) =>
        type.Assembly == typeof(MenuManager).Assembly && type.IsSubclassOf(typeof(MonoBehaviour)) &&
        type != typeof(VehicleController);

    /// <summary>
    /// Collects, from active objects only, each project script with a public instance method of
    /// exactly this name declared on a project script. It calls each of them in turn with no
    /// argument, a whole number or the rest of the line. The list is complete before the first
    /// call, so objects that a call shows, hides or creates don't change who is called. On false,
    /// Run returns without printing changes.
    /// </summary>
    private bool CallScripts(string name, string argument)
    {
        var calls = World.Objects.Where(go => go.activeInHierarchy).ToList()
            .SelectMany(go => Scripts(go))
            .Select(script => (script, method: script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public)))
            .Where(call => call.method != null && IsScript(call.method.DeclaringType))
            .ToList();
        if (calls.Count == 0)
        {
            output.WriteLine("unknown command " + name);
            return false;
        }
        foreach (var (script, method) in calls)
        {
            var parameters = method.GetParameters();
            if (parameters.Length == 0)
            {
                World.Call(script, name);
            }
            else if (parameters[0].ParameterType == typeof(int) && int.TryParse(argument, out var number))
            {
                World.Call(script, name, number);
            }
            else if (parameters[0].ParameterType == typeof(string) && argument != null)
            {
                World.Call(script, name, argument);
            }
            else
            {
                output.WriteLine(name + " needs a " + (parameters[0].ParameterType == typeof(int) ? "whole number" : "text"));
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Searches all objects by name, tag or path, hidden ones included, and takes the first that
    /// has a Toggle or Slider.
    /// </summary>
    private void SetWidget(string name, string value)
    {
        var target = Find(name).FirstOrDefault(go => go.GetComponent<Toggle>() != null || go.GetComponent<Slider>() != null);
        if (target == null || value == null)
        {
            output.WriteLine("no toggle or slider named " + name);
            return;
        }
        var toggle = target.GetComponent<Toggle>();
        if (toggle != null)
        {
            // Only the exact word 'on' switches it on; 'ON', 'true' or anything else switches it
            // off.
            toggle.isOn = value == "on";
        }
        else
        {
            target.GetComponent<Slider>().value = Number(value);
        }
    }

    private void Show(string name)
    {
        var found = Find(name).Where(go => go.activeInHierarchy).ToList();
        if (found.Count == 0)
        {
            output.WriteLine("no object named " + name);
        }
        foreach (var go in found)
        {
            var line = Path(go) + " at " + go.transform.position + " heading " +
                       go.transform.rotation.eulerAngles.y.ToString("0", CultureInfo.InvariantCulture);
            var body = go.GetComponent<Rigidbody>();
            if (body != null)
            {
                line += " velocity " + body.velocity + " speed " +
                        body.velocity.magnitude.ToString("0.0", CultureInfo.InvariantCulture);
            }
            foreach (var script in Scripts(go))
            {
                // Only public instance fields of primitive types or string are listed, so
                // references, vectors and arrays are left out.
                var values = script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
                    .Where(f => f.FieldType.IsPrimitive || f.FieldType == typeof(string))
                    .Select(f => f.Name + "=" + Format(f.GetValue(script)));
                line += " | " + script.GetType().Name + " " + string.Join(" ", values);
            }
            output.WriteLine(line);
        }
    }

    /// <summary>
    /// Matches the plain name, the tag or the slash path from the root, so in the menu 'Lock' hits
    /// all eight map locks while 'Map0/Lock' hits one.
    /// </summary>
    private static IEnumerable<GameObject> Find(string name) =>
        World.Objects.Where(go => go.name == name || go.tag == name || Path(go) == name);

    private static IEnumerable<MonoBehaviour> Scripts(GameObject go) =>
        go.GetComponents<MonoBehaviour>().Where(script => IsScript(script.GetType()));

    /// <summary>
    /// Floats keep up to two decimals, so 2.456 prints as 2.46 and 1 as 1; null prints as empty
    /// text.
    /// </summary>
    private static string Format(object value) =>
        value is float f ? f.ToString("0.##", CultureInfo.InvariantCulture) : value?.ToString() ?? "";

    /// <summary>
    /// Joins the names from the root down, for example Player/frontPoint.
    /// </summary>
    private static string Path(GameObject go) =>
        go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;

    /// <summary>
    /// What a player sees of an object: shown or hidden, and its widgets, sound and effects.
    /// </summary>
    private static string State(GameObject go)
    {
        // The parts always come in the same order, so two snapshots of an unchanged object give
        // equal strings.
        var parts = new List<string> { go.activeInHierarchy ? "shown" : "hidden" };
        var text = go.GetComponent<Text>();
        if (text != null)
        {
            parts.Add("text \"" + text.text + "\"");
        }
        var slider = go.GetComponent<Slider>();
        if (slider != null)
        {
            parts.Add("slider " + Format(slider.value) + "/" + Format(slider.maxValue));
        }
        var toggle = go.GetComponent<Toggle>();
        if (toggle != null)
        {
            parts.Add(toggle.isOn ? "on" : "off");
        }
        var button = go.GetComponent<Button>();
        if (button != null)
        {
            parts.Add(button.interactable ? "enabled" : "disabled");
        }
        var image = go.GetComponent<Image>();
        if (image != null)
        {
            parts.Add("sprite " + (image.sprite == null ? "none" : image.sprite.name));
        }
        var particles = go.GetComponent<ParticleSystem>();
        if (particles != null)
        {
            parts.Add(particles.isPlaying ? "effect playing" : "effect stopped");
        }
        var audio = go.GetComponent<AudioSource>();
        if (audio != null)
        {
            parts.Add((audio.isPlaying ? "sound playing" : "sound stopped") + (audio.mute ? " muted" : ""));
        }
        return string.Join(", ", parts);
    }

    private static string Globals() =>
        "volume " + Format(AudioListener.volume) + ", " + (Time.timeScale == 0 ? "time frozen" : "time running") +
        ", quality " + QualitySettings.GetQualityLevel();

    private void Snapshot()
    {
        // Every object present now, hidden ones included, mapped to its State.
        before = World.Objects.ToDictionary(go => go, State);
        globalsBefore = Globals();
        loadsBefore = World.LoadCount;
    }

    private void PrintChanges()
    {
        // The old snapshot describes the previous scene's objects, so after a load one frame runs
        // and the whole new scene is printed instead of a diff.
        if (World.LoadCount != loadsBefore)
        {
            // A new scene's scripts start in its first frame, before the player can touch it.
            World.Frame(World.FixedStep);
            PrintScene();
            return;
        }
        var created = new List<string>();
        foreach (var go in World.Objects)
        {
            var now = State(go);
            if (!before.TryGetValue(go, out var then))
            {
                created.Add(Path(go));
            }
            else if (now != then)
            {
                // Only the parts that are new in the current state are printed: an object going
                // from 'shown, on' to 'hidden, on' prints 'hidden'.
                var changes = now.Split(", ").Except(then.Split(", "));
                output.WriteLine(Path(go) + ": " + string.Join(", ", changes));
            }
        }
        PrintCounted("created", created);
        // Snapshot keys that now compare equal to null, as destroyed Unity objects do, are
        // reported as destroyed.
        PrintCounted("destroyed", before.Keys.Where(go => go == null).Select(Path));
        var globals = Globals();
        if (globals != globalsBefore)
        {
            output.WriteLine(string.Join(", ", globals.Split(", ").Except(globalsBefore.Split(", "))));
        }
    }

    private void PrintCounted(string what, IEnumerable<string> names)
    {
        // Equal names are grouped in order of first appearance, so three new objects at path Crash
        // print as 'created Crash x3'.
        foreach (var group in names.GroupBy(n => n))
        {
            output.WriteLine(what + " " + group.Key + (group.Count() > 1 ? " x" + group.Count() : ""));
        }
    }

    /// <summary>
    /// The scene's name, its visible top-level objects and the texts on show.
    /// </summary>
    private void PrintScene()
    {
        output.WriteLine("Scene " + World.LoadedScene + " (" + Globals() + ")");
        var shown = World.Objects.Where(go => go.activeInHierarchy).ToList();
        // Only root objects are named here; child objects appear below only when they carry a
        // non-empty Text.
        output.WriteLine("visible: " + string.Join(", ", shown.Where(go => go.transform.parent == null).Select(go => go.name)));
        foreach (var go in shown.Where(go => go.GetComponent<Text>() != null && go.GetComponent<Text>().text != ""))
        {
            output.WriteLine(Path(go) + ": \"" + go.GetComponent<Text>().text + "\"");
        }
    }
}
