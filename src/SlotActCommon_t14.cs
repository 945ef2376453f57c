/*
 * Drives the t14 slot's feature presentations on top of SlotActCommon: the BN dice bonus with its
 * start and result popups, the WS card pick, mode entry and exit for FS, WS and WW, and symbol
 * highlighting. The bonus and card flows are coroutines that show a popup and then poll a bool
 * flag each frame until a button handler flips it or a SlotSetting tick deadline passes. isBnStart
 * and isWsCard are the flags shared this way between the coroutines and the OnBtn_ handlers. Spin
 * results come from Get_ResSpinData for the "matrix" ext data. Picking a WS card swaps the sprites
 * of symbolPool entries 3 to 5, and OnStep_ModeEnd swaps them back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using NewInGame;

public class SlotActCommon_t14 : SlotActCommon {
	
	/////////////////////////////////////////////////////////////////////////////
	#region # Dice

	public SlotSpineAni[] aniDice;
	public GameObject stBack_BN;

	public SlotSpineAni aniPopupStart_BN;
	public GameObject stStartButton;

	public SlotSpineAni aniPopupResult_BN;
	public Text szPopupResult_BN_TotalBet;
	public Text szPopupResult_BN_CoinCount;

	//
	private bool isBnStart = false;

	/// <summary>
	/// Running value the tween writes each frame; it starts at 0 and climbs toward nBnCoin.
	/// </summary>
	private long tempBnCoin = 0;
	/// <summary>
	/// Final bonus payout taken from BN.money; also the amount handed to the share call.
	/// </summary>
	private long nBnCoin = 0;

	/// <summary>
	/// Kept so BnCoin_Update can kill the count-up once the player collects.
	/// </summary>
	private DG.Tweening.Tweener bnTweener;

	/// <summary>
	/// Ends the start popup's wait loop in OnStep_Init_Result_AllPayLines.
	/// </summary>
	public void OnBtn_BN_StartGame() {
		this.isBnStart = true;
		this.mgr.ctrl_sound.Play (SoundCtrlType.click);
	}

	public ShareCheck shareFB;

	/// <summary>
	/// Shares nBnCoin, then runs the collect path so the result popup's wait also ends.
	/// </summary>
	public void OnBtn_BN_Share() {
		this.mgr.OnBtn_FacebookShare_WildPopup(this.nBnCoin);
		this.OnBtn_BN_CollectOnly ();
	}

	/// <summary>
	/// Clearing the flag ends whichever result wait loop is running and makes the next tween update
	/// kill the count-up.
	/// </summary>
	public void OnBtn_BN_CollectOnly() {
		this.isBnStart = false;
		this.mgr.ctrl_sound.Play (SoundCtrlType.click);
	}

	/// <summary>
	/// Called on each tween update. While the bonus runs, it shows tempBnCoin with digit grouping,
	/// e.g. 12345 as "$ 12,345". Once the flag is false, it kills the tween and leaves the text at
	/// the last value shown.
	/// </summary>
	private void BnCoin_Update() {
		if (this.isBnStart) {
			szPopupResult_BN_CoinCount.text = string.Format("$ {0:###,##0}", this.tempBnCoin);
		} else {
			this.bnTweener.Kill ();
		}
	}

	/// <summary>
	/// Writes the exact final payout when the count-up reaches its end.
	/// </summary>
	private void BnCoin_Complete() {
		szPopupResult_BN_CoinCount.text = string.Format("$ {0:###,##0}", this.nBnCoin);
	}

	/// <summary>
	/// Plays the BN dice bonus only when the spin's new status is "BN"; any other status yields
	/// nothing. Order: start popup, wait for a click or a timeout, dice shown one by one, result
	/// popup with a count-up, two waits that a collect or share cuts short, then every die and box
	/// object is hidden.
	/// </summary>
	public override IEnumerator OnStep_Init_Result_AllPayLines()
	{
		if(data_spin.status.new_status == "BN")
		{
			// Reset so a click left over from an earlier bonus cannot skip the start wait.
			this.isBnStart = false;

			if(shareFB != null)
			{
				shareFB.Init();
			}

			this.stStartButton.SetActive(false);
			aniPopupStart_BN.gameObject.SetActive(false);
			aniPopupResult_BN.gameObject.SetActive(false);

			this.stBack_BN.SetActive(true);
			for(int j=0; j<this.aniDice.Length; ++j)
			{
				this.aniDice[j].gameObject.SetActive(false);
			}

			// Show Pop Up
			aniPopupStart_BN.gameObject.SetActive(true);
			aniPopupStart_BN.PlayAdd(0, 1, true);
			yield return new WaitForSeconds(0.3f);
			this.stStartButton.SetActive(true);
			this.mgr.ctrl_sound.Play (SoundCtrlType.wildwild_start);

			// Wait click
			long _tick = SlotSetting.GetAddTimeTick(10d);
			while(!this.isBnStart && _tick > SlotSetting.GetNowTimeTick())
			{
				yield return null;
			}

			// Pop Up Close
			aniPopupStart_BN.gameObject.SetActive(false);
			this.stBack_BN.SetActive(false);


			// Dice!!!
			this.isBnStart = true;
			// Each effection entry is read as [y, x, w]: the cell picks the die through
			// GetSymbolIndex, and w picks animation track w-1. For example, [1, 2, 3] plays track
			// 2 on the die at y 1, x 2. Each die gets 1.5 seconds before its aniBox entry is
			// hidden.
			for(int j=0; j<this.Get_ResSpinData<Spin_matrix_ext_t14>("matrix").ext.BN.effection.Length; ++j)
			{
				int _y = this.Get_ResSpinData<Spin_matrix_ext_t14>("matrix").ext.BN.effection[j][0];
				int _x = this.Get_ResSpinData<Spin_matrix_ext_t14>("matrix").ext.BN.effection[j][1];
				int _w = this.Get_ResSpinData<Spin_matrix_ext_t14>("matrix").ext.BN.effection[j][2];

				int _idx = mgr.GetSymbolIndex(_y, _x);

				this.aniDice[_idx].gameObject.SetActive(true);
				this.aniDice[_idx].Play(_w-1, false);
				yield return new WaitForSeconds(1.5f);

				this.aniBox[_idx].gameObject.SetActive(false);
			}
			yield return new WaitForSeconds(2f);

			
			// Cleared before the popup opens so texts from an earlier bonus do not show during its
			// 0.5 second intro.
			this.szPopupResult_BN_TotalBet.text = string.Empty;
			this.szPopupResult_BN_CoinCount.text = string.Empty;
			this.stBack_BN.SetActive(true);
			this.aniPopupResult_BN.gameObject.SetActive(true);
			this.aniPopupResult_BN.PlayAdd(0, 1, true);
			yield return new WaitForSeconds(0.5f);

			// Built from the controller's total bet text, " X " and BN.last_score.
			this.szPopupResult_BN_TotalBet.text = "TOTAL BET " + this.mgr.ctrl.txtTotalBet.text + " X " + Get_ResSpinData<Spin_matrix_ext_t14>("matrix").ext.BN.last_score;
			this.szPopupResult_BN_CoinCount.text = "$ 0";
			this.tempBnCoin = 0;
			this.nBnCoin = Get_ResSpinData<Spin_matrix_ext_t14>("matrix").ext.BN.money;

			this.mgr.ctrl_sound.Play (SoundCtrlType.popup_coin_count);

			// Counts tempBnCoin from 0 to nBnCoin over 9.5 seconds; BnCoin_Update refreshes the
			// label and BnCoin_Complete writes the final figure.
			this.bnTweener = DOTween.To(
				() => 
				{
					return this.tempBnCoin;
				} 
				, x => 
				{
					this.tempBnCoin = x;
				} 
				, this.nBnCoin, 9.5f)
				.OnUpdate(this.BnCoin_Update)
				.OnComplete(this.BnCoin_Complete);

			// Gives the count-up up to 10d of ticks to play, cut short when a collect or share
			// clears isBnStart.
			_tick = SlotSetting.GetAddTimeTick(10d);
			while(this.isBnStart && _tick > SlotSetting.GetNowTimeTick())
			{
				yield return null;
			}

			// The count sound is stopped here whether the count-up finished or was collected
			// early.
			this.mgr.ctrl_sound.Stop (SoundCtrlType.popup_coin_count);
			this.mgr.ctrl_sound.Play (SoundCtrlType.popup_coin_count_end);

			// A further 5d wait; if the player already collected above, isBnStart is false and
			// this loop exits at once.
			_tick = SlotSetting.GetAddTimeTick(5d);
			while(this.isBnStart && _tick > SlotSetting.GetNowTimeTick())
			{
				yield return null;
			}

			// Cleanup hides every die and every aniBox entry, not only the ones the effection list
			// touched.
			this.aniPopupResult_BN.gameObject.SetActive(false);
			this.stBack_BN.SetActive(false);
			for(int j=0; j<this.aniDice.Length; ++j)
			{
				this.aniDice[j].gameObject.SetActive(false);
			}

			for(int j=0; j<this.aniBox.Length; ++j)
			{
				this.aniBox[j].gameObject.SetActive(false);
			}
		}
	}
	#endregion # Dice
	/////////////////////////////////////////////////////////////////////////////

	/////////////////////////////////////////////////////////////////////////////
	#region # Wild spin Card

	public override bool Check_ModeFirst()
	{
		// True for any new status other than empty, "NM" or "BN", so "FS", "WS" and "WW" go
		// through OnStep_ModeFirst; a null status also returns true because null differs from each
		// compared string.
		if(this.data_spin.status.new_status != string.Empty
			&& this.data_spin.status.new_status != "NM"
			&& this.data_spin.status.new_status != "BN"
		)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Hides every active aniBox entry left from the dice bonus, then sets up _mode; an unknown
	/// mode only hides the boxes. FS and WW just switch the controller's spin buttons to show
	/// _spinCnt. WS runs the card pick: the cards are reset and made clickable, and the player has
	/// 10d of ticks to pick. If none was picked, a random card is chosen. The results and a start
	/// button are then shown, and a second wait ends when OnBtn_WS_Start clears isWsCard.
	/// </summary>
	public override IEnumerator OnStep_ModeFirst(string _mode, int _spinCnt)
	{
		// Hide Dice!
		if(this.aniBox != null)
		{
			for(int j=0; j<this.aniBox.Length; ++j)
			{
				if(this.aniBox[j].gameObject != null && this.aniBox[j].gameObject.activeSelf)
				{
					this.aniBox[j].gameObject.SetActive(false);
				}
			}
		}

		if(_mode == "FS")
		{
			mgr.ctrl.SetBtn_ModeChange_NM_FS(_spinCnt);
		}
		else if(_mode == "WS")
		{
			// Hide ALL
			this.stBtn_WsStart.SetActive(false);
			for(int j=0; j<this.AniCard.Length; ++j)
			{
				this.AniCard[j].gameObject.SetActive(false);
				this.btnCard[j].interactable = false;
				this.AniCardEffect[j].gameObject.SetActive(false);
				this.szWsCount[j].text = string.Empty;
				this.szWsCount[j].gameObject.SetActive(false);
			}
			// Both reset so the wait below starts with no pick; OnBtn_WS_SelectCard sets them.
			this.isWsCard = false;
			this.nCardIdx = -1;

			// Back ON
			this.stWsBack.SetActive(true);

			// View Card and wait..
			for(int j=0; j<this.AniCard.Length; ++j)
			{
				this.AniCard[j].gameObject.SetActive(true);
				this.AniCard[j].Play(2, true);
				this.btnCard[j].interactable = true;
			}

			this.mgr.ctrl_sound.Play (SoundCtrlType.wildspin_start);
			this.stWsBack.SetActive(true);
			long _tick = SlotSetting.GetAddTimeTick(10d);
			while(!this.isWsCard && _tick > SlotSetting.GetNowTimeTick())
			{
				yield return null;
			}

			// 정해지지 않았을 때
			if(!this.isWsCard)
			{
				// Random.Range with int bounds excludes the upper one, so this picks card 0, 1, 2
				// or 3.
				int _rnd = UnityEngine.Random.Range(0, 4);
				OnBtn_WS_SelectCard(_rnd);
			}
			yield return new WaitForSeconds(1.5f);

			// 선택 이펙트 재생...
			for(int j=0; j<this.AniCard.Length; ++j)
			{
				// The picked card plays track 1 and every other card plays track 3, all looping.
				this.AniCard[j].Play( (this.nCardIdx==j) ? 1 : 3 , true);
				this.AniCardEffect[j].gameObject.SetActive(true);
				this.AniCardEffect[j].Play(0, false);
			}

			yield return new WaitForSeconds(0.5f);
			this.mgr.ctrl_sound.Play(SoundCtrlType.wildspin_MultiSymbol);

			// 결과 표시
			for(int j=0; j<this.szWsCount.Length; ++j)
			{
				this.szWsCount[j].gameObject.SetActive(true);
			}

			this.stBtn_WsStart.SetActive(true);

			// Waits while isWsCard stays true; OnBtn_WS_Start clears it, or else the deadline ends
			// the wait.
			_tick = SlotSetting.GetAddTimeTick(10d);
			while(this.isWsCard && _tick > SlotSetting.GetNowTimeTick())
			{
				yield return null;
			}

			this.stWsBack.SetActive(false);

			this.mgr.ctrl_sound.Play(SoundCtrlType.Temp_01_bgm);

			// 출력
			mgr.ctrl.SetBtn_ModeChange_NM_WS(_spinCnt);
		}
		else if(_mode == "WW")
		{
			mgr.ctrl.SetBtn_ModeChange_NM_WW(_spinCnt);
		}
	}

	/// <summary>
	/// Clearing isWsCard ends the result wait in OnStep_ModeFirst.
	/// </summary>
	public void OnBtn_WS_Start()
	{
		this.isWsCard = false;
		this.mgr.ctrl_sound.Play(SoundCtrlType.click);
	}


	public GameObject stWsBack;
	public GameObject stBtn_WsStart;
	public SlotSpineAni[] AniCard;
	public Button[] btnCard;
	public SlotSpineAni[] AniCardEffect;
	public Text[] szWsCount;
	private bool isWsCard = false;
	/// <summary>
	/// Stays -1 until a card is picked.
	/// </summary>
	private int nCardIdx = -1;
	/// <summary>
	/// Picks card _idx and locks every card button so a second click cannot change the pick. The
	/// picked card shows WS.freespin_cnt, and the other cards take, in order, the freespin_matrix
	/// values that differ from it. Every value equal to the pick is dropped, so the list must keep
	/// one value per other card. Example: freespin_cnt 10, matrix [5, 10, 15, 20], pick 1 gives
	/// cards 0, 2 and 3 the texts 5, 15 and 20.
	/// </summary>
	public void OnBtn_WS_SelectCard(int _idx)
	{
		this.isWsCard = true;
		this.nCardIdx = _idx;
		for(int j=0; j<this.btnCard.Length; ++j)
		{
			this.btnCard[j].interactable = false;
		}

		// 선택 카드 이펙트 재생...
		this.AniCard[_idx].Play(0, false);
		this.mgr.ctrl_sound.Play(SoundCtrlType.wildspin_Card);

		int _selectValue = this.Get_ResSpinData<Spin_matrix_ext_t14>("matrix").ext.WS.freespin_cnt;
		this.szWsCount[_idx].text = _selectValue.ToString();

		List<int> _temp = new List<int>();
		for(int j=0; j<this.Get_ResSpinData<Spin_matrix_ext_t14>("matrix").ext.WS.freespin_matrix.Count; ++j)
		{
			if(_selectValue != this.Get_ResSpinData<Spin_matrix_ext_t14>("matrix").ext.WS.freespin_matrix[j])
			{
				_temp.Add(this.Get_ResSpinData<Spin_matrix_ext_t14>("matrix").ext.WS.freespin_matrix[j]);
			}
		}

		int _n = 0;
		for(int j=0; j<this.szWsCount.Length; ++j)
		{
			if(j != _idx)
			{
				this.szWsCount[j].text = _temp[_n].ToString();
				++_n;
			}
		}

		// For the wild spins, symbolPool entries 3, 4 and 5 take the sprites of symbolPool_WX 0, 1
		// and 2; OnStep_ModeEnd later restores them from symbolPool_WX 3, 4 and 5.
		this.mgr.symbolPool[3].sprite_normal = this.mgr.symbolPool_WX[3-3].sprite_normal;
		this.mgr.symbolPool[3].sprite_blur = this.mgr.symbolPool_WX[3-3].sprite_blur;
		this.mgr.symbolPool[4].sprite_normal = this.mgr.symbolPool_WX[4-3].sprite_normal;
		this.mgr.symbolPool[4].sprite_blur = this.mgr.symbolPool_WX[4-3].sprite_blur;
		this.mgr.symbolPool[5].sprite_normal = this.mgr.symbolPool_WX[5-3].sprite_normal;
		this.mgr.symbolPool[5].sprite_blur = this.mgr.symbolPool_WX[5-3].sprite_blur;

		this.mgr.ctrl_sound.Play(SoundCtrlType.click);
	}

	void Update()
	{
		// F4 starts wild spins by hand in a development build only.
		if(Debug.isDebugBuild && Input.GetKeyUp(KeyCode.F4))
		{
			StartCoroutine(OnStep_ModeFirst("WS", 20));
		}
	}

	/////////////////////////////////////////////////////////////////////////////
	#region # ShowPopUp_Congratulation

	public override IEnumerator OnStep_ModeEnd(string _now_mode, string _next_mode, int _next_count)
	{
		// Handles a mode ending into _next_mode. Going to "NM", FS only restores the buttons,
		// while WS and WW first play the congratulation popup. Going to "FS", WS and WW play the
		// popup and then show the FS button with _next_count. Any other pair does nothing.
		if(_next_mode == "NM")
		{
			if(_now_mode == "FS")
			{
				this.mgr.ctrl.SetSpinButton(SpinButtonStatus.S01_SPIN);
				mgr.ctrl.SetBtn_ModeEnd_FS_NM();
			}
			else if(_now_mode == "WS")
			{
				// Restores symbolPool 3 to 5 from symbolPool_WX 3 to 5, undoing the swap made when
				// a WS card was picked; for example, (3+3)-3 is index 3.
				this.mgr.symbolPool[3].sprite_normal = this.mgr.symbolPool_WX[(3+3)-3].sprite_normal;
				this.mgr.symbolPool[3].sprite_blur = this.mgr.symbolPool_WX[(3+3)-3].sprite_blur;
				this.mgr.symbolPool[4].sprite_normal = this.mgr.symbolPool_WX[(4+3)-3].sprite_normal;
				this.mgr.symbolPool[4].sprite_blur = this.mgr.symbolPool_WX[(4+3)-3].sprite_blur;
				this.mgr.symbolPool[5].sprite_normal = this.mgr.symbolPool_WX[(5+3)-3].sprite_normal;
				this.mgr.symbolPool[5].sprite_blur = this.mgr.symbolPool_WX[(5+3)-3].sprite_blur;

				// The popup runs to completion before the spin button is set back to its spin
				// state.
				yield return base.StartCoroutine(ShowPopUp_Congratulation());
				this.mgr.ctrl.SetSpinButton(SpinButtonStatus.S01_SPIN);

				this.mgr.ctrl_sound.Play (SoundCtrlType.bgm_main);
				mgr.ctrl.SetBtn_ModeEnd_WS_NM();
			}
			else if(_now_mode == "WW")
			{
				yield return base.StartCoroutine(ShowPopUp_Congratulation());
				this.mgr.ctrl.SetSpinButton(SpinButtonStatus.S01_SPIN);
				mgr.ctrl.SetBtn_ModeEnd_WW_NM();
			}
		}
		else if(_next_mode == "FS")
		{
			if(_now_mode == "WS")
			{
				// Same restore as the WS to NM path, because WS can hand over directly to free
				// spins.
				this.mgr.symbolPool[3].sprite_normal = this.mgr.symbolPool_WX[(3+3)-3].sprite_normal;
				this.mgr.symbolPool[3].sprite_blur = this.mgr.symbolPool_WX[(3+3)-3].sprite_blur;
				this.mgr.symbolPool[4].sprite_normal = this.mgr.symbolPool_WX[(4+3)-3].sprite_normal;
				this.mgr.symbolPool[4].sprite_blur = this.mgr.symbolPool_WX[(4+3)-3].sprite_blur;
				this.mgr.symbolPool[5].sprite_normal = this.mgr.symbolPool_WX[(5+3)-3].sprite_normal;
				this.mgr.symbolPool[5].sprite_blur = this.mgr.symbolPool_WX[(5+3)-3].sprite_blur;
				
				yield return base.StartCoroutine(ShowPopUp_Congratulation());
				this.mgr.ctrl.SetSpinButton(SpinButtonStatus.S01_SPIN);
				mgr.ctrl.SetBtn_ModeEnd_WS_FS(_next_count);
			}
			else if(_now_mode == "WW")
			{
				yield return base.StartCoroutine(ShowPopUp_Congratulation());
				this.mgr.ctrl.SetSpinButton(SpinButtonStatus.S01_SPIN);
				mgr.ctrl.SetBtn_ModeEnd_WW_FS(_next_count);
			}
		}
	}
	#endregion # ShowPopUp_Congratulation
	/////////////////////////////////////////////////////////////////////////////

	#endregion # Wild spin Card
	/////////////////////////////////////////////////////////////////////////////

	/////////////////////////////////////////////////////////////////////////////
	public override void SelectSymbol_Highlight(string _key, int _idx)
	{
		// Turns on the highlight object at _idx for every sym_Highlight group whose key matches.
		// An object that is already active is left alone, so repeated calls do not restart it.
		// Keys M2 to M4 play track 1 looping while the current status is "WS"; every other case
		// uses the default Play.
		for(int j=0; j<this.sym_Highlight.Length; ++j)
		{
			if(_key == this.sym_Highlight[j].key)
			{
				if(_key == this.sym_Highlight[j].key && !this.sym_Highlight[j].AniObj[_idx].gameObject.activeSelf)
				{
					this.sym_Highlight[j].AniObj[_idx].gameObject.SetActive(true);
					if(_key == "M2" || _key == "M3" || _key == "M4")
					{
						if(Get_ResSpinData<SpinStatusInfo>("status").now_status == "WS")
						{
							this.sym_Highlight[j].AniObj[_idx].Play(1, true);
						}
						else
						{
							this.sym_Highlight[j].AniObj[_idx].Play();
						}
					}
					else
					{
						this.sym_Highlight[j].AniObj[_idx].Play();
					}
				}
			}
		}
	}
}
