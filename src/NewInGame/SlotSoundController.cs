namespace NewInGame
{
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>The machine's sounds: one music loop (the bgm names) and the effects played.</summary>
	public class SlotSoundController : MonoBehaviour
	{
		public SoundCtrlType bgm = SoundCtrlType.bgm_main;
		public bool bgmOn = true;
		/// <summary>The effects played, oldest first.</summary>
		public readonly List<SoundCtrlType> played = new List<SoundCtrlType>();

		public void Play(SoundCtrlType _type)
		{
			if (_type.ToString().Contains("bgm"))
			{
				bgm = _type;
				bgmOn = true;
			}
			else
				played.Add(_type);
		}

		public void Stop(SoundCtrlType _type)
		{
			if (bgm == _type)
				bgmOn = false;
			played.Remove(_type);
		}

		public override string Describe()
		{
			return bgmOn ? "music=" + bgm : null;
		}
	}
}
