// Stand-in for the Unity engine: camera, 2D colliders, renderers, sound, Animator and the other
// components the game names. They keep their values and draw nothing. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// A fixed 800 by 480 that the host may overwrite; in Unity these are read-only properties
        /// that give the real window size.
        /// </summary>
        public static int width = 800;
        public static int height = 480;
    }

    /// <summary>An orthographic camera over the host's screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        /// <summary>
        /// This falls back to the first active camera even when none is tagged MainCamera, and it
        /// ignores the enabled flag. Unity gives null unless an enabled camera is tagged
        /// MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in Engine.Objects())
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c == null || !go.activeInHierarchy) continue;
                    if (go.tag == "MainCamera") return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        float UnitsPerPixel { get { return 2f * orthographicSize / pixelHeight; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - pixelWidth / 2f) * UnitsPerPixel, c.y + (p.y - pixelHeight / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / UnitsPerPixel + pixelWidth / 2f, (w.y - c.y) / UnitsPerPixel + pixelHeight / 2f, w.z - c.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z); }
    }

    public class Collider2D : Behaviour { }

    /// <summary>A box around its transform, scaled by it.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        /// <summary>
        /// Rotation is ignored here, unlike Unity's box collider, which turns with its transform.
        /// </summary>
        internal bool Contains(Vector2 p)
        {
            Vector3 s = transform.lossyScale;
            Vector3 c = transform.position;
            float cx = c.x + offset.x * s.x, cy = c.y + offset.y * s.y;
            float hx = System.Math.Abs(size.x * s.x) / 2, hy = System.Math.Abs(size.y * s.y) / 2;
            return p.x >= cx - hx && p.x <= cx + hx && p.y >= cy - hy && p.y <= cy + hy && hx > 0 && hy > 0;
        }
    }

    public static class Physics2D
    {
        /// <summary>The active collider that holds the point, the lowest z first.</summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            BoxCollider2D best = null;
            foreach (GameObject go in Engine.Objects())
            {
                BoxCollider2D box = go.GetComponent<BoxCollider2D>();
                if (box == null || !box.enabled || !go.activeInHierarchy || !box.Contains(point)) continue;
                if (best == null || go.transform.position.z < best.transform.position.z) best = box;
            }
            return best;
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }

        /// <summary>Tells the host that a renderer or image now shows another sprite.</summary>
        internal static Sprite Changed(Component c, Sprite old, Sprite value)
        {
            if (old != value) Engine.Notify(c, "sprite", old == null ? null : old.name, value == null ? null : value.name);
            return value;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Rendering.ShadowCastingMode shadowCastingMode;
        public bool receiveShadows;
    }

    public class SpriteRenderer : Renderer
    {
        Sprite current;
        public Color color = Color.white;

        public Sprite sprite
        {
            get { return current; }
            set { current = Sprite.Changed(this, current, value); }
        }
    }

    /// <summary>Records what it plays, for the host to print.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void PlayOneShot(AudioClip oneShot) { Engine.Notify(this, "sound", null, oneShot == null ? null : oneShot.name); }

        public void Play() { Engine.Notify(this, "sound", null, clip == null ? name : clip.name); }
        public void Stop() { }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    /// <summary>A clip the host gives an Animator: its length, the int parameter value that starts it,
    /// and the method sent to the GameObject when it reaches its end.</summary>
    public class AnimatorClip
    {
        public string name;
        public float length = 1f;
        public string parameter;
        public int value;
        public string endEvent;
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public List<AnimatorClip> clips = new List<AnimatorClip>();
        Dictionary<string, int> ints;
        AnimatorClip playing;
        float clipTime;

        /// <summary>
        /// There is no state machine. A changed value starts, from time zero, the clip tied to that
        /// parameter and value, whereas Unity takes its transitions from the controller.
        /// </summary>
        public void SetInteger(string parameter, int value)
        {
            if (ints == null) ints = new Dictionary<string, int>();
            int old;
            ints.TryGetValue(parameter, out old);
            ints[parameter] = value;
            if (old == value) return;
            if (playing != null && playing.parameter == parameter) playing = null;
            foreach (AnimatorClip c in clips)
                if (c.parameter == parameter && c.value == value) { playing = c; clipTime = 0; }
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            foreach (AnimatorClip c in clips)
                if (c.name == stateName) { playing = c; clipTime = normalizedTime * c.length; }
        }

        internal void Advance(float deltaTime)
        {
            if (playing == null || !enabled) return;
            clipTime += deltaTime * speed;
            // A clip plays once, stops and then sends its end method, where Unity would loop or
            // move on as its controller says.
            if (clipTime < playing.length) return;
            AnimatorClip ended = playing;
            playing = null;
            if (ended.endEvent != null) gameObject.SendMessage(ended.endEvent, null, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1f;

        public void Play() { }
        public void Stop() { }
    }

    public class Projector : Behaviour
    {
        public float orthographicSize;
    }

    public class Canvas : Behaviour { }

    public static class StaticBatchingUtility
    {
        /// <summary>Nothing is drawn here, so there is nothing to combine.</summary>
        public static void Combine(GameObject[] gos, GameObject staticBatchRoot) { }
    }
}
