using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the console host on a fresh store with the given saved values ("Coin" is the coin
/// balance), then scenes loaded through example/'s builders and the player's commands; no script
/// may throw on the way.
/// </summary>
internal sealed class Game
{
    private readonly StringWriter log = new StringWriter();
    private readonly Host host;

    public Game(params (string key, int value)[] prefs)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in prefs)
        {
            if (key == "Coin")
            {
                SIS.DBManager.SetFunds(key, value);
            }
            else
            {
                PlayerPrefs.SetInt(key, value);
            }
        }
        Time.timeScale = 1;
        AudioListener.volume = 1;
        QualitySettings.SetQualityLevel(0);
        Input.Held.Clear();
        Input.Pressed.Clear();
        Input.Touches.Clear();
        Input.acceleration = Vector3.zero;
        World.Errors.Clear();
        // Each run starts signed out, as on a first start.
        typeof(LocalUser).GetProperty("authenticated").SetValue(Social.localUser, false);
        Console.SetOut(log);
        Scenes.Register();
        host = new Host(log);
    }

    /// <summary>
    /// Loads a scene as the program's start does, keeping the saved values.
    /// </summary>
    public string Load(string scene) => Capture(() => host.Start(scene));

    /// <summary>
    /// Runs the commands and returns what they printed.
    /// </summary>
    public string Run(params string[] commands) => Capture(() =>
    {
        foreach (var command in commands)
        {
            host.Run(command);
        }
    });

    private string Capture(Action action)
    {
        var start = log.GetStringBuilder().Length;
        action();
        Assert.Empty(World.Errors);
        return log.ToString().Substring(start);
    }

    /// <summary>
    /// A running round against one AI car on the open arena.
    /// </summary>
    public static Game Duel(params (string key, int value)[] prefs)
    {
        var game = new Game(prefs.Concat(new[] { ("Mode", 1), ("Enemy", 2) }).ToArray());
        game.Load("DayTime");
        game.Run("StartGame");
        return game;
    }

    /// <summary>
    /// Presses the arrow until the selector shows the wanted entry (Map0..7, Mode0..1, Diff0..2).
    /// </summary>
    public void Select(string prefix, int count, int wanted, string arrow)
    {
        while (Shown(prefix, count) != wanted)
        {
            Run(arrow);
        }
    }

    /// <summary>
    /// Which of the selector's entries is shown.
    /// </summary>
    public static int Shown(string prefix, int count) => Enumerable.Range(0, count).Single(i => Shown(prefix + i));

    public static GameObject Object(string name) => World.Objects.First(go => go.name == name);

    public static bool Shown(string name) => Object(name).activeInHierarchy;

    public static T Script<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    public static string Text(string name) => Object(name).GetComponent<UnityEngine.UI.Text>().text;

    public static float Slider(string name) => Object(name).GetComponent<UnityEngine.UI.Slider>().value;

    public static GameObject[] Cars => GameObject.FindGameObjectsWithTag("Car");

    public static GameObject Player => GameObject.FindGameObjectWithTag("Player");

    /// <summary>
    /// A private serialized field, as the editor's inspector shows it.
    /// </summary>
    public static object Field(object script, string name) =>
        script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
            .GetValue(script);

    public static int Coins => SIS.DBManager.GetFunds("Coin");
}
