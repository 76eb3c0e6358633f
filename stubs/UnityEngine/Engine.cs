// A stand-in for the Unity engine's services: input, time, log, settings, sound, animation and scene loads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        // The engine's part holds and releases the axes.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void ResetInputAxes() => axes.Clear();
    }

    // Advanced by the engine's part.
    public static class Time
    {
        public static float time;
        public static float fixedTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        // Read by the engine's part, which stops after the frame.
        public static bool quitRequested { get; private set; }

        public static void Quit() => quitRequested = true;
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    // Nothing is heard: isPlaying tells what would be.
    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    // Nothing is drawn.
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
        public Color color;
    }

    public class Camera : Component
    {
        public Rect rect;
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
        private static Scene activeScene;

        public static Scene GetActiveScene() => activeScene;

        // Empties the scene; the engine's part builds the one loaded.
        public static void LoadScene(string sceneName)
        {
            activeScene = new Scene { name = sceneName };
            foreach (GameObject gameObject in GameObject.scene)
            {
                gameObject.destroyed = true;
            }
            GameObject.scene.Clear();
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Text : Component
    {
        public string text;
    }
}
