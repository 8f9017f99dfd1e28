// Stand-in for the Unity engine: the plain components and assets the game uses. Nothing is drawn or heard;
// each keeps what it was last given, so that the example can show it.
using System.Globalization;

namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static readonly Color white = new Color(1, 1, 1);

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a);
        }
    }

    /// <summary>A named blank placeholder for a sprite.</summary>
    public class Sprite
    {
        public readonly string name;

        public Sprite(string name)
        {
            this.name = name;
        }
    }

    /// <summary>A named placeholder for a sound.</summary>
    public class AudioClip
    {
        public readonly string name;

        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>Remembers the state it was last told to play.</summary>
    public class Animator : Component
    {
        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 800;
        public static int height { get; private set; } = 600;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>A whole number from min up to, but not including, max.</summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }
}
