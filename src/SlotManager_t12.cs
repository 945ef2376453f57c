/*
 * Runs a slot round over two reel sets: the main reels and the sub reels held by actCommon12. The
 * active set is not stored here. It is inferred from which spin buttons SlotController_t12
 * currently shows, so the controller's mode methods must have run before a spin or a result
 * lookup. InitSymbols builds each main reel's starting strip. InitActCommonAndSpinStart locks the
 * buttons, starts the chosen reels and sends the spin request. GetResultSymbol then writes result
 * sprites into the matching set, using GetRandomSymbol as a fallback.
 */
using System;
using System.Collections;
using UnityEngine;
using NewInGame;

public class SlotManager_t12 : SlotManager {

	/// <summary>
	/// Typed references needed for the t12-only buttons and sub reels. The base ctrl and actCommon
	/// fields are still used alongside them.
	/// </summary>
	public SlotController_t12 ctrl12;
	public SlotActCommon_t12 actCommon12;

	/// <summary>
	/// Waits for the download, then instantiates the WinPopUp prefab from the bundle. If the bundle
	/// did not load, nothing happens and ctrl_pop keeps its prior value.
	/// </summary>
	public override IEnumerator LoadWinMsgBundle() {
		yield return StartCoroutine(DownloadManager.Instance.WaitDownload("WinPopUp.assetBundle"));
		
		AssetBundle m_Bundle = null;
		WWW www = DownloadManager.Instance.GetWWW("WinPopUp.assetBundle");
		m_Bundle = www.assetBundle;
		if (m_Bundle != null) {
			
			UnityEngine.Object _origin  = m_Bundle.LoadAsset("WinPopUp");
			GameObject go = UnityEngine.Object.Instantiate(_origin) as GameObject;
			// Keeps the asset's name instead of the Instantiate default, which appends "(Clone)".
			go.name = _origin.name;					
			go.SetActive(true);
			// Adds a popup controller only when none exists yet. Init then binds it to this
			// manager and to the prefab's WinPopUp component.
			if(ctrl_pop == null) {
				ctrl_pop = go.AddComponent<SlotPopupController> ();
			}
			ctrl_pop.Init (this, go.GetComponent<WinPopUp> ());
		}
	}

	public override IEnumerator InitActCommonAndSpinStart() {
		yield return StartCoroutine (actCommon.InitActCommon ());
		ctrl_sound.Play(SoundCtrlType.bgm_spin);
		ctrl_sound.Play(SoundCtrlType.spin_start);
		GC.Collect ();
		// All spin controls and the bet and info buttons are locked before the reels move.
		ctrl12.SetActiveButton_Spin (false);
		ctrl.SetUnActivityButtons_for_SpinStart();
		
		// The main reels run when the FS button shows, or when WS is hidden and any of spin, stop
		// or auto shows. Otherwise, with WS showing, only the sub reels run. GetResultSymbol uses
		// the same test to pick its target set.
		if( ((!ctrl12.bntSpin_WS.gameObject.activeSelf) && (ctrl12.btnSpin.gameObject.activeSelf || ctrl12.bntSpin_Stop.gameObject.activeSelf || ctrl12.bntSpin_Auto.gameObject.activeSelf)) || ctrl12.bntSpin_FS.gameObject.activeSelf ) {
			for(int i =0; i< reels.Length; i++) {
				reels[i].StartTween();
			}
		} else if( ctrl12.bntSpin_WS.gameObject.activeSelf ){
			for (int i = 0; i < actCommon12.subReels.Length; ++i) {
				actCommon12.subReels[i].StartTween();
			}
		}

		// DateTime ticks are 100 ns, so seconds times 10,000,000 gives ticks. For example, a
		// SpinMinSec of 1.5 sets the deadline 15,000,000 ticks after now.
		long minTick = (long)(SpinMinSec * 10000000f );
		nMinimum_TimeTick = DateTime.Now.Ticks + minTick;
		
		// The request is sent only after the deadline is set, so the minimum spin time counts from
		// reel start.
		_requestSpin ();
	}

