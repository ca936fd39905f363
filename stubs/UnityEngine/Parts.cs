// A plain stand-in for the Unity engine's rendering, audio and animation parts, which can't be
// had here: see README.md. They hold their values and draw or play nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds parameters. A scene may attach animation events: a method called by name on the
    /// object a set time after a trigger is set, or after the object starts.
    /// </summary>
    public sealed class Animator : MonoBehaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        [SerializeField] List<AnimationEvent> events = new List<AnimationEvent>();

        [Serializable]
        struct AnimationEvent
        {
            public string trigger;
            public float time;
            public string method;
        }

        /// <summary>
        /// Calls method seconds after trigger is set, or after the object starts when trigger is
        /// null.
        /// </summary>
        public void AddEvent(string trigger, float seconds, string method)
        {
            events.Add(new AnimationEvent { trigger = trigger, time = seconds, method = method });
        }

        void Start()
        {
            Fire(null);
        }

        void Fire(string trigger)
        {
            foreach (var e in events)
            {
                if (e.trigger == trigger)
                {
                    var method = e.method;
                    Engine.Schedule(this, e.time, () => Engine.SendMessage(gameObject, method));
                }
            }
        }

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetLayerWeight(int layerIndex, float weight) { layerWeights[layerIndex] = weight; }
        public void ResetTrigger(string name) { parameters.Remove(name); }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            Fire(name);
        }

        public bool GetBool(string name)
        {
            object value;
            return parameters.TryGetValue(name, out value) && value is bool b && b;
        }
    }

    /// <summary>
    /// Plays nothing; it records each clip it starts, for the host to print.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        public static readonly List<AudioClip> started = new List<AudioClip>();
        public AudioClip clip;
        public float volume = 1f;

        public void Play()
        {
            PlayOneShot(clip);
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, where it stops the clip that is playing.
        /// </summary>
        public void Stop()
        {
        }

        /// <summary>
        /// volumeScale is ignored here; Unity scales the clip's volume by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip != null)
            {
                started.Add(clip);
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public Material sharedMaterial;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public enum TextAlignment
    {
        Left,
        Center,
        Right,
    }

    public sealed class TextMesh : Component
    {
        public string text = string.Empty;
        public TextAlignment alignment;
    }

    /// <summary>
    /// Alpha stays within 0..1.
    /// </summary>
    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1f;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Math.Clamp(value, 0f, 1f); }
        }
    }

    /// <summary>
    /// Orthographic only; its screen is the whole of Screen.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0, 0, 1, 1);
        public float nearClipPlane = 0.3f;

        public static Camera main
        {
            get
            {
                foreach (var camera in Object.FindObjectsOfType<Camera>())
                {
                    if (camera.enabled && camera.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public int pixelWidth
        {
            get { return (int)(Screen.width * rect.width); }
        }

        public int pixelHeight
        {
            get { return (int)(Screen.height * rect.height); }
        }

        /// <summary>
        /// The camera's rotation is ignored here, unlike Unity, which maps the point through the
        /// camera's whole transform.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var center = transform.position;
            var aspect = (float)pixelWidth / pixelHeight;
            return new Vector3(
                center.x + (position.x - 0.5f) * 2f * orthographicSize * aspect,
                center.y + (position.y - 0.5f) * 2f * orthographicSize,
                center.z + position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
        }
    }

    public enum TextAnchor
    {
        UpperLeft,
    }

    public sealed class GUIStyleState
    {
        public Color textColor;
    }

    public sealed class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    /// <summary>
    /// Draws nothing; it keeps what this frame drew, for the host to read.
    /// </summary>
    public static class GUI
    {
        public static readonly List<string> drawn = new List<string>();
        public static Color color = Color.white;

        public static void Label(Rect position, string text, GUIStyle style)
        {
            drawn.Add("label " + text);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            drawn.Add("texture " + image.name + " " + color + " " + position);
        }
    }

    public static class Screen
    {
        public static int width = 640;
        public static int height = 360;

        /// <summary>
        /// fullscreen is ignored in this stub; Unity switches the display mode by it.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Time
    {
        /// <summary>
        /// A constant here; in Unity fixedDeltaTime is a property that can be set.
        /// </summary>
        public const float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;

        public static float deltaTime { get; internal set; }

        public static float time
        {
            get { return (float)Engine.time; }
        }
    }

    public enum KeyCode
    {
        O,
        Keypad1,
        Keypad2,
        Keypad3,
    }

    /// <summary>
    /// The host sets what is held once a frame; Down is the first frame held, Up the first frame
    /// after release.
    /// </summary>
    public static class Input
    {
        static HashSet<string> s_Held = new HashSet<string>();
        static HashSet<string> s_Previous = new HashSet<string>();
        static Dictionary<string, float> s_Axes = new Dictionary<string, float>();

        public static void SetFrame(IEnumerable<string> held, IDictionary<string, float> axes)
        {
            s_Previous = s_Held;
            s_Held = new HashSet<string>(held);
            s_Axes = new Dictionary<string, float>(axes);
        }

        /// <summary>
        /// An unknown name reads as not held here, while Unity throws an ArgumentException for a
        /// button that is not set up in the input settings.
        /// </summary>
        public static bool GetButton(string buttonName) { return s_Held.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return s_Held.Contains(buttonName) && !s_Previous.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return !s_Held.Contains(buttonName) && s_Previous.Contains(buttonName); }
        /// <summary>
        /// Reads the key's enum name as a button name; Unity keeps key codes apart from named
        /// buttons.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return GetButtonDown(key.ToString()); }

        /// <summary>
        /// An unknown axis gives 0 here; Unity throws an ArgumentException.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float value;
            return s_Axes.TryGetValue(axisName, out value) ? value : 0f;
        }
    }

    /// <summary>
    /// Kept in memory for the whole run.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, float> s_Floats = new Dictionary<string, float>();

        public static void SetFloat(string key, float value) { s_Floats[key] = value; }

        public static float GetFloat(string key)
        {
            float value;
            return s_Floats.TryGetValue(key, out value) ? value : 0f;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Fixed values in this stub; Unity reports whether the player is running and whether it
        /// runs in the editor.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }

        /// <summary>
        /// Set once the code asks to quit; the host ends.
        /// </summary>
        public static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
        }
    }
}
