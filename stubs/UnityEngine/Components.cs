// Stand-in for the Unity engine (not Unity itself): cameras, canvases, renderers, sound and
// animation. Nothing is drawn or heard; each keeps the state that scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The enabled Camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.AllObjects(false))
                    if (go.tag == "MainCamera")
                        foreach (Component c in go.components)
                            if (c is Camera cam && cam.enabled) return cam;
                return null;
            }
        }

        // Screen and world coordinates coincide: the camera neither scales nor moves the view.
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        /// <summary>The clips played, in order (what a listener would have heard).</summary>
        public readonly List<string> played = new List<string>();

        public void Play() { if (clip != null) played.Add(clip.name); }
        public void Stop() { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>The state played last ("" before any).</summary>
        public string state = "";

        public void Play(string stateName) { state = stateName; }
        public void StopPlayback() { }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public void AddForce(Vector2 force, ForceMode2D mode) { velocity += force; }

        // Each frame the body moves by its velocity (gravity and collisions are not simulated).
        internal void Move(float deltaTime) { if (velocity != Vector2.zero) transform.position += (Vector3)(velocity * deltaTime); }
    }
}
