// Stand-in for the Unity engine: time, input, random numbers, the application and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1;

        // One frame is 0.02 seconds of game time.
        public static float deltaTime => 0.02f * timeScale;
    }

    public enum KeyCode { Escape, Joystick1Button0, Joystick1Button1, Joystick1Button2, Joystick2Button0, Joystick2Button1, Joystick2Button2 }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>
        /// An axis that was never set gives 0 here, unlike Unity, which throws for an axis not set
        /// up in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);

        // The maximum is excluded.
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive > minInclusive ? generator.Next(minInclusive, maxExclusive) : minInclusive;

        // The maximum is included.
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * generator.Next(0, (1 << 24) + 1) / (1 << 24);

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f), angle = Range(0f, 2 * MathF.PI), r = MathF.Sqrt(1 - z * z);
                return new Vector3(r * MathF.Cos(angle), r * MathF.Sin(angle), z);
            }
        }
    }

    public static class Application
    {
        public static void Quit() => Engine.QuitCalled = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // The scene loads at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;

        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };
    }
}
