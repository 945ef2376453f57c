namespace NewInGame
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using DG.Tweening;
	using Newtonsoft.Json;
	using UnityEngine;
	using UnityEngine.UI;
	using ZALDAREX.Casino;

	/// <summary>
	/// The step machine of a spin: takes the reply, stops the reels with their effects, shows the
	/// pay lines, counts the win, opens the popups, runs the bonus modes and returns to Ready.
	/// Each step is a virtual the themes override.
	/// </summary>
	public class SlotActCommon : MonoBehaviour
	{
		public SlotManager mgr;
		[NonSerialized] public ResSpinDataInfo data_spin;
		[NonSerialized] public Dictionary<string, object> dict_spin;
		[NonSerialized] public long WinPayTotal;
		[NonSerialized] public bool isImmediatelyStop, isWaitPassSpin, isFiveOfKind, isBigCoinWin, bMinLimitSpinTime;
		[NonSerialized] public int nEffectionIdx;
		[NonSerialized] public int[,] WinSymblos;
		public Text lblIncScore;
		public Text lblBalance;
		public SlotPayLine payLine;
		public Color[] paycolor;
		public GameObject stDimmed;
		public GameObject[] payBox, winBox, payBox_bg;
		/// <summary>Per reel: the highlight (a special symbol landed) and the overlight (still spinning for it).</summary>
		public GameObject[] reelHighlight, reelOverlight;
		/// <summary>Per cell: the special-symbol animation.</summary>
		public SlotSpineAni[] aniBox;
		public SlotSymbolAni[] sym_Highlight, sym_Dimmed;
		StepActionType nStep = StepActionType.Ready;
		bool isResultFlow;

		public Image[] resultSymbols { get { return mgr.resultSymbols; } }
		public StepActionType GetStep { get { return nStep; } }

		/// <summary>The total the bonus mode has won so far (allget_money), shown when the mode ends.</summary>
		public long Coins_Congratulation { get; set; }
		public long GetCoins_Congratulation { get { return Coins_Congratulation; } }
		public void SetCoins_Congratulation(long _coins) { Coins_Congratulation = _coins; }

		/// <summary>Wait outside a result (an error reply) returns the machine to Ready at once.</summary>
		public void SetStep(StepActionType _step)
		{
			nStep = _step;
			if (_step == StepActionType.SpinReelEffect_Stop)
				isImmediatelyStop = true;
			if (_step == StepActionType.Wait && !isResultFlow)
			{
				mgr.isAutoSpining = isWaitPassSpin = false;
				ChangeButton(SpinButtonStatus.S01_SPIN);
				SpinEnd();
			}
		}

		public void ChangeButton(SpinButtonStatus _status)
		{
			mgr.ctrl.SetSpinButton(_status);
		}

		public List<string>[] GetMatrix()
		{
			return data_spin != null && data_spin.matrix != null && data_spin.matrix.fin != null ? data_spin.matrix.fin : new List<string>[0];
		}

		/// <summary>
		/// The matrix's columns. A matrix narrower than the reels holds each group of that many reels
		/// in its own block of rows: cell (row y, reel x) is matrix row y + x / columns * rows shown,
		/// column x % columns (t26's three groups of three reels).
		/// </summary>
		int MatrixColumns()
		{
			List<string>[] fin = GetMatrix();
			return fin.Length > 0 && fin[0].Count > 0 ? fin[0].Count : mgr.reelSetSize.x;
		}

		public T Get_ResSpinData<T>(string _key)
		{
			return JsonConvert.DeserializeObject<T>(dict_spin[_key].ToString());
		}

		public string Get_ResSpinData(string _key)
		{
			object v;
			return dict_spin != null && dict_spin.TryGetValue(_key, out v) && v != null ? v.ToString() : string.Empty;
		}

		public float Sec(float _sec)
		{
			return isImmediatelyStop ? 0f : _sec;
		}

		public bool NowCheck_BonusSpinMode() { return data_spin != null && data_spin.status.now_status == "WS"; }
		/// <summary>A spin the player pressed for in normal play (not auto, not a bonus mode).</summary>
		public bool CheckNowHandPlay() { return !mgr.isAutoSpining && data_spin.status.now_status == "NM"; }
		public bool CheckNextBonusGame() { return data_spin.status.next_status != "NM" || (data_spin.status.new_status != "" && data_spin.status.new_status != "NM"); }
		public int GetReelEffection_Count() { return data_spin.reel_effect.effect_value.Count; }
		public bool IsBigCoinWin() { return data_spin.allget_money >= mgr.ctrl.nBet * 10L && data_spin.pay_res.Count > 0; }

		public void SetBalance(int _coin)
		{
			if (lblBalance != null)
				lblBalance.text = mgr.ctrl.szFormat(_coin > 0 ? _coin : HttpResponseManager.instance.my_common.resource_info.coin);
		}

		public virtual IEnumerator InitActCommon()
		{
			SetStep(StepActionType.InitActCommon);
			ChangeButton(SpinButtonStatus.S04_STOP_DISABLE);
			WinPayTotal = 0;
			isImmediatelyStop = isWaitPassSpin = isFiveOfKind = isBigCoinWin = false;
			if (lblIncScore != null)
				lblIncScore.text = string.Empty;
			if (mgr.ctrl.txtWinCoin != null && (data_spin == null || data_spin.status.next_status != "WS"))
				mgr.ctrl.txtWinCoin.text = "$0";
			payLine.Clear();
			if (stDimmed != null)
				stDimmed.SetActive(false);
			WinSymblos = new int[mgr.reelSetSize.y, mgr.reelSetSize.x];
			foreach (Image i in resultSymbols)
				i.gameObject.SetActive(true);
			foreach (GameObject[] a in new[] { payBox, winBox, payBox_bg })
				foreach (GameObject g in a)
					g.SetActive(false);
			UnSelectSymbols_Highlight();
			UnSelectSymbols_Dimmed();
			Init_MiniGame();
			yield break;
		}

		/// <summary>A theme's extra game is reset here before each spin.</summary>
		public virtual void Init_MiniGame() { }

		/// <summary>
		/// The spin reply: the common header, the result, the spin_idx check (a mismatch takes the
		/// server's index and asks again), winning cells, pay lines and the mode total; then the
		/// result is shown (SetSpinData). An error reply stops the reels and waits.
		/// </summary>
		public virtual void Set_ResSpinData(object m)
		{
			try
			{
				SlotSetting.isResultReceiveSpin = true;
				data_spin = JsonConvert.DeserializeObject<ResSpinDataInfo>(m.ToString());
				dict_spin = JsonConvert.DeserializeObject<Dictionary<string, object>>(m.ToString());
				mgr.freeSpinFlag = false;
			}
			catch (Exception err)
			{
				Debug.LogError(err.ToString());
				mgr.retryRequestSpin();
				return;
			}
			if (Get_ResSpinData("err_code") != "NONE")
			{
				foreach (SlotReel r in mgr.reels)
					if (r.isSpin)
						r.SnapTween();
				mgr.isSpining = false;
				SetStep(StepActionType.Wait);
				// a reply that keeps a bonus mode leaves the mode's buttons, as a result in the mode does
				if (data_spin.status.next_status != "NM")
				{
					StartCoroutine(OnStep_ModeLoop(data_spin.status.next_status, data_spin.status.next_spincnt));
					mgr.ctrl.SetSpinButton_NotNM();
				}
				return;
			}
			HttpResponseManager.instance.my_common = data_spin;
			P_Res_Select_Slots sel = HttpResponseManager.instance.res_select_slots;
			if (data_spin.spin_idx != sel.spin_idx)
			{
				sel.spin_idx = data_spin.spin_idx;
				mgr.retryRequestSpin();
				return;
			}
			sel.spin_idx++;
			int cols = MatrixColumns();
			foreach (Spin_pay_res p in data_spin.pay_res)
				for (int x = 0; x < p.count && x < p.payline.Count; x++)
				{
					int row = int.Parse(p.payline[x]);
					WinSymblos[row % mgr.reelSetSize.y, row / mgr.reelSetSize.y * cols + x] = 1;
				}
			SetCoins_Congratulation(data_spin.allget_money);
			payLine.SetPayLines(data_spin.pay_res, paycolor);
			isFiveOfKind = data_spin.pay_res.Exists(p => p.count == 5);
			isBigCoinWin = IsBigCoinWin();
			nEffectionIdx = 0;
			StartCoroutine(SetSpinData());
		}

		/// <summary>
		/// The result: waits the minimum spin time (a press cuts it), stops the reels per reel
		/// effect, then pay lines, the coin count-up, popups and the mode steps, back to Ready.
		/// </summary>
		public virtual IEnumerator SetSpinData()
		{
			isResultFlow = true;
			while (bMinLimitSpinTime && SlotSetting.GetNowTimeTick() < mgr.nMinimum_TimeTick)
				yield return null;
			SetStep(StepActionType.SpinReelEffection);
			ChangeButton(SpinButtonStatus.S03_STOP);
			for (; nEffectionIdx < GetReelEffection_Count(); nEffectionIdx++)
				yield return StartCoroutine(OnStep_ReelEffection());
			for (int i = 0; i < mgr.reels.Length; i++)
			{
				StopReelEffections(i);
				if (mgr.reels[i].isSpin)
				{
					mgr.reels[i].SnapTween();
					mgr.ctrl_sound.Play(SoundCtrlType.spin_snap);
					yield return new WaitForSeconds(Sec(mgr._NextStopDelay));
				}
			}
			mgr.isSpining = false;
			ChangeButton(SpinButtonStatus.S04_STOP_DISABLE);
			yield return StartCoroutine(OnStep_Init_Result_AllPayLines());
			if (data_spin.pay_res.Count > 0)
			{
				yield return StartCoroutine(OnStep_AllPayLines());
				yield return StartCoroutine(CoinUp());
			}
			else
			{
				SetStep(StepActionType.Result_NotWin);
				ChangeButton(SpinButtonStatus.S03_STOP);
				yield return StartCoroutine(WaitForDelayStep(0.5f, StepActionType.Result_NotWin, false));
				OnStep_Result_EndCoinUp();
			}
			yield return StartCoroutine(OnStep_PopUp());
			bool showLines = nStep == StepActionType.PayLine;
			ChangeButton(SpinButtonStatus.S01_SPIN);
			yield return StartCoroutine(ModeSteps());
			if (data_spin.status.next_status != "NM")
				mgr.ctrl.SetSpinButton_NotNM();
			isResultFlow = false;
			if (showLines)
			{
				SetStep(StepActionType.PayLine);
				for (int i = 0; nStep == StepActionType.PayLine; i++)
				{
					payLine.ShowPayLine(i % data_spin.pay_res.Count);
					yield return StartCoroutine(WaitForDelayStep(1f, StepActionType.PayLine, false));
				}
			}
			SpinEnd();
		}

		IEnumerator CoinUp()
		{
			SetStep(StepActionType.Result_CoinUp);
			ChangeButton(SpinButtonStatus.S03_STOP);
			long shown = 0;
			Tweener tw = DOTween.To(() => shown, x =>
			{
				shown = x;
				if (mgr.ctrl.txtWinCoin != null)
					mgr.ctrl.txtWinCoin.text = mgr.GetStringFormat(x, "${0:###,##0}");
			}, WinPayTotal, 1.5f);
			while (nStep == StepActionType.Result_CoinUp && !tw.IsComplete())
				yield return null;
			tw.Kill();
			SetStep(StepActionType.Result_EndCoinUp);
			OnStep_Result_EndCoinUp();
		}

		IEnumerator ModeSteps()
		{
			SpinStatusInfo s = data_spin.status;
			if (Check_ModeFirst())
				yield return StartCoroutine(OnStep_ModeFirst(s.new_status, s.next_spincnt));
			else if (s.now_status != "NM" && s.now_status == s.next_status)
				yield return StartCoroutine(OnStep_ModeLoop(s.now_status, s.next_spincnt));
			else if (s.now_status != "NM" && s.now_status != s.next_status)
			{
				SetStep(StepActionType.ModeEnd);
				yield return StartCoroutine(OnStep_ModeEnd(s.now_status, s.next_status, s.next_spincnt));
			}
		}

		void SpinEnd()
		{
			mgr.isSpining = false;
			nStep = StepActionType.Ready;
			if (mgr.isAutoSpining || isWaitPassSpin)
				mgr.OnBtnSpin();
		}

		/// <summary>Waits _sec or until the step leaves _step (a press); with _setStep it sets _step first.</summary>
		public IEnumerator WaitForDelayStep(float _sec, StepActionType _step, bool _setStep = true)
		{
			if (_setStep)
				SetStep(_step);
			float end = Time.time + _sec;
			while (nStep == _step && Time.time < end)
				yield return null;
		}

		/// <summary>Stops the reels of the effect entry nEffectionIdx: STOP, STOP_EFT (highlight) or SPIN_EFT (keeps spinning).</summary>
		public virtual IEnumerator OnStep_ReelEffection()
		{
			List<int> states = data_spin.reel_effect.effect_value[nEffectionIdx].reel;
			for (int i = 0; i < states.Count && i < mgr.reels.Length; i++)
			{
				if (!mgr.reels[i].isSpin)
					continue;
				if ((ReelEffectionType)states[i] == ReelEffectionType.SPIN_EFT)
				{
					SetReelEffection_Overlight(i, nEffectionIdx);
					yield return StartCoroutine(WaitForDelayStep(2f, StepActionType.SpinReelEffection, false));
					continue;
				}
				StopReelEffections(i, nEffectionIdx);
				mgr.reels[i].SnapTween();
				mgr.ctrl_sound.Play(SoundCtrlType.spin_snap);
				yield return new WaitForSeconds(Sec(mgr._NextStopDelay));
				yield return StartCoroutine(CheckSpecailSymbol(i, nEffectionIdx));
				if ((ReelEffectionType)states[i] == ReelEffectionType.STOP_EFT && SetReelEffection_Highlight(i, nEffectionIdx))
					yield return StartCoroutine(WaitForDelayStep(1f, StepActionType.SpinReelEffection, false));
			}
		}

		/// <summary>The special-symbol cells ([row, column]) of effect entry _effIdx in reel _reel.</summary>
		protected IEnumerable<int> SpecialCells(int _reel, int _effIdx)
		{
			foreach (List<int> c in data_spin.reel_effect.effect_value[_effIdx].symbol ?? new List<int>[0])
				if (c.Count > 1 && c[1] == _reel)
					yield return mgr.GetSymbolIndex(c[0], c[1]);
		}

		/// <summary>Plays the special-symbol animation on the cells of that reel.</summary>
		public IEnumerator CheckSpecailSymbol(int _reel, int _effIdx)
		{
			foreach (int i in SpecialCells(_reel, _effIdx))
				if (i < aniBox.Length)
				{
					aniBox[i].gameObject.SetActive(true);
					aniBox[i].Play(0, false);
				}
			yield break;
		}

		/// <summary>Lights reel _reel when a special symbol landed on it; true when it did.</summary>
		public bool SetReelEffection_Highlight(int _reel, int _effIdx)
		{
			bool any = System.Linq.Enumerable.Any(SpecialCells(_reel, _effIdx));
			if (any && _reel < reelHighlight.Length)
				reelHighlight[_reel].SetActive(true);
			return any;
		}

		public void SetReelEffection_Overlight(int _reel, int _effIdx)
		{
			if (_reel < reelOverlight.Length)
				reelOverlight[_reel].SetActive(true);
		}

		public void StopReelEffections(int _reel, int _effIdx = 0)
		{
			if (_reel < reelHighlight.Length)
				reelHighlight[_reel].SetActive(false);
			if (_reel < reelOverlight.Length)
				reelOverlight[_reel].SetActive(false);
		}

		/// <summary>Hides the special-symbol animations of every cell the effect entry names.</summary>
		public void StopReelEffections_SymbolAniBox(int _effIdx)
		{
			for (int r = 0; r < mgr.reels.Length; r++)
				foreach (int i in SpecialCells(r, _effIdx))
					if (i < aniBox.Length)
						aniBox[i].gameObject.SetActive(false);
		}

		/// <summary>A theme's bonus game played on the stopped reels (t14 dice, t22 veggies).</summary>
		public virtual IEnumerator OnStep_Init_Result_AllPayLines()
		{
			yield break;
		}

		/// <summary>Dims the board, shows every pay line, sums the win, boxes and highlights the winning cells.</summary>
		public virtual IEnumerator OnStep_AllPayLines()
		{
			if (stDimmed != null)
				stDimmed.SetActive(true);
			payLine.ShowPayLine_All();
			foreach (Spin_pay_res p in data_spin.pay_res)
				WinPayTotal += p.reward;
			List<string>[] fin = GetMatrix();
			int cols = MatrixColumns();
			for (int y = 0; y < mgr.reelSetSize.y; y++)
				for (int x = 0; x < mgr.reelSetSize.x; x++)
				{
					int row = y + x / cols * mgr.reelSetSize.y;
					if (row >= fin.Length || x % cols >= fin[row].Count)
						continue;
					int i = mgr.GetSymbolIndex(y, x);
					if (WinSymblos[y, x] == 0)
						SelectSymbol_Dimmed(fin[row][x % cols], i);
					else
					{
						if (i < winBox.Length)
							winBox[i].SetActive(true);
						SelectSymbol_Highlight(fin[row][x % cols], i);
					}
				}
			if (isFiveOfKind && mgr.ctrl_pop != null)
				yield return StartCoroutine(mgr.ctrl_pop.ShowPopUp(WinPopUpType.FiveOfAKind));
		}

		/// <summary>The win on the labels, the header and balance from the reply; then the popups.</summary>
		public virtual void OnStep_Result_EndCoinUp()
		{
			string win = mgr.GetStringFormat(WinPayTotal, "${0:###,##0}");
			if (lblIncScore != null)
				lblIncScore.text = win;
			if (mgr.ctrl.txtWinCoin != null)
				mgr.ctrl.txtWinCoin.text = win;
			LobbySystemManager.instance.SetHeaderCoin(Get_ResSpinData<Spin_resource_info>("resource_info").coin);
			LobbySystemManager.instance.SetExpProgressbar(0f);
			SetBalance(0);
			SetStep(StepActionType.PopUp);
		}

		static readonly string[] goodScores = { "bigwin", "hugewin", "megawin" };

		/// <summary>
		/// The jackpot label, then the reply's popups: level-up, big level-up (waits for the GiftBox),
		/// mission, big/huge/mega win and jackpot. A hand-played win with no bonus next shows its pay
		/// lines; otherwise the spin waits.
		/// </summary>
		public virtual IEnumerator OnStep_PopUp()
		{
			LobbySystemManager lobby = LobbySystemManager.instance;
			mgr.ctrl.Set_ResJackpot(Get_ResSpinData("jb_value"));
			string buf = Get_ResSpinData("popup");
			Spin_popup p = buf.StartsWith("{") ? JsonConvert.DeserializeObject<Spin_popup>(buf) : null;
			if (p != null && p.isPopUp)
			{
				if (p.levelup != null)
				{
					lobby.SetHeaderLevel(0);
					lobby.PlayLevelUpAnim();
					yield return new WaitForSeconds(1f);
					lobby.SetHeaderCoin(0);
					if (p.levelup.on_event == 1)
						lobby.On_AddInbox_EventAlarm();
					mgr.ctrl.setArrBetMoney();
				}
				if (p.biglevelup != null)
				{
					lobby.PlayLevelUpAnim(true, p.biglevelup.coin, p.biglevelup.diamond);
					yield return new WaitForSeconds(0.5f);
					while (lobby.IsThePopupOpened(PopUpType.GiftBox))
						yield return null;
					if (p.biglevelup.on_event == 1)
						lobby.On_AddInbox_EventAlarm();
				}
				if (p.mission != null)
					lobby.DisaplyVegasWinCardSlot(mgr.Dev_m_Type);
				int g = p.good_score == null ? -1 : Array.IndexOf(goodScores, p.good_score.type);
				if (g >= 0)
					yield return StartCoroutine(mgr.ctrl_pop.ShowPopUp(WinPopUpType.BigWin + g, p.good_score.coin, 5f * (g + 1)));
				if (p.jb_res != null)
					yield return StartCoroutine(mgr.ctrl_pop.ShowJackpot(p.jb_res.type, p.jb_res.coin, 10f));
			}
			SetStep(CheckNowHandPlay() && data_spin.pay_res.Count > 0 && !CheckNextBonusGame() ? StepActionType.PayLine : StepActionType.Wait);
			lobby.SetHeaderCoin(0);
			SetBalance(0);
		}

		/// <summary>A bonus mode starts (new_status other than NM/BN and not the mode played now).</summary>
		public virtual bool Check_ModeFirst()
		{
			string n = data_spin.status.new_status;
			return n != string.Empty && n != "NM" && n != "BN" && n != data_spin.status.now_status;
		}

		public virtual IEnumerator OnStep_ModeFirst(string _mode, int _spinCnt)
		{
			if (_mode == "FS")
				mgr.ctrl.SetBtn_ModeChange_NM_FS(_spinCnt);
			else if (_mode == "WS")
				mgr.ctrl.SetBtn_ModeChange_NM_WS(_spinCnt);
			else if (_mode == "WW")
				mgr.ctrl.SetBtn_ModeChange_NM_WW(_spinCnt);
			yield break;
		}

		public virtual IEnumerator OnStep_ModeLoop(string _mode, int _spinCnt)
		{
			if (_mode == "FS")
				mgr.ctrl.SetBtn_ModeCount_FS(_spinCnt);
			else if (_mode == "WS")
				mgr.ctrl.SetBtn_ModeCount_WS(_spinCnt);
			else if (_mode == "WW")
				mgr.ctrl.SetBtn_ModeCount_WW(_spinCnt);
			yield break;
		}

		/// <summary>A mode ends: the wild modes show their total, then the buttons of the next mode.</summary>
		public virtual IEnumerator OnStep_ModeEnd(string _now_mode, string _next_mode, int _next_count)
		{
			if (_now_mode == "WS" || _now_mode == "WW")
				yield return StartCoroutine(ShowPopUp_Congratulation());
			mgr.ctrl.SetSpinButton(SpinButtonStatus.S01_SPIN);
			if (_next_mode == "FS")
			{
				if (_now_mode == "WS")
					mgr.ctrl.SetBtn_ModeEnd_WS_FS(_next_count);
				else if (_now_mode == "WW")
					mgr.ctrl.SetBtn_ModeEnd_WW_FS(_next_count);
			}
			else if (_now_mode == "FS")
				mgr.ctrl.SetBtn_ModeEnd_FS_NM();
			else if (_now_mode == "WS")
				mgr.ctrl.SetBtn_ModeEnd_WS_NM();
			else if (_now_mode == "WW")
				mgr.ctrl.SetBtn_ModeEnd_WW_NM();
		}

		/// <summary>The mode's total win in the congratulation popup.</summary>
		public IEnumerator ShowPopUp_Congratulation()
		{
			if (mgr.ctrl_pop != null && GetCoins_Congratulation > 0)
				yield return StartCoroutine(mgr.ctrl_pop.ShowPopUp(WinPopUpType.Congratulation, GetCoins_Congratulation, 3f));
		}

		public virtual void SelectSymbol_Highlight(string _key, int _idx)
		{
			Select(sym_Highlight, _key, _idx);
		}

		public void SelectSymbol_Dimmed(string _key, int _idx)
		{
			Select(sym_Dimmed, _key, _idx);
		}

		static void Select(SlotSymbolAni[] _set, string _key, int _idx)
		{
			foreach (SlotSymbolAni s in _set)
				if (s.key == _key && _idx < s.AniObj.Length)
				{
					s.AniObj[_idx].gameObject.SetActive(true);
					s.AniObj[_idx].Play();
				}
		}

		public void UnSelectSymbols_Highlight() { Unselect(sym_Highlight); }
		public void UnSelectSymbols_Dimmed() { Unselect(sym_Dimmed); }

		static void Unselect(SlotSymbolAni[] _set)
		{
			foreach (SlotSymbolAni s in _set)
				foreach (SlotSpineAni a in s.AniObj)
					a.gameObject.SetActive(false);
		}
	}
}
