namespace NewInGame
{
	using System;
	using System.Collections;
	using Game.Net;
	using UnityEngine;
	using UnityEngine.UI;
	using ZALDAREX.Casino;

	/// <summary>
	/// The machine of a slot theme: joins the theme to the game on start, fills the reels from the
	/// symbol pool, sends the spin request and shows the result symbols. Themes override parts.
	/// </summary>
	public class SlotManager : MonoBehaviour
	{
		public int Dev_m_Type;
		public SlotActCommon actCommon;
		public SlotController ctrl;
		public SlotSoundController ctrl_sound;
		public SlotPopupController ctrl_pop;
		public SlotReel[] reels;
		/// <summary>x = reels (columns), y = rows shown per reel.</summary>
		public Vector2Int reelSetSize = new Vector2Int(5, 3);
		public SlotSymbol[] symbolPool;
		public SlotSymbol[] symbolPool_WX;
		public string szSymbolSP = "SP";
		public bool useBlurSymbol;
		/// <summary>The shown cells, column by column: index = reelSetSize.y * x + y.</summary>
		public Image[] resultSymbols;
		public float SpinMinSec = 1f;
		public float _NextStopDelay = 0.2f;
		[NonSerialized] public long nMinimum_TimeTick;
		[NonSerialized] public bool isSpining;
		[NonSerialized] public bool isAutoSpining;
		[NonSerialized] public bool freeSpinFlag;

		protected virtual IEnumerator Start()
		{
			ThemeScene.ATTACH();
			yield return StartCoroutine(Http_Slots.IE_Req_Select_Slots(Dev_m_Type));
			GlobalGameController.EnterTheme();
			Singleton<GlobalGameModel>.Instance.lastThemeId = Dev_m_Type;
			InitSymbols();
			ctrl.SetBtn_ModeNormal();
			ctrl.setArrBetMoney();
			yield return StartCoroutine(LoadWinMsgBundle());
			actCommon.SetStep(StepActionType.Ready);
			ctrl.SetSpinButton(SpinButtonStatus.S01_SPIN);
		}

		/// <summary>Loads the WinPopUp bundle and hands its view to ctrl_pop (made when none is set).</summary>
		public virtual IEnumerator LoadWinMsgBundle()
		{
			yield return StartCoroutine(DownloadManager.Instance.WaitDownload("WinPopUp.assetBundle"));
			WWW www = DownloadManager.Instance.GetWWW("WinPopUp.assetBundle");
			if (www == null || www.assetBundle == null)
				yield break;
			UnityEngine.Object obj = www.assetBundle.LoadAsset("WinPopUp");
			GameObject go = Instantiate(obj) as GameObject;
			go.name = obj.name;
			go.SetActive(true);
			if (ctrl_pop == null)
				ctrl_pop = go.AddComponent<SlotPopupController>();
			ctrl_pop.Init(this, go.GetComponent<WinPopUp>());
		}

		/// <summary>A press in Ready: the spin starts (InitActCommonAndSpinStart).</summary>
		public virtual void OnBtnSpin()
		{
			if (isSpining)
				return;
			isSpining = true;
			StartCoroutine(InitActCommonAndSpinStart());
		}

		public virtual IEnumerator InitActCommonAndSpinStart()
		{
			yield return StartCoroutine(actCommon.InitActCommon());
			if (actCommon.data_spin == null || actCommon.data_spin.status.next_status != "WS")
			{
				ctrl_sound.Play(SoundCtrlType.bgm_spin);
				ctrl_sound.Play(SoundCtrlType.spin_start);
			}
			for (int i = 0; i < reels.Length; i++)
				reels[i].StartTween();
			nMinimum_TimeTick = SlotSetting.GetAddTimeTick(SpinMinSec);
			_requestSpin();
		}

		/// <summary>Sends P_Req_Spin (50040); the reply goes to actCommon.Set_ResSpinData.</summary>
		protected virtual void _requestSpin()
		{
			actCommon.SetStep(StepActionType.Spin);
			actCommon.bMinLimitSpinTime = true;
			ctrl.SetUnActivityButtons_for_SpinStart();
			retryRequestSpin();
		}

