// Stand-in for the engine's services and built-in components (UnityEngine): saved prefs in memory,
// touches that the host sets, an orthographic camera, Resources read from the shipped Resources
// folder, blank sprites, 2D trigger boxes and a silent audio device.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public enum TouchPhase { Began, Moved }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>The host sets the touches of each frame.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }

    public class Camera : Component
    {
        public static Camera main;
        public float orthographicSize = 5, aspect = 0.5625f;
        public int pixelWidth = 1080, pixelHeight = 1920;

        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3(
            (p.x / pixelWidth * 2 - 1) * orthographicSize * aspect, (p.y / pixelHeight * 2 - 1) * orthographicSize);
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>Reads path.* from the Resources folder beside the program; null when missing.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string[] found = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*");
            return found.Length == 0 ? null : new TextAsset { name = path, text = File.ReadAllText(found[0]) } as T;
        }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    /// <summary>A blank placeholder of the given size in world units.</summary>
    public class Sprite : Object
    {
        public Bounds bounds;
        public Sprite(float width, float height) { bounds.size = new Vector3(width, height); }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Collider2D : Component
    {
    }

    /// <summary>An axis-aligned trigger box; boxes raise the trigger messages as they start and stop overlapping.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(BoxCollider2D o)
        {
            Vector3 d = transform.position - o.transform.position;
            return Math.Abs(d.x) * 2 < size.x + o.size.x && Math.Abs(d.y) * 2 < size.y + o.size.y;
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Silent: it keeps the clips it was asked to play.</summary>
    public class AudioSource : Component
    {
        public List<AudioClip> Played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) { Played.Add(clip); }
    }
}
