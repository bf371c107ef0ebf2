// Stand-in for the Unity engine: the built-in components and assets the game's scripts touch. No real physics
// (bodies integrate gravity, drag and forces; the host delivers contacts), no rendering, no sound output.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public int cullingMask = -1;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.CompareTag("MainCamera")); }
        }
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        public float gravityScale = 1f;
        public bool isKinematic;
        Vector2 force;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += force;
            else this.force += force;
        }

        /// <summary>One fixed step with a mass of 1: a kinematic body only moves with its velocity.</summary>
        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                velocity += (new Vector2(0f, -9.81f) * gravityScale + force) * dt;
                velocity *= 1f / (1f + drag * dt);
            }
            force = Vector2.zero;
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public class PhysicsMaterial2D : Object
    {
        public PhysicsMaterial2D(string name) { this.name = name; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;
    }

    public class CircleCollider2D : Collider2D { }

    public class BoxCollider2D : Collider2D { }

    public class EdgeCollider2D : Collider2D { }

    /// <summary>A contact the host delivers: the other object and its collider.</summary>
    public class Collision2D
    {
        public Collision2D(GameObject other)
        {
            gameObject = other;
            collider = other.GetComponent<Collider2D>();
        }

        public GameObject gameObject { get; private set; }
        public Collider2D collider { get; private set; }
    }

    public class Material : Object { }

    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    /// <summary>A blank placeholder: only its size in world units.</summary>
    public class Sprite : Object
    {
        public Bounds bounds { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { name = texture.name, bounds = new Bounds(Vector3.zero, rect.size / pixelsPerUnit) };
        }
    }

    public class Font : Object
    {
        public Font(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        public int sortingOrder;
        public string sortingLayerName = "Default";

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;

        /// <summary>The sprite's size around the object; no sprite, no size.</summary>
        public override Bounds bounds { get { return new Bounds(transform.position, sprite == null ? Vector3.zero : sprite.bounds.size); } }
    }

    public class TrailRenderer : Renderer { }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = lengthSamples / (float)frequency };
        }
    }

    /// <summary>Plays nothing aloud: a clip counts as playing for its length.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        [NonSerialized] float playStart = float.NegativeInfinity;

        public bool isPlaying { get { return clip != null && Time.time - playStart < clip.length; } }

        public void Play() { playStart = Time.time; }

        public void Stop() { playStart = float.NegativeInfinity; }
    }

    /// <summary>
    /// The host's stand-in for an animator controller: the named states play in a loop, each for its length
    /// in seconds, from the moment the bool named by trigger turns true. Play jumps to a state by name.
    /// </summary>
    public class Animator : Behaviour
    {
        public string trigger;
        public List<string> stateNames = new List<string>();
        public List<float> stateLengths = new List<float>();
        [NonSerialized] string played = "";
        [NonSerialized] float startTime = -1f;

        public void SetBool(string name, bool value)
        {
            if (name != trigger) return;
            if (!value) startTime = -1f;
            else if (startTime < 0f) startTime = Time.time;
        }

        public void Play(string stateName)
        {
            played = stateName;
            int index = stateNames.IndexOf(stateName);
            startTime = index < 0 ? -1f : Time.time - stateLengths.Take(index).Sum();
        }

        public void Stop()
        {
            played = "";
            startTime = -1f;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (startTime < 0f || stateNames.Count == 0) return new AnimatorStateInfo(played, 0f);
            float t = Mathf.Max(0f, Time.time - startTime) % stateLengths.Sum();
            int i = 0;
            for (; i < stateNames.Count - 1 && t >= stateLengths[i]; i++) t -= stateLengths[i];
            return new AnimatorStateInfo(stateNames[i], t / stateLengths[i]);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        public AnimatorStateInfo(string state, float normalizedTime)
        {
            this.state = state;
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; private set; }

        public bool IsName(string name) { return state == name; }
    }

    public class CanvasRenderer : Component
    {
        public float alpha = 1f;

        public void SetAlpha(float alpha) { this.alpha = alpha; }
    }
}
