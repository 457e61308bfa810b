// Stand-in for Unity's engine: animation, rendering, camera, audio, UI and event components. Nothing
// is drawn or heard: the audio prints what would be heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Keeps the parameters that the scripts set; no state machine runs.</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = 1;
        public void ResetTrigger(string name) => parameters[name] = 0;

        /// <summary>Also true for a trigger that is set and not reset.</summary>
        public bool GetBool(string name) => GetFloat(name) != 0;
        public float GetFloat(string name) => parameters.TryGetValue(name, out float v) ? v : 0;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        /// <summary>Host: the placeholder sprite's size in world units.</summary>
        public Vector2 size = new Vector2(1, 1);
        public Bounds bounds => new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));
    }

    public class ParticleSystem : Component { }

    /// <summary>An orthographic camera that projects x and y only.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public int pixelWidth = 1920, pixelHeight = 1080;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Active())
                    if (go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixelsPerUnit = pixelHeight / (2 * orthographicSize);
            Vector3 p = transform.position;
            return new Vector3((position.x - p.x) * pixelsPerUnit + pixelWidth / 2f, (position.y - p.y) * pixelsPerUnit + pixelHeight / 2f, position.z - p.z);
        }
    }

    /// <summary>A named blank placeholder.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Plays nothing; prints a line when what would be heard changes.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        [NonSerialized] bool playing, paused, oneShots;

        static void Say(string what, object clip) => Console.WriteLine("[audio] " + what + " " + clip);

        public void Play()
        {
            playing = true;
            paused = false;
            Say("play", clip);
        }

        public void Pause()
        {
            if (!playing || paused) return;
            paused = true;
            Say("pause", clip);
        }

        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            Say("resume", clip);
        }

        public void Stop()
        {
            if (!playing && !oneShots) return;
            Say("stop", playing ? clip?.name : "effects");
            playing = paused = oneShots = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            oneShots = true;
            Say("one-shot", clip);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            Console.WriteLine($"[mixer] {name} = {value:0.00} dB");
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>The value stays between 0 and maxValue.</summary>
    public class Slider : Behaviour
    {
        float current, max = 1f;
        public float value { get => current; set => current = Math.Clamp(value, 0, max); }
        public float maxValue { get => max; set { max = value; current = Math.Clamp(current, 0, max); } }
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
        public UnityEngine.Color color = UnityEngine.Color.white;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
    }
}

namespace UnityEngine
{
    /// <summary>Editor drawing: does nothing here.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
