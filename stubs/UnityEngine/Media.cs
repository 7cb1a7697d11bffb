// Stand-in for the engine's audio, particles, animator, materials and immediate drawing (GUI,
// GL). Nothing is heard or drawn: plays, labels, textures and lines are recorded for the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        /// <summary>The object name of each Play, in order, until the host takes them.</summary>
        public static readonly List<string> Played = new List<string>();

        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Played.Add(gameObject.name);
        }

        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        float startTime;

        public float duration { get; set; } = 1;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float emissionRate { get; set; }
        public bool isPlaying { get; private set; }

        void Awake()
        {
            if (playOnAwake) Play();
        }

        public void Play()
        {
            isPlaying = true;
            startTime = Time.time;
        }

        /// <summary>Playing and not past its duration, or looping.</summary>
        public bool IsAlive() { return isPlaying && (loop || Time.time - startTime < duration); }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetFloat(string name, float value) { floats[name] = value; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public float GetFloat(string name) { float v; floats.TryGetValue(name, out v); return v; }
        public bool GetBool(string name) { bool v; bools.TryGetValue(name, out v); return v; }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }

        /// <summary>
        /// Always true here, while in Unity it returns false when the pass cannot be used.
        /// </summary>
        public bool SetPass(int pass) { return true; }
    }

    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    /// <summary>Records this frame's labels and textures, GUI coordinates (origin top left).</summary>
    public static class GUI
    {
        public static readonly List<string> Drawn = new List<string>();

        /// <summary>
        /// The style is ignored, and only the position and text are recorded.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style)
        {
            Drawn.Add("label " + position + " \"" + text + "\"");
        }

        /// <summary>
        /// Scale mode, blending and aspect are ignored, and only the position and texture name are
        /// recorded.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
        {
            Drawn.Add("texture " + position + " " + image.name);
        }
    }

    /// <summary>Records this frame's line segments, in the pixel coordinates they were given.</summary>
    public static class GL
    {
        public const int LINES = 1;
        public static readonly List<Vector3[]> Lines = new List<Vector3[]>();
        static Vector3? open;

        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadPixelMatrix() { }
        public static void Viewport(Rect pixelRect) { }
        /// <summary>
        /// The mode is ignored, and every two vertices form one recorded segment whatever primitive
        /// is asked for, unlike Unity, which draws by mode.
        /// </summary>
        public static void Begin(int mode) { open = null; }
        public static void End() { open = null; }
        public static void Color(Color c) { }

        public static void Vertex(Vector3 v)
        {
            if (open == null)
            {
                open = v;
                return;
            }
            Lines.Add(new[] { open.Value, v });
            open = null;
        }
    }
}
