// Stand-in for Unity's value types, settings and services (Vector3, Color, PlayerPrefs, Debug,
// Application, Input, QualitySettings, SystemInfo, IMGUI, ...) and its plain components (Rigidbody,
// Collider, Camera, Light, Animator, AudioSource, MeshRenderer). Values are kept, nothing is
// rendered or simulated; what reaches the phone's user is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", x, y, z, w); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        /// <summary>
        /// Returns the words white and red for those two colours in this stub, unlike Unity, which
        /// always prints the RGBA values.
        /// </summary>
        public override string ToString()
        {
            if (Equals(white)) return "white";
            if (Equals(red)) return "red";
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public static class Mathf
    {
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Clamp01(float value) { return Math.Clamp(value, 0f, 1f); }
    }

    public static class Random
    {
        static System.Random source = new System.Random();
        /// <summary>The maximum is excluded.</summary>
        public static int Range(int min, int max) { return max <= min ? min : source.Next(min, max); }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    /// <summary>In memory; DeleteAll is a fresh install.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) { return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        /// <summary>
        /// Writes nothing in this stub, unlike Unity, which stores the values on the device.
        /// </summary>
        public static void Save() { }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum RuntimePlatform { Android = 11 }

    public static class Application
    {
        /// <summary>
        /// Always Android here, whereas Unity reports the platform the game actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static void OpenURL(string url) { Console.WriteLine("url " + url); }
        public static void Quit() { Console.WriteLine("quit"); }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        /// <summary>True in the frame the start program presses the key; Escape is the back key.</summary>
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
        public static int antiAliasing;
        public static int level = 3;
        /// <summary>
        /// Only records the index and ignores applyExpensiveChanges, unlike Unity, which applies
        /// that quality level's settings.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Light sun;
        public static Color fogColor;
    }

    public static class SystemInfo
    {
        /// <summary>The device's memory in MB.</summary>
        public static int systemMemorySize { get; internal set; } = 4096;
    }

    public static class Handheld
    {
        public static void Vibrate() { Console.WriteLine("vibrate"); }
    }

    /// <summary>
    /// Fixed at 1920 by 1080 in this stub, while Unity gives the current screen size.
    /// </summary>
    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
    }

    /// <summary>Records what is drawn; a button is true in the frame the start program presses it.</summary>
    public static class GUI
    {
        public static GUISkin skin = new GUISkin();

        public static void Label(Rect position, string text) { Engine.guiNow.Add(text); }
        public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }

        public static bool Button(Rect position, string text)
        {
            Engine.guiNow.Add("[" + text.Replace('\n', ' ') + "]");
            return Engine.guiPressed == text.Replace('\n', ' ');
        }
    }

    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000f;
    }

    public class Light : Behaviour { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true until Stop here, whereas in Unity it turns false once a non-looping
        /// clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>Keeps the parameters set on it.</summary>
    public class Animator : Behaviour
    {
        public Dictionary<string, float> parameters = new Dictionary<string, float>();
        public void SetFloat(string name, float value) { parameters[name] = value; }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
        public override string ToString() { return name + " offset " + mainTextureOffset; }
    }

    public class MeshRenderer : Component
    {
        public Material[] sharedMaterials = new Material[0];
        bool instanced;

        /// <summary>The first call makes this renderer's own copy.</summary>
        public Material material
        {
            get
            {
                if (!instanced)
                {
                    sharedMaterials = sharedMaterials.Select(m => new Material { name = m.name + " (Instance)", mainTextureOffset = m.mainTextureOffset }).ToArray();
                    instanced = true;
                }
                return sharedMaterials[0];
            }
        }

        /// <summary>
        /// Returns the shared array without making copies, unlike Unity, where reading materials
        /// gives this renderer its own instances.
        /// </summary>
        public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
    }
}
