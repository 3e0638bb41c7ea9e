// Stand-in for the Unity engine's assets, sound, animation, cameras and immediate-mode GUI. Nothing is
// rendered or heard: sounds are written to standard output, drawn textures are recorded for the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() { PlayClipAtPoint(clip, transform.position); }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Debug.Log("sound: " + clip.name); }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public sealed class AnimationState
    {
        /// <summary>
        /// Speed is stored but never read, so a clip counts as playing for exactly its length
        /// whatever its speed, unlike Unity, where speed changes how long it plays.
        /// </summary>
        public float speed = 1;
        public int layer;
        internal AnimationClip clip;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;
        float playedAt;

        // The default clip: the first one added.
        public AnimationClip clip;

        public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { clip = clip };
            if (this.clip == null) this.clip = clip;
        }

        public bool Play(string animation)
        {
            if (!states.ContainsKey(animation)) return false;
            playing = animation;
            playedAt = Time.time;
            return true;
        }

        // Until the clip's length has passed.
        public bool IsPlaying(string name) { return playing == name && Time.time < playedAt + states[name].clip.length; }
        public bool isPlaying { get { return playing != null && IsPlaying(playing); } }
    }

    public class Animator : Behaviour
    {
        public string state { get; private set; }

        public void Play(string stateName) { state = stateName; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>
        /// Gives the Camera of the first active object tagged MainCamera, or null if that object
        /// has none, even when a later tagged object has one; Unity picks the first enabled camera
        /// with the tag.
        /// </summary>
        public static Camera main
        {
            get
            {
                GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
                return g ? g.GetComponent<Camera>() : null;
            }
        }
    }

    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image) { Engine.drawn.Add((image, position)); }

        // No mouse here; the game's own buttons are uGUI buttons that call their handlers.
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
    }

    public class GUIText : Behaviour { }

    public class GUITexture : Behaviour
    {
        // In screen pixels, origin bottom left.
        public Rect pixelInset;

        public bool HitTest(Vector3 screenPosition)
        {
            return screenPosition.x >= pixelInset.x && screenPosition.x < pixelInset.x + pixelInset.width
                && screenPosition.y >= pixelInset.y && screenPosition.y < pixelInset.y + pixelInset.height;
        }
    }
}