	/// <summary>
	/// Picks a uniformly random pool index. When szSymbolSP is set, it rerolls until the key falls
	/// outside an excluded set: reel 1 excludes R2 to R5 and szSymbolSP, while every other reel
	/// (and the default -1) also excludes R1 and RD. The blurred sprite is returned only for an
	/// explicit reel number, with blur enabled and a blur sprite present.
	/// </summary>
	public override Sprite GetRandomSymbol(int _reelNo = -1) {
		int _idx = UnityEngine.Random.Range(0, symbolPool.Length);
		if(szSymbolSP != string.Empty) {
			if(_reelNo != 1) {
				while(symbolPool[_idx].key == "R1" || symbolPool[_idx].key == "R2" || symbolPool[_idx].key == "R3" || symbolPool[_idx].key == "R4" || symbolPool[_idx].key == "R5" || symbolPool[_idx].key == "RD" || symbolPool[_idx].key == szSymbolSP) {
					_idx = UnityEngine.Random.Range(0, symbolPool.Length);
				}
			} else {
				while(symbolPool[_idx].key == "R2" || symbolPool[_idx].key == "R3" || symbolPool[_idx].key == szSymbolSP || symbolPool[_idx].key == "R4" || symbolPool[_idx].key == "R5") {
					_idx = UnityEngine.Random.Range(0, symbolPool.Length);
				}
			}
		}
		if(useBlurSymbol && _reelNo != -1 && symbolPool[_idx].sprite_blur != null) {
			return symbolPool[_idx].sprite_blur; }
		return symbolPool[_idx].sprite_normal;
	}

	/// <summary>
	/// Sets the sprite at column _x, row _y from the matrix, which is indexed row first;
	/// out-of-range coordinates do nothing. The sprite index is column-major: with reelSetSize.y 3,
	/// _x 2 and _y 1 it is 3*2+1 = 7.
	/// </summary>
	public override void GetResultSymbol(int _x, int _y)
	{
		if(_y >= 0 && _y < actCommon.GetMatrix().Length && _x >= 0 && _x < actCommon.GetMatrix()[_y].Count)
		{
			int zindex = reelSetSize.y * _x + _y;
			string code = actCommon.GetMatrix()[_y][_x];
			bool exec = false;

			// The first matching key wins. exec records whether a sprite was placed, so the WX
			// pool and the random fallback are tried only in turn.
			for (int i = 0; i < symbolPool.Length; ++i)
			{
				if( code == symbolPool[i].key )
				{
					if( ((!ctrl12.bntSpin_WS.gameObject.activeSelf) && (ctrl12.btnSpin.gameObject.activeSelf || ctrl12.bntSpin_Stop.gameObject.activeSelf || ctrl12.bntSpin_Auto.gameObject.activeSelf)) || ctrl12.bntSpin_FS.gameObject.activeSelf ) {
						resultSymbols[zindex].sprite = symbolPool[i].sprite_normal;
						exec = true;
						break;
					}
					if( ctrl12.bntSpin_WS.gameObject.activeSelf && !ctrl12.btnSpin.gameObject.activeSelf ) {
						actCommon12.subResultSymbols[zindex].sprite = symbolPool[i].sprite_normal;
						exec = true;
						break;
					}
				}
			}

			// Codes absent from the main pool are looked up in symbolPool_WX.
			if (exec == false)
			{
				for (int i = 0; i < symbolPool_WX.Length; ++i)
				{
					if( code == symbolPool_WX[i].key )
					{
						if( ((!ctrl12.bntSpin_WS.gameObject.activeSelf) && (ctrl12.btnSpin.gameObject.activeSelf || ctrl12.bntSpin_Stop.gameObject.activeSelf || ctrl12.bntSpin_Auto.gameObject.activeSelf)) || ctrl12.bntSpin_FS.gameObject.activeSelf ) {
							resultSymbols[zindex].sprite = symbolPool_WX[i].sprite_normal;
							exec = true;
							break;
						}
						if( ctrl12.bntSpin_WS.gameObject.activeSelf && !ctrl12.btnSpin.gameObject.activeSelf ) {
							actCommon12.subResultSymbols[zindex].sprite = symbolPool_WX[i].sprite_normal;
							exec = true;
							break;
						}
					}
				}
			}

			// An unknown code still gets a sprite, a random normal one, because GetRandomSymbol is
			// called without a reel number.
			if (exec == false)
			{
				if( ((!ctrl12.bntSpin_WS.gameObject.activeSelf) && (ctrl12.btnSpin.gameObject.activeSelf || ctrl12.bntSpin_Stop.gameObject.activeSelf || ctrl12.bntSpin_Auto.gameObject.activeSelf)) || ctrl12.bntSpin_FS.gameObject.activeSelf ) {
					resultSymbols[zindex].sprite = GetRandomSymbol();
				} else if( ctrl12.bntSpin_WS.gameObject.activeSelf && !ctrl12.btnSpin.gameObject.activeSelf ){
					actCommon12.subResultSymbols[zindex].sprite = GetRandomSymbol();
				}
			}
		}
	}
	
