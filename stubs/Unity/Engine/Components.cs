// Stand-in for Unity's built-in components (Camera, Animator, AudioSource, colliders): plain state the code reads back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                var all = allCameras;
                return all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault();
            }
        }
        public static Camera[] allCameras { get { return Engine.live.OfType<Camera>().Where(c => c.isActiveAndEnabled).ToArray(); } }
        public static int allCamerasCount { get { return allCameras.Length; } }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public int cullingMask { get; set; } = -1;
        public float depth { get; set; }
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly HashSet<string> triggers = new HashSet<string>();
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        /// <summary>Stand-in only: the state last given to Play.</summary>
        public string CurrentState { get; private set; }
        public void SetTrigger(string name) { triggers.Add(name); }
        public void ResetTrigger(string name) { triggers.Remove(name); }
        /// <summary>Stand-in only: whether the trigger is set.</summary>
        public bool GetTrigger(string name) { return triggers.Contains(name); }
        public void SetBool(string name, bool value) { values[name] = value; }
        public bool GetBool(string name) { return values.TryGetValue(name, out var v) && v is bool b && b; }
        public void SetInteger(string name, int value) { values[name] = value; }
        public int GetInteger(string name) { return values.TryGetValue(name, out var v) && v is int i ? i : 0; }
        public void SetFloat(string name, float value) { values[name] = value; }
        public float GetFloat(string name) { return values.TryGetValue(name, out var v) && v is float f ? f : 0f; }
        public void Play(string stateName) { CurrentState = stateName; }
        public void Play(string stateName, int layer, float normalizedTime = 0f) { CurrentState = stateName; }
    }

    public class AudioSource : Behaviour
    {
        double startedAt = double.NaN;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }
        public bool isPlaying
        {
            get
            {
                if (double.IsNaN(startedAt) || clip is null) return false;
                return loop || Engine.time < startedAt + clip.length / System.Math.Max(pitch, 0.01f);
            }
        }
        public void Play() { startedAt = Engine.time; }
        public void Stop() { startedAt = double.NaN; }
        public void Pause() { startedAt = double.NaN; }
        public void UnPause() { Play(); }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
    }
}
