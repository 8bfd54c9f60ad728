// Stand-in for the Unity engine (not Unity itself): cameras, canvases, renderers, sound and
// animation. Nothing is drawn or heard; each keeps the state that scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;
        public Color backgroundColor = Color.black;
        public float fieldOfView = 60f;
        public float depth;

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
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
        public Vector3 ViewportToWorldPoint(Vector3 p) { return new Vector3(p.x * Screen.width, p.y * Screen.height, p.z); }
        public Vector3 WorldToViewportPoint(Vector3 p) { return ScreenToViewportPoint(p); }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(p, Vector3.forward); }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
        public RenderMode renderMode;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public float planeDistance = 100f;
        public bool overrideSorting;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public Material material = new Material();
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float time;
        float endsAt = -1f;
        bool paused;

        /// <summary>The clips played, in order (what a listener would have heard).</summary>
        public readonly List<string> played = new List<string>();

        // A clip plays for its length on the simulated clock; one of unknown length plays for a
        // second. A looping clip plays until stopped.
        public bool isPlaying { get { return !paused && endsAt >= 0 && (loop || Time.time < endsAt); } }

        public void Play()
        {
            paused = false;
            if (clip == null) return;
            endsAt = Time.time + (clip.length > 0 ? clip.length : 1f);
            played.Add(clip.name);
        }

        public void PlayOneShot(AudioClip c) { if (c != null) played.Add(c.name); }
        public void PlayOneShot(AudioClip c, float volumeScale) { PlayOneShot(c); }
        public void Stop() { endsAt = -1f; paused = false; }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime;
        public float length;
        public bool IsName(string name) { return state == name; }
    }

    public class RuntimeAnimatorController : Asset { }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>The state played last ("" before any).</summary>
        public string state = "";
        /// <summary>The triggers set, in order.</summary>
        public readonly List<string> triggers = new List<string>();

        public void Play(string stateName) { state = stateName; }
        public void StopPlayback() { }
        public void Play(string stateName, int layer) { state = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
        public void SetTrigger(string name) { triggers.Add(name); parameters[name] = true; }
        public void ResetTrigger(string name) { parameters[name] = false; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state, normalizedTime = 1f, length = 1f }; }
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public bool isKinematic;
        public float angularVelocity;
        public void AddForce(Vector2 force) { velocity += force; }
        public void AddForce(Vector2 force, ForceMode2D mode) { velocity += force; }

        // Each frame the body moves by its velocity (gravity and collisions are not simulated).
        internal void Move(float deltaTime) { if (velocity != Vector2.zero) transform.position += (Vector3)(velocity * deltaTime); }
    }
}
