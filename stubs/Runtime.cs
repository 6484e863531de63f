// Stand-in for Unity's Input, Time, Screen, Random, PlayerPrefs, Application and Debug: the members the
// scripts call, plus the few that the host sets (the mouse button, the scene list, what is being loaded).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        static bool down, before;

        public static bool GetMouseButton(int button) => mouseHeld;

        // Only in the frame the button went down.
        public static bool GetMouseButtonDown(int button) => down;

        internal static void NextFrame()
        {
            down = mouseHeld && !before;
            before = mouseHeld;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int seed { set => random = new System.Random(value); }

        public static int Range(int min, int max) => random.Next(min, max);

        public static float Range(float min, float max) => min + (max - min) * random.Next((1 << 24) + 1) / (1 << 24);
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, int> ints = new SortedDictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    // The host carries out a load after the frame, and ends on a quit.
    public static class Application
    {
        public static string[] levels = { };
        public static string loadedLevelName, loading;
        public static bool quitting;

        public static int loadedLevel => Array.IndexOf(levels, loadedLevelName);

        public static void LoadLevel(string name) => loading = name;
        public static void LoadLevel(int index) => loading = levels[index];
        public static void Quit() => quitting = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }
}
