// Stand-in for Unity's parts and assets that the game's scripts call: renderers, text, camera,
// immediate-mode GUI, animation, particles, audio and the handheld movie player. They keep what they
// are given so that it can be read; nothing is drawn or heard. Not Unity.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class TextAsset : Object { }
    public class AudioClip : Object { }
    public class RuntimeAnimatorController : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        Material m_Material;

        public bool enabled = true;
        public Material material
        {
            get { return m_Material ?? (m_Material = new Material()); }
            set { m_Material = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        List<Vector3> m_Positions = new List<Vector3>();

        public bool useWorldSpace;
        public Color startColor = Color.white;
        public Color endColor = Color.white;

        public int positionCount { get { return m_Positions.Count; } }

        public void SetVertexCount(int count)
        {
            while (m_Positions.Count < count)
                m_Positions.Add(Vector3.zero);
            m_Positions.RemoveRange(count, m_Positions.Count - count);
        }

        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
        public Vector3 GetPosition(int index) { return m_Positions[index]; }

        public void SetColors(Color start, Color end)
        {
            startColor = start;
            endColor = end;
        }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    /// <summary>Orthographic: orthographicSize is half the screen height in world units.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.SceneObjects())
                    if (go.tag == "MainCamera" && go.GetComponent<Camera>() != null)
                        return go.GetComponent<Camera>();
                return null;
            }
        }

        /// <summary>
        /// The camera is taken as unrotated and looking along +z, so its rotation is ignored,
        /// unlike Unity, which applies it.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float fUnitsPerPixel = 2f * orthographicSize / Screen.height;
            Vector3 vCamera = transform.position;
            return new Vector3(vCamera.x + (position.x - Screen.width / 2f) * fUnitsPerPixel,
                vCamera.y + (position.y - Screen.height / 2f) * fUnitsPerPixel, vCamera.z + position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(position), new Vector3(0f, 0f, 1f));
        }
    }

    public class GUIStyle
    {
        public static GUIStyle none { get { return new GUIStyle(); } }
    }

    public enum ScaleMode { ScaleToFit }

    /// <summary>A button is pressed on the frame button 0 went down inside its rect (origin top-left).
    /// Nothing is drawn.</summary>
    public static class GUI
    {
        public static bool Button(Rect position, Texture image) { return EngineHost.GuiButton(position); }
        public static bool Button(Rect position, Texture image, GUIStyle style) { return EngineHost.GuiButton(position); }
        public static bool Button(Rect position, string text, GUIStyle style) { return EngineHost.GuiButton(position); }
        public static void DrawTexture(Rect position, Texture image) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, int> m_Integers = new Dictionary<string, int>();

        public RuntimeAnimatorController runtimeAnimatorController;

        /// <summary>
        /// Any name is stored, and an unknown name reads as 0 with no message, unlike Unity, which
        /// warns when the controller has no parameter of that name.
        /// </summary>
        public void SetInteger(string name, int value) { m_Integers[name] = value; }
        public int GetInteger(string name) { return m_Integers.TryGetValue(name, out int value) ? value : 0; }

        // No animation runs in the stand-in; the state is only named.
        public void Play(string stateName) { }
    }

    /// <summary>The host sets each clip's length; a clip plays for length / speed seconds.</summary>
    public class AnimationState
    {
        public float length;
        public float speed = 1f;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        string m_sPlaying;
        float m_fStartedAt;

        /// <summary>
        /// An unknown name gets a new state of length 0, so IsPlaying on it is false at once,
        /// unlike Unity's indexer, which gives null for a clip the component lacks.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                if (!m_States.ContainsKey(name))
                    m_States[name] = new AnimationState();
                return m_States[name];
            }
        }

        /// <summary>
        /// This always returns true, unlike Unity's Play, which returns false when no clip has that
        /// name.
        /// </summary>
        public bool Play(string animation)
        {
            m_sPlaying = animation;
            m_fStartedAt = Time.time;
            return true;
        }

        public bool IsPlaying(string name)
        {
            return name == m_sPlaying && Time.time - m_fStartedAt < this[name].length / this[name].speed;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleEmitter : Component
    {
        public int particleCount { get; private set; }

        public void Emit() { particleCount++; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        /// <summary>Host surface: every clip played, in order.</summary>
        public List<AudioClip> playedClips = new List<AudioClip>();

        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop because no clip length is kept, unlike Unity, where it
        /// turns false when the clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            playedClips.Add(clip);
        }

        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { playedClips.Add(clip); }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public enum FullScreenMovieControlMode { Hidden }
    public enum FullScreenMovieScalingMode { AspectFill }

    /// <summary>Device stand-in: a full-screen movie is only logged.</summary>
    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Debug.Log("Handheld: full-screen movie " + path);
            return true;
        }
    }
}
