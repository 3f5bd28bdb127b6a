// Part of the engine stand-in: logging, attributes, assets, renderers, audio, camera, physics and input.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
        public static void LogWarning(object message) { Console.WriteLine("[Warning] " + message); }
        public static void LogError(object message) { Console.WriteLine("[Error] " + message); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
        public readonly float height;

        public SpaceAttribute(float height) { this.height = height; }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public readonly string menuItem;

        public ContextMenu(string itemName) { menuItem = itemName; }
    }

    /// <summary>AddComponent adds the required component first when the object lacks it.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type;

        public RequireComponent(Type requiredComponent) { m_Type = requiredComponent; }
    }

    /// <summary>A named blank image.</summary>
    public sealed class Sprite : Object
    {
        public Rect rect { get; } = new Rect(0f, 0f, 100f, 100f);
    }

    public class Texture : Object
    {
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
    }

    /// <summary>A blank pixel buffer; the screen it reads is blank.</summary>
    public sealed class Texture2D : Texture
    {
        private readonly byte[] m_Pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_Pixels = new byte[width * height * (textureFormat == TextureFormat.RGB24 ? 3 : 4)];
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
            // ReadPixels always zeroes the whole buffer and ignores source, destX and destY; Unity
            // copies pixels from the active render target into the texture at that spot.
            Array.Clear(m_Pixels, 0, m_Pixels.Length);
        }

        public void Apply()
        {
            // Nothing to upload: the stand-in has no graphics device.
        }

        /// <summary>
        /// EncodeToJPG returns the texture's own raw pixel array, not encoded, and ignores quality;
        /// Unity returns a new byte array holding JPG data.
        /// </summary>
        public byte[] EncodeToJPG(int quality) { return m_Pixels; }
    }

    public sealed class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class Renderer : Component
    {
        private Material m_Material;

        /// <summary>This renderer's own material.</summary>
        public Material material { get { return m_Material ?? (m_Material = new Material()); } set { m_Material = value; } }
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField]
        private Sprite m_Sprite;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
    }

    public sealed class AudioClip : Object
    {
    }

    /// <summary>Prints what it plays.</summary>
    public sealed class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("[Audio] play " + (clip == null ? "nothing" : clip.name)); }
        public void Stop() { Console.WriteLine("[Audio] stop"); }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first running, enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get { return Engine.Live<Camera>().Find(c => c.enabled && c.CompareTag("MainCamera")); }
        }
    }

    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    /// <summary>A circle of radius around transform.position (x, y) for the trigger stand-in.</summary>
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size here is fixed at 1080 × 1920; Unity reports the current screen or window
        /// size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public static class Application
    {
        public static string productName { get { return "Arcade Racer"; } }
        public static string identifier { get { return "com.example.arcaderacer"; } }
    }

    public static class Input
    {
        /// <summary>True during the frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) { return Engine.s_Keys.Contains(key); }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
    }

    /// <summary>Form data to post; it keeps the fields it is given.</summary>
    public sealed class WWWForm
    {
        private readonly List<KeyValuePair<string, byte[]>> m_Fields = new List<KeyValuePair<string, byte[]>>();

        /// <summary>
        /// AddBinaryData drops fileName and keeps only the field name and bytes; Unity keeps the
        /// file name for the multipart form.
        /// </summary>
        public void AddBinaryData(string fieldName, byte[] contents, string fileName)
        {
            m_Fields.Add(new KeyValuePair<string, byte[]>(fieldName, contents));
        }
    }
}
