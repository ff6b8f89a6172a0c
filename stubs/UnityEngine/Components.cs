// Stand-in for the engine's components and assets. In place of a screen and speakers they print a
// line when a text is set or a sound plays; animation, particles and rendering only keep state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Material : Object { }

    public class AudioSource : Behaviour
    {
        public bool loop;
        public float pitch = 1;
        internal bool playing;
        public void Play() { playing = true; Engine.print("sound " + name); }
        /// <summary>
        /// The delay is ignored and the sound starts at once; Unity starts it after that many
        /// seconds.
        /// </summary>
        public void PlayDelayed(float delay) { Play(); }
        public void PlayOneShot(AudioClip clip) { Engine.print("sound " + name); }
        public void Stop() { playing = false; }
    }

    public class Animation : Behaviour
    {
        internal string clip;
        public bool Play() { clip = clip ?? ""; return true; }
        public bool Play(string name) { clip = name; return true; }
        /// <summary>
        /// The clip replaces the current one at once and the mode is ignored; Unity plays it after
        /// the others end.
        /// </summary>
        public void PlayQueued(string name, QueueMode mode = QueueMode.CompleteOthers) { clip = name; }
        public void Stop() { clip = null; }
        public void Stop(string name) { if (clip == name) clip = null; }
    }

    public enum QueueMode { CompleteOthers, PlayNow }

    public class Animator : Behaviour
    {
        internal readonly List<string> triggers = new List<string>();
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public class ParticleSystem : Component
    {
        internal int emitted;
        public void Emit(int count) { emitted += count; }
        /// <summary>
        /// Does nothing here; Unity starts the system emitting.
        /// </summary>
        public void Play() { }
    }

    public enum ForceMode2D { Force, Impulse }

    /// <summary>Moves its object by its velocity on each fixed step while not kinematic. Mass 1.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            float k = mode == ForceMode2D.Impulse ? 1 : Time.step;
            velocity = new Vector2(velocity.x + force.x * k, velocity.y + force.y * k);
        }
        /// <summary>
        /// Moves the object at once; Unity moves the body there during the next physics step.
        /// </summary>
        public void MovePosition(Vector2 p) { transform.position = new Vector3(p.x, p.y, transform.position.z); }
    }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collider2D collider { get; }
        internal Collision2D(Collider2D c) { collider = c; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer
    {
        public Material sharedMaterial;
    }

    public class TextMesh : Component
    {
        string value = "";
        public string text { get { return value; } set { this.value = value; Engine.print("text " + name + ": " + value); } }
    }

    public class Camera : Behaviour
    {
        /// <summary>The scene object "Main Camera".</summary>
        public static Camera main { get { return GameObject.Find("Main Camera")?.GetComponent<Camera>(); } }
    }

    public class RectTransform : Component
    {
        public Vector2 offsetMin, offsetMax;
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public Vector3 localPosition { get { return transform.localPosition; } set { transform.localPosition = value; } }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool blocksRaycasts = true, interactable = true, ignoreParentGroups;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string value = "";
        public Color color = Color.white;
        public string text { get { return value; } set { this.value = value; Engine.print("text " + name + ": " + value); } }
    }

    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;
        public Color color = Color.white;
        /// <summary>Clamped to 0..1, as the engine's UI does.</summary>
        public float fillAmount { get { return fill; } set { fill = System.Math.Clamp(value, 0, 1); } }
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite, pressedSprite;
    }

    public class Button : Behaviour
    {
        public SpriteState spriteState;
        public Image image { get { return GetComponent<Image>(); } }
    }
}
