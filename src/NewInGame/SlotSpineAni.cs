namespace NewInGame
{
	using System;
	using Spine.Unity;
	using UnityEngine;

	/// <summary>A Spine animation of the machine; animation i is the skeleton's animation named "i".</summary>
	public class SlotSpineAni : MonoBehaviour
	{
		public SkeletonGraphic _SkeletonGraphic;
		[NonSerialized] public bool isPlaying;

		public void Play()
		{
			Play(0, true);
		}

		/// <summary>Plays; isPlaying clears when a single play completes.</summary>
		public void Play(int _ani, bool _loop)
		{
			PlayNone(_ani, _loop).Complete += e => isPlaying = e.Loop;
		}

		/// <summary>Plays and leaves isPlaying set until the caller clears it.</summary>
		public Spine.TrackEntry PlayNone(int _ani, bool _loop)
		{
			isPlaying = true;
			return _SkeletonGraphic.AnimationState.SetAnimation(0, _ani.ToString(), _loop);
		}

		/// <summary>Plays _first once, then _next.</summary>
		public void PlayAdd(int _first, int _next, bool _loopNext)
		{
			PlayNone(_first, false);
			_SkeletonGraphic.AnimationState.AddAnimation(0, _next.ToString(), _loopNext, 0f);
		}

		public float GetAnimationTime(int _ani)
		{
			return SkeletonAnimation.DefaultDuration;
		}
	}
}
