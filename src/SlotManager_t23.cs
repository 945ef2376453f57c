using kr.co.brisavik.slotgame.base_;
using NewInGame;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlotManager_t23 : SlotManager {

	public override System.Collections.IEnumerator InitActCommonAndSpinStart() {
		// This must finish first, because data_spin is read right after it.
		yield return StartCoroutine(actCommon.InitActCommon());

		ctrl_sound.Play(SoundCtrlType.bgm_spin);	// 스핀 후 배경 사운드 실행
		// The start sound plays in every case except one: it is skipped only when the current
		// status is not "WS" and the next status is "WS".
		if (actCommon.data_spin == null)
			ctrl_sound.Play(SoundCtrlType.spin_start);	// 스핀 시작 사운드 실행
		else if (!actCommon.data_spin.status.now_status.Equals("WS")
				&& actCommon.data_spin.status.next_status.Equals("WS"))
		{ }
		else if (actCommon.data_spin.status.now_status.Equals("WS")
		          && !actCommon.data_spin.status.next_status.Equals("WS"))
			ctrl_sound.Play(SoundCtrlType.spin_start);	// 스핀 시작 사운드 실행
		else
			ctrl_sound.Play(SoundCtrlType.spin_start);	// 스핀 시작 사운드 실행

		// 작업 종료 후 처리할 기능이 존재하므로, 메모리 정리하여 erase 시는 버벅임 에러가 발생 되지 않도록 처리.
		System.GC.Collect();

		for( int i = 0; i < reels.Length; i++) {
			reels[i].StartTween();
		}

		// DateTime ticks are 100 ns, so seconds times 10,000,000 gives ticks; for example, a
		// SpinMinSec of 1.5 gives 15,000,000 ticks added to the current time.
		long minTick = (long)(SpinMinSec * 10000000.0f);
		nMinimum_TimeTick = System.DateTime.Now.Ticks + minTick;
		_requestSpin();

		yield break;
	}

	/// <summary>
	/// This does the same as the spin start but never calls _requestSpin.
	/// </summary>
	public virtual System.Collections.IEnumerator InitActCommon_forPayLine_Step() {
		yield return StartCoroutine(actCommon.InitActCommon());

		// 작업 종료 후 처리할 기능이 존재하므로, 메모리 정리하여 erase 시는 버벅임 에러가 발생 되지 않도록 처리.
		System.GC.Collect();
		
		ctrl_sound.Play(SoundCtrlType.bgm_spin);	// 스핀 후 배경 사운드 실행
		if (actCommon.data_spin == null)
			ctrl_sound.Play(SoundCtrlType.spin_start);	// 스핀 시작 사운드 실행
		else if (!actCommon.data_spin.status.now_status.Equals("WS")
				&& actCommon.data_spin.status.next_status.Equals("WS"))
		{ }
		else if(actCommon.data_spin.status.now_status.Equals("WS")
		         && !actCommon.data_spin.status.next_status.Equals("WS"))
			ctrl_sound.Play(SoundCtrlType.spin_start);	// 스핀 시작 사운드 실행
		else
			ctrl_sound.Play(SoundCtrlType.spin_start);	// 스핀 시작 사운드 실행
				
		for( int i = 0; i < reels.Length; i++) {
			reels[i].StartTween();
		}
		
		long minTick = (long)(SpinMinSec * 10000000.0f);
		nMinimum_TimeTick = System.DateTime.Now.Ticks + minTick;

		yield break;
	}
}
