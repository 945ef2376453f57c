// Stand-in for Unity's built-in components (Camera, Animator, AudioSource, colliders): plain state the code reads back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public int cullingMask { get; set; } = -1;

        /// <summary>What the player sees of it: the size and viewport, and the background where it is opaque.</summary>
        public override string Describe()
        {
            return "size=" + orthographicSize.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) + " rect=" + rect + (backgroundColor.a > 0 ? " background=" + backgroundColor : "");
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> values = new Dictionary<string, bool>();
        /// <summary>
        /// Values are only stored; unlike Unity, no animation state reacts to them.
        /// </summary>
        public void SetBool(string name, bool value) { values[name] = value; }
    }

    public class AudioSource : Behaviour
    {
        double startedAt = double.NaN;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying
        {
            get
            {
                if (double.IsNaN(startedAt) || clip is null) return false;
                return loop || Engine.time < startedAt + clip.length;
            }
        }
        public void Play() { startedAt = Engine.time; }
        public void Stop() { startedAt = double.NaN; }
        /// <summary>
        /// Empty here: unlike Unity, no sound plays.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider { }
}