		public virtual void retryRequestSpin()
		{
			P_Req_Spin req = new P_Req_Spin();
			req.uid = SV.MY_INFO.id;
			req.actoken = SV.MY_INFO.accessToken;
			req.mdev = 'A';
			req.mver = "23";
			req.m_type = Dev_m_Type;
			req.bet = ctrl.nBet;
			req.spin_idx = HttpResponseManager.instance.res_select_slots.spin_idx;
			HttpManager.instance.SetRequest(req, "get", actCommon.Set_ResSpinData, OnSpinError);
		}

		/// <summary>No reply: the reels stop where they are and the machine waits again.</summary>
		void OnSpinError(object m)
		{
			actCommon.Set_ResSpinData("{\"err_code\":\"NET\"}");
		}

		/// <summary>A random pool sprite; the blur one for a spinning reel when useBlurSymbol is set.</summary>
		public virtual Sprite GetRandomSymbol(int _reelNo = -1)
		{
			SlotSymbol s = symbolPool[UnityEngine.Random.Range(0, symbolPool.Length)];
			return useBlurSymbol && _reelNo != -1 && s.sprite_blur != null ? s.sprite_blur : s.sprite_normal;
		}

		/// <summary>The sprite of the matrix code at row _y of reel _x (normal pool, then WX, else random).</summary>
		public virtual Sprite GetResultSymbolSprite(int _x, int _y)
		{
			var fin = actCommon.GetMatrix();
			if (_y < 0 || _y >= fin.Length || _x < 0 || _x >= fin[_y].Count)
				return GetRandomSymbol();
			return FindSprite(fin[_y][_x]) ?? GetRandomSymbol();
		}

		protected Sprite FindSprite(string _key)
		{
			foreach (SlotSymbol s in symbolPool)
				if (s.key == _key)
					return s.sprite_normal;
			foreach (SlotSymbol s in symbolPool_WX)
				if (s.key == _key)
					return s.sprite_normal;
			return null;
		}

		public virtual void GetResultSymbol(int _x, int _y)
		{
			int i = GetSymbolIndex(_y, _x);
			if (i < resultSymbols.Length)
				resultSymbols[i].sprite = GetResultSymbolSprite(_x, _y);
		}

		/// <summary>Opening strips: each reel gets two or three distinct pool symbols between blanks.</summary>
		public virtual void InitSymbols()
		{
			for (int i = 0; i < reels.Length; i++)
			{
				string[] keys = new string[3];
				for (int j = 0; j < 3; j++)
				{
					do { keys[j] = symbolPool[UnityEngine.Random.Range(0, symbolPool.Length)].key; }
					while (symbolPool.Length > 3 && (keys[j] == szSymbolSP || Array.IndexOf(keys, keys[j]) < j));
				}
				string format = UnityEngine.Random.Range(0, 2) == 0 ? "SP,{0},SP,{1},SP,SP,SP" : "{0},SP,{1},SP,{2},SP,SP";
				reels[i].Init(this, i, string.Format(format, keys[0], keys[1], keys[2]));
			}
		}

		/// <summary>Index of cell (row y, column x) in the per-cell arrays (resultSymbols, aniBox...).</summary>
		public int GetSymbolIndex(int _y, int _x)
		{
			return reelSetSize.y * _x + _y;
		}

		public string GetStringFormat(long _value, string _format)
		{
			return string.Format(_format, _value);
		}

		/// <summary>Shares a bonus win; each theme picks the share type from the status.</summary>
		public virtual void OnBtn_FacebookShare_WildPopup(long _coins = 0)
		{
			if (_coins > 0)
				LobbySystemManager.instance.FaceBookShare(FacebookShareType.bonus_game, Dev_m_Type, _coins, HttpResponseManager.instance.my_common.exp_info.level);
		}
	}
}
