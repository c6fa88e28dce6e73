// Stand-in for the Unity engine (UnityEngine): the built-in components. No renderer and no audio
// output: cameras project points, physics moves bodies and finds contacts, the rest keep state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public bool orthographic;
        public float orthographicSize = 5;

        /// <summary>Pixels from the bottom left, and the depth in front of the camera (negative behind).</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float half = orthographic ? orthographicSize : Mathf.Abs(l.z) * (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float k = Screen.height / 2f / (half == 0 ? 1e-6f : half);
            return new Vector3(Screen.width / 2f + l.x * k, Screen.height / 2f + l.y * k, l.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float half = orthographic ? orthographicSize : s.z * (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float k = half / (Screen.height / 2f);
            Vector3 l = new Vector3((s.x - Screen.width / 2f) * k, (s.y - Screen.height / 2f) * k, s.z);
            return transform.position + transform.rotation * l;
        }
    }

    public class Light : Behaviour { public float intensity = 1; }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, dopplerLevel = 1, maxDistance = 500;
        public bool playOnAwake = true;
        public AudioRolloffMode rolloffMode;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// In this stub isPlaying stays true until Stop, even with no clip set; in Unity it turns
        /// false once a non-looping clip ends, and Play without a clip does nothing.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    /// <summary>Draws nothing; its bounds are a box of the given size around the object.</summary>
    public class Renderer : Component
    {
        public Vector3 size = Vector3.one;
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale)); } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true, isKinematic;
    }

    /// <summary>A sphere of the given radius around the object.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger, enabled = true;
        public Rigidbody attachedRigidbody
        {
            get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
        }
        internal float worldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Collider thisCollider, otherCollider;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public class AnimationClip : Object { public float length = 1; }

    public class AnimationState { public float speed = 1, time; }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationState this[string name]
        {
            // In this stub any name gives a state, made on first use; Unity gives null for a name
            // with no clip in this Animation.
            get { AnimationState s; if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState(); return s; }
        }
        /// <summary>
        /// This stub only reports whether a default clip is set: nothing plays and no state's time
        /// moves, unlike Unity, which starts the default clip.
        /// </summary>
        public bool Play() { return clip != null; }
    }
}
