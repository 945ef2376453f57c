// Stand-in for spine-unity (SkeletonAnimation, SkeletonGraphic, SkeletonDataAsset): only the members this project calls.
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
    }

    /// A skeleton that plays AnimationName on track 0 and advances its state every frame.
    public class SkeletonAnimation : MonoBehaviour
    {
        /// How long every animation lasts, in seconds of engine time.
        public static float DefaultDuration = 1f;

        private Spine.AnimationState _state;
        [SerializeField] private string _animationName = "";

        public Spine.AnimationState state
        {
            get
            {
                Initialize(false);
                return _state;
            }
        }

        /// Setting plays the animation on track 0, once; empty clears the track.
        public string AnimationName
        {
            get
            {
                TrackEntry entry = state.GetCurrent(0);
                return entry != null ? entry.Animation.Name : "";
            }
            set
            {
                _animationName = value ?? "";
                Play();
            }
        }

        /// Makes the state; with overwrite a fresh one (handlers dropped) that replays AnimationName.
        public void Initialize(bool overwrite)
        {
            if (_state != null && _state.owner == this && !overwrite)
            {
                return;
            }
            _state = new Spine.AnimationState { owner = this };
            Play();
        }

        private void Play()
        {
            if (_animationName.Length == 0)
            {
                state.ClearTrack(0);
            }
            else
            {
                state.SetAnimation(0, _animationName, false);
            }
        }

        private void Update()
        {
            state.Update(Time.deltaTime);
        }

        public override string Describe()
        {
            return "anim=" + AnimationName;
        }
    }

    public class SkeletonGraphic : MaskableGraphic
    {
        private Spine.AnimationState _state;

        public Spine.AnimationState AnimationState
        {
            get
            {
                Initialize(false);
                return _state;
            }
        }

        public void Initialize(bool overwrite)
        {
            if (_state == null || _state.owner != this || overwrite)
            {
                _state = new Spine.AnimationState { owner = this };
            }
        }

        private void Update()
        {
            AnimationState.Update(Time.deltaTime);
        }

        public override string Describe()
        {
            TrackEntry entry = AnimationState.GetCurrent(0);
            return "anim=" + (entry != null ? entry.Animation.Name : "");
        }
    }
}
