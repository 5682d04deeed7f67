// Stand-in for the UnityEngine components that the scripts use besides physics: AudioSource and
// AudioClip, Animator with clips and animation events, Camera, TrailRenderer and Cloth. Unity
// cannot run here. There is no sound device or renderer: AudioSource records what plays so the
// host can show it, and the camera only converts screen points.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>Host hook: names of the clips played since the host last cleared it.</summary>
        public static readonly List<string> played = new List<string>();

        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            played.Add(clip.name);
        }

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip oneShot) => played.Add(oneShot.name);
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public float length;

        public void AddEvent(AnimationEvent evt) => events.Add(evt);
    }

    /// <summary>Each trigger plays its clip; the clip's events call their methods on the object's scripts.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<int, AnimationClip> _clips = new Dictionary<int, AnimationClip>();
        private AnimationClip _playing;
        private float _clipTime;

        public static int StringToHash(string name) => name.Aggregate(17, (hash, c) => hash * 31 + c);

        /// <summary>Host hook, in place of an animator controller: the clip that a trigger plays.</summary>
        public void SetClip(string trigger, AnimationClip clip) => _clips[StringToHash(trigger)] = clip;

        public void SetTrigger(int id)
        {
            if (_clips.TryGetValue(id, out var clip))
            {
                _playing = clip;
                _clipTime = -1e-6f;
            }
        }

        internal void Advance(float deltaTime)
        {
            if (_playing == null || !isActiveAndEnabled)
                return;
            var clip = _playing;
            float from = _clipTime;
            _clipTime += deltaTime;
            if (_clipTime >= clip.length)
                _playing = null;
            foreach (var evt in clip.events.Where(e => e.time > from && e.time <= _clipTime))
                gameObject.SendMessage(evt.functionName);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        /// <summary>z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = position.z * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float aspect = (float)Screen.width / Screen.height;
            var local = new Vector3((position.x / Screen.width * 2 - 1) * halfHeight * aspect, (position.y / Screen.height * 2 - 1) * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class TrailRenderer : Component
    {
        /// <summary>Nothing is drawn here, so there are no trail points to clear.</summary>
        public void Clear() { }
    }

    public struct ClothSphereColliderPair
    {
        public SphereCollider first;
    }

    public class Cloth : Component
    {
        public ClothSphereColliderPair[] sphereColliders = new ClothSphereColliderPair[0];
    }
}