	/// <summary>
	/// Builds one starting strip per main reel from a fresh copy of the nine keys, drawn without
	/// repeats. One of two seven-slot templates is chosen at random: template 0 takes two keys and
	/// template 1 takes three, with SP filling the rest. For example, template 1 with M2, F5 and W3
	/// gives "M2,SP,F5,SP,W3,SP,SP".
	/// </summary>
	public override void InitSymbols() {
		#region Template
		string _Number = "W5,W3,WD,RD,M2,M3,F5,F6,F7";
		string[] _format = new string[2] {
			"SP,{0},SP,{1},SP,SP,SP"
			, "{0},SP,{1},SP,{2},SP,SP"};
		string[] a_number= _Number.Split (','); 
		System.Collections.Generic.List<string> _result_a = new System.Collections.Generic.List<string> ();
		string _szBuf1 = string.Empty;
		string _szBuf2 = string.Empty;
		int _pick = 0;
		int _formatIdx = 0;
		for (int i = 0; i < reels.Length; i++) {
			_szBuf1 = string.Empty;
			_szBuf2 = string.Empty;
			
			_result_a.Clear ();
			for (int j = 0; j < a_number.Length; j++) {
				_result_a.Add (a_number[j]);
			}
			
			_formatIdx = UnityEngine.Random.Range(0, _format.Length);
			if( _formatIdx == 0 ) {
				for(int j=0;j<2;j++) {
					_pick = UnityEngine.Random.Range(0, _result_a.Count);
					// On reel 1 a key containing W is dropped and redrawn, at most three times.
					// The third redraw is kept even if it also contains W.
					if (i == 1) {
						if (_result_a[_pick].Contains ("W")) {
							_result_a.RemoveAt (_pick);
							_pick = UnityEngine.Random.Range (0, _result_a.Count);
							if (_result_a[_pick].Contains ("W")) {
								_result_a.RemoveAt (_pick);
								_pick = UnityEngine.Random.Range (0, _result_a.Count);
								if(_result_a[_pick].Contains("W")) {
									_result_a.RemoveAt(_pick);
									_pick = UnityEngine.Random.Range (0, _result_a.Count);
									_szBuf1 += _result_a[_pick];
								} else {
									_szBuf1 += _result_a [_pick];
								}
							} else {
								_szBuf1 += _result_a [_pick];
							}
						} else {
							_szBuf1 += _result_a [_pick];
						}
					} else if (i != 1) {
						if(_result_a[_pick].Equals("RD")) {
							_result_a.RemoveAt(_pick);
							_pick = UnityEngine.Random.Range (0, _result_a.Count);
							_szBuf1 += _result_a[_pick];
						} else {
							_szBuf1 += _result_a [_pick];
						}
					}
					if(j!=1) {
						_szBuf1 += ",";
					}
					// Removes whichever key was finally used, so it cannot be picked again for
					// this reel.
					_result_a.RemoveAt(_pick);
				}
				
				// The keys were joined with commas only to be split again for string.Format.
				string[] _symbols = _szBuf1.Split (',');
				_szBuf2 = string.Format(_format[_formatIdx], _symbols [0], _symbols [1]);
			} else {
				for(int j=0;j<3;j++) {
					_pick = UnityEngine.Random.Range(0, _result_a.Count);
					if (i == 1) {
						if (_result_a[_pick].Contains ("W")) {
							_result_a.RemoveAt (_pick);
							_pick = UnityEngine.Random.Range (0, _result_a.Count);
							if (_result_a[_pick].Contains ("W")) {
								_result_a.RemoveAt (_pick);
								_pick = UnityEngine.Random.Range (0, _result_a.Count);
								if(_result_a[_pick].Contains("W")) {
									_result_a.RemoveAt(_pick);
									_pick = UnityEngine.Random.Range (0, _result_a.Count);
									_szBuf1 += _result_a[_pick];
								} else {
									_szBuf1 += _result_a [_pick];
								}
							} else {
								_szBuf1 += _result_a [_pick];
							}
						} else {
							_szBuf1 += _result_a [_pick];
						}
					} else if (i != 1) {
						if(_result_a[_pick].Equals("RD")) {
							_result_a.RemoveAt(_pick);
							_pick = UnityEngine.Random.Range (0, _result_a.Count);
							_szBuf1 += _result_a[_pick];
						} else {
							_szBuf1 += _result_a [_pick];
						}
					}
					if(j!=2) {
						_szBuf1 += ",";
					}
					_result_a.RemoveAt(_pick);
				}

				string[] _symbols = _szBuf1.Split (',');
				_szBuf2 = string.Format(_format[_formatIdx], _symbols [0], _symbols [1], _symbols [2]);
			}
			
			// Each reel receives its index and its comma-separated strip.
			reels[i].Init(this, i, _szBuf2);
		}
		#endregion
	}
}
