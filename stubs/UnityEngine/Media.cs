// Stand-in for the Unity engine (not Unity's code): camera, sound, particles, materials, sprites,
// QualitySettings, PlayerPrefs and the console, each keeping the state the game's scripts set and
// read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float fieldOfView { get; set; } = 60f;

        /// <summary>
        /// The camera on the active object tagged "MainCamera".
        /// </summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
    }

    public class Sprite : Object
    {
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class QualitySettings
    {
        private static int level;

        public static int GetQualityLevel() => level;

        public static void SetQualityLevel(int index) => level = index;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
    }

    /// <summary>
    /// Kept in memory for the run of the program.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => GetInt(key, 0);

        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;

        /// <summary>
        /// No float is ever stored, so the default comes back.
        /// </summary>
        public static float GetFloat(string key, float defaultValue) => defaultValue;

        public static bool HasKey(string key) => ints.ContainsKey(key);

        public static void DeleteAll() => ints.Clear();
    }
}
