/*
 * Runs a knife-and-hole roulette screen. On enable it fetches the board, then draws the reward,
 * the knife counts, the stabbed holes and a once-a-second refill timer, all from the replies kept
 * in HttpResponseManager; every method reads those replies and several write to them. Picking a
 * hole spends the selected knife locally, starts a knife animation and sends the stab. The
 * animation's completion and the reply's arrival can come in either order, and DetermineResult
 * runs after whichever comes second. Collecting the reward ends in ApplyReward, which clears the
 * stored board and reward.
 */
using DG.Tweening;
using ZALDAREX.Casino;
using System.Collections;
using UnityEngine;

public class Roulette : MonoSingleton<Roulette>
{
    public GameObject go_container;

    [Space(5f)]
    public GameObjects myGameObjects;

    [Space(5f)]
    public Labels myLabels;

    [Space(5f)]
    public UISprite sp_winPrizeKnife;

    [Space(5f)]
    public RouletteGame mini_game;

    /// <summary>
    /// While set, OnHoleClick ignores clicks. It is set when a stab is sent, stays set after a
    /// reply only for status 1, and OnRewardCollectClick clears it.
    /// </summary>
    private bool _isGameOver = false;

    // A stab's reply still on its way, and a knife animation that ended before it came: the
    // result is then shown when the reply lands.
    private bool _isWaitingReply = false;
    private bool _isResultDue = false;

    [Space(5f)]
    private string comment_hole = "Choose the HOLE\nwhere you\nwant to put\nlucky knife.";
    private string comment_knife = "Choose the KNIFE\nthat you\nwant to put\nin the hole.";
    /// <summary>
    /// collect_win is set for status 0 (OpenRoulette and PlayFailEvent); collect_fail is set for
    /// other statuses and by PlayWinEvent.
    /// </summary>
    private string collect_win = "Collect the prizes\nor challenge to the huge prizes.";
    private string collect_fail = "Collect the prizes\nand challenge to a new game.";

    /// <summary>
    /// Knife kind, 1 to 3, or -1 before the first OpenRoulette. OnDisable does not reset it, so
    /// reopening the screen keeps the last choice.
    /// </summary>
    private int _selectedknifeIndex = -1;

    /// <summary>
    /// Holds SV.MY_INFO.buy_loc from before the screen opened, so OnDisable can put it back.
    /// </summary>
    private string lastBuyLoc = "L";

    private void OnEnable()
    {
        // The previous value is saved before this screen overrides it; OnDisable restores it.
        lastBuyLoc = SV.MY_INFO.buy_loc;
        SV.MY_INFO.buy_loc = "1";

        StartCoroutine("OpenRoulette");
    }

    private void OnDisable()
    {
        SV.MY_INFO.buy_loc = lastBuyLoc;

        ZALDAREXTools.SetActive(go_container, false);

        for (int i = 0; i < myGameObjects.knifeBGs.Length; i++)
        {
            ZALDAREXTools.SetActive(myGameObjects.knifeBGs[i], false);
        }

        // Stops a pending request coroutine and the repeating SetTimer. A later OnEnable starts
        // both again through OpenRoulette and SetInfo.
        StopAllCoroutines();
        CancelInvoke();
    }

    /// <summary>
    /// Refetches the board without the buy_loc bookkeeping done in OnEnable. OnHoleClick calls it
    /// after a failed stab reply, cancelling SetTimer first because SetInfo starts a new repeat.
    /// </summary>
    public void Reload()
    {
        StartCoroutine("OpenRoulette");
    }

    private IEnumerator OpenRoulette()
    {
        TapjoyAnalyticController.Instance.TrackEvent_LoadingFunnel(TapjoyAnalyticController.LoadingType.Roulette);
        ZALDAREXTools.SetActive(go_container, false);

        // Same request that OnHoleClick sends with 1, a hole and a knife. Here it is sent with
        // zeros, and only the reply it stores is read afterwards.
        yield return Http_Bonus.IE_Req_Roulette_Index(0, 0, 0);

        // The first open defaults to knife 1; later opens keep the previous selection.
        if (_selectedknifeIndex < 0)
        {
            _selectedknifeIndex = 1;
        }

        // A reward above zero brings up the collect controls. Status 0 leaves the holes playable.
        // Any other status sets _isGameOver, so no hole can be stabbed until the reward is
        // collected.
        if (HttpResponseManager.instance.res_roulette_index.reward > 0L)
        {
            ZALDAREXTools.SetActive(myGameObjects.bt_rewardCollect, true);
            ZALDAREXTools.SetActive(myGameObjects.lb_Collect, true);
            SetActiveComment(false);

            if (HttpResponseManager.instance.res_roulette_index.status == 0)
            {
                myLabels.collect.text = collect_win;
                ZALDAREXTools.SetActive(myGameObjects.rewardCollectTouchPVBG, false);
            }
            else
            {
                _isGameOver = true;
                myLabels.collect.text = collect_fail;
                ZALDAREXTools.SetActive(myGameObjects.rewardCollectTouchPVBG, true);
            }
        }
        else
        {
            ZALDAREXTools.SetActive(myGameObjects.bt_rewardCollect, false);
            ZALDAREXTools.SetActive(myGameObjects.lb_Collect, false);
            SetActiveComment(true);
            ZALDAREXTools.SetActive(myGameObjects.rewardCollectTouchPVBG, false);
        }

        ZALDAREXTools.SetActive(myGameObjects.bg, false);

        // SetTimer, started in SetInfo, reads this value every second.
        TimerManager.instance.RouletteRefillKnifeTime = HttpResponseManager.instance.res_roulette_index.refill_time;
        SetInfo();
        ZALDAREXTools.SetActive(go_container, true);
        LobbySystemManager.instance.SetActiveLoadingEffect(false, string.Empty);
    }

    /// <summary>
    /// Needs the board reply already stored. OnSelectKnifeClick runs before SetStabbedKnives so
    /// that the empty holes light in the chosen knife's color.
    /// </summary>
    private void SetInfo()
    {
        SetReward(HttpResponseManager.instance.res_roulette_index.reward);
        OnSelectKnifeClick(_selectedknifeIndex);
        // With a zero delay, SetTimer runs at once and then every second. Any earlier repeat must
        // be cancelled first, as OnDisable, OnHoleClick and OnFreeKnifeCollectClick do, or two
        // repeats run together.
        InvokeRepeating("SetTimer", 0f, 1f);
        SetKnivesCount();
        SetStabbedKnives();
    }

    private void SetTimer()
    {
        // While refill time remains, the countdown takes the place of the free-collect button; at
        // zero or below, the button shows instead.
        if (TimerManager.instance.RouletteRefillKnifeTime > 0f)
        {
            ZALDAREXTools.SetActive(myGameObjects.bt_collect, false);
            ZALDAREXTools.SetActive(myGameObjects.timer, true);
            myLabels.timer.text = TimerManager.instance.GetTimeSpanRouletteRefillKnifeTime();
        }
        else
        {
            ZALDAREXTools.SetActive(myGameObjects.timer, false);
            ZALDAREXTools.SetActive(myGameObjects.bt_collect, true);
        }
    }

    public IEnumerator OnRewardCollectClick()
    {
        LobbySystemManager.instance.SetActiveLoadingEffect(true, string.Empty);
        ZALDAREXTools.SetActive(myGameObjects.bt_rewardCollect, false);
        ZALDAREXTools.SetActive(myGameObjects.lb_Collect, false);
        // The old reply object is kept so that a reference comparison after the request shows
        // whether a new reply was stored.
        P_Res_Get_Reward_In_Roulette last = HttpResponseManager.instance.res_get_reward_in_roulette;
        yield return StartCoroutine(Http_Bonus.IE_Req_Get_Reward_In_Roulette());
        // An error reply stores no new reply: nothing was collected, so the collect button stays.
        if (HttpResponseManager.instance.res_get_reward_in_roulette == last)
        {
            ZALDAREXTools.SetActive(myGameObjects.bt_rewardCollect, true);
            ZALDAREXTools.SetActive(myGameObjects.lb_Collect, true);
            LobbySystemManager.instance.SetActiveLoadingEffect(false, string.Empty);
            yield break;
        }
        // Clearing the block lets holes be stabbed again once the reward is collected.
        _isGameOver = false;

        // 80,000,000 or more takes the jackpot popup, which calls ApplyReward at once; 79,999,999
        // or less goes to the reward popup, which is only handed the name ApplyReward.
        if (HttpResponseManager.instance.res_roulette_index.reward >= 80000000)
        {
            OpenJackpotPopup();
        }
        else
        {
            OpenRewardPopup();
        }

        ZALDAREXTools.SetActive(myGameObjects.rewardCollectTouchPVBG, false);

        LobbySystemManager.instance.SetActiveLoadingEffect(false, string.Empty);
    }

    /// <summary>
    /// 무료 칼 충전
    /// </summary>
    /// <returns></returns>
    public IEnumerator OnFreeKnifeCollectClick()
    {
        LobbySystemManager.instance.SetActiveLoadingEffect(true, string.Empty);

        // The old reply object is kept so that a reference comparison after the request shows
        // whether a new refill reply was stored.
        P_Res_Refill_Knife last = HttpResponseManager.instance.res_refill_knife;
        yield return StartCoroutine(Http_Bonus.IE_Req_Refill_Knife());
        // An error reply stores no new reply: the knives and the timer stay as they are.
        if (HttpResponseManager.instance.res_refill_knife == last)
        {
            LobbySystemManager.instance.SetActiveLoadingEffect(false, string.Empty);
            yield break;
        }

        // The refill reply holds full counts for all three knives. Copying them into the board
        // reply lets SetKnivesCount and later stab checks see them.
        HttpResponseManager.instance.res_roulette_index.knife_1 = HttpResponseManager.instance.res_refill_knife.knife_1;
        HttpResponseManager.instance.res_roulette_index.knife_2 = HttpResponseManager.instance.res_refill_knife.knife_2;
        HttpResponseManager.instance.res_roulette_index.knife_3 = HttpResponseManager.instance.res_refill_knife.knife_3;
        SetKnivesCount();

        TimerManager.instance.RouletteRefillKnifeTime = HttpResponseManager.instance.res_refill_knife.refill_time;

        //로비에 타이머 갱신
        HttpResponseManager.instance.res_bonus_lounge.roulette = HttpResponseManager.instance.res_refill_knife.refill_time;

        //여기에 타이머 갱신
        CancelInvoke("SetTimer");
        // Restarting makes SetTimer show the new refill time at once instead of on the old tick;
        // the cancel just above keeps a single repeat.
        InvokeRepeating("SetTimer", 0f, 1f);


        LobbySystemManager.instance.SetActiveLoadingEffect(false, string.Empty);
    }

    public IEnumerator OnHoleClick(int index)
    {
        // A stab needs an open round and at least one knife of the selected kind; otherwise the
        // click does nothing.
        if (!_isGameOver && AvailableLeftKnives(_selectedknifeIndex))
        {
            // Set before the request so further hole clicks are ignored. _isResultDue is cleared
            // so a flag left from an earlier stab cannot trigger this result early.
            _isGameOver = true;
            _isWaitingReply = true;
            _isResultDue = false;

            ZALDAREXTools.SetActive(myGameObjects.bg, true);

            SetActiveHole(index, false);

            SetActiveComment(false);
            SetActiveHoleLights(false);

            // The knife is spent locally before the server answers. A successful reply replaces
            // the whole board reply, counts included.
            UseKnife(_selectedknifeIndex);
            PlayHoleLightAnim(index);
            // Animation names are a color prefix plus the hole index, for example "red_" + 4 gives
            // "red_4". Its completion triggers DetermineResult, or the reply does if it lands later.
            PlayKniveAnim(index, GetKnifeSpinAnimIdentifier(_selectedknifeIndex) + index);

            P_Res_Roulette_Index last = HttpResponseManager.instance.res_roulette_index;
            yield return StartCoroutine(Http_Bonus.IE_Req_Roulette_Index(1, index, _selectedknifeIndex));

            // An error reply stores no new board: the stab did not count, so the board is fetched
            // again, and the knife's animation decides nothing.
            if (HttpResponseManager.instance.res_roulette_index == last)
            {
                _isGameOver = false;
                CancelInvoke("SetTimer");
                // Fetching the board again restores the knife counts and holes that were changed
                // before the request.
                Reload();
                yield break;
            }

            // Only status 1 keeps the holes blocked; after status 0 the player can stab again.
            _isGameOver = (HttpResponseManager.instance.res_roulette_index.status == 1);
            _isWaitingReply = false;
            // If the knife animation finished while the reply was pending,
            // OnMachineSpineAnimComplete deferred the result, so it is shown now. Otherwise the
            // completion callback shows it later.
            if (_isResultDue)
            {
                DetermineResult();
            }
        }
    }

    public void OnBuyClick()
    {
        // 상점데이터 로드 여부
        if (HttpResponseManager.instance.res_roulette_product_list != null
            && HttpResponseManager.instance.res_roulette_product_list.product_list != null)
        {
            // 캐싱된 데이터가 있으면 오픈
            LobbySystemManager.instance.OpenPopup(PopUpType.RouletteShop, false, string.Empty, null);
        }
        else
        {
            // 캐싱된 데이터가 없으면 데이터 요청 후에 오픈
            LobbySystemManager.instance.OpenPopup(PopUpType.RouletteShop, true, string.Empty, null);
        }
    }

    /// <summary>
    /// Called here only from SetInfo, with the remembered index. It redraws the hole lights, the
    /// prize and the knife icon for that kind.
    /// </summary>
    private void OnSelectKnifeClick(int index)
    {
        _selectedknifeIndex = index;
        SetActiveComment(true);
        SetHoleLights();
        SetWinPrize(GetMutipleByKnife(_selectedknifeIndex));
        SetWinPrizeKnife(_selectedknifeIndex);

        // 칼 이펙트
        for (int i = 1; i < myGameObjects.knifeBGs.Length + 1; i++)
        {
            // Knife indexes start at 1 while knifeBGs starts at 0. Index 2 lights knifeBGs[1] and
            // turns the others off.
            if (i == index)
            {
                ZALDAREXTools.SetActive(myGameObjects.knifeBGs[i - 1], true);
            }
            else
            {
                ZALDAREXTools.SetActive(myGameObjects.knifeBGs[i - 1], false);
            }
        }
    }

    private void SetKnivesCount()
    {
        // "n0" adds group separators under the current culture, for example 1234 as "1,234".
        // Below, each kind shows its play button while at least one knife is left and its buy
        // button at zero.
        myLabels.knife1_auantity.text = HttpResponseManager.instance.res_roulette_index.knife_1.ToString("n0");
        myLabels.knife2_auantity.text = HttpResponseManager.instance.res_roulette_index.knife_2.ToString("n0");
        myLabels.knife3_auantity.text = HttpResponseManager.instance.res_roulette_index.knife_3.ToString("n0");

        // 버튼 활성화 체크
        if (AvailableLeftKnives(1))
        {
            ZALDAREXTools.SetActive(myGameObjects.bt_knife1Buy, false);
            ZALDAREXTools.SetActive(myGameObjects.bt_knife1Play, true);
        }
        else
        {
            ZALDAREXTools.SetActive(myGameObjects.bt_knife1Play, false);
            ZALDAREXTools.SetActive(myGameObjects.bt_knife1Buy, true);
        }

        if (AvailableLeftKnives(2))
        {
            ZALDAREXTools.SetActive(myGameObjects.bt_knife2Buy, false);
            ZALDAREXTools.SetActive(myGameObjects.bt_knife2Play, true);
        }
        else
        {
            ZALDAREXTools.SetActive(myGameObjects.bt_knife2Play, false);
            ZALDAREXTools.SetActive(myGameObjects.bt_knife2Buy, true);
        }

        if (AvailableLeftKnives(3))
        {
            ZALDAREXTools.SetActive(myGameObjects.bt_knife3Buy, false);
            ZALDAREXTools.SetActive(myGameObjects.bt_knife3Play, true);
        }
        else
        {
            ZALDAREXTools.SetActive(myGameObjects.bt_knife3Play, false);
            ZALDAREXTools.SetActive(myGameObjects.bt_knife3Buy, true);
        }
    }

    /// <summary>
    /// Only the hole's BoxCollider is switched, which decides whether the hole takes clicks, not
    /// whether it is shown. The index must be within bt_holes.
    /// </summary>
    private void SetActiveHole(int index, bool value)
    {
        mini_game.bt_holes[index].GetComponent<BoxCollider>().enabled = value;
    }

    /// <summary>
    /// Multiplies the stored reward by the knife's multiple. A reward of 5,000 with knife 2 (x3)
    /// shows "$15,000"; an unknown knife gives 0 and shows "$0".
    /// </summary>
    private void SetWinPrize(int multiple)
    {
        myLabels.winPrize.text = "$" + (HttpResponseManager.instance.res_roulette_index.reward * multiple).ToString("n0");
    }

    /// <summary>
    /// Indexes outside 1 to 3 leave the sprite unchanged.
    /// </summary>
    private void SetWinPrizeKnife(int index)
    {
        switch (index)
        {
            case 1:
                {
                    sp_winPrizeKnife.spriteName = "icon_84";
                }
                break;
            case 2:
                {
                    sp_winPrizeKnife.spriteName = "icon_85";
                }
                break;
            case 3:
                {
                    sp_winPrizeKnife.spriteName = "icon_86";
                }
                break;
        }
    }

    private void SetReward(long amount)
    {
        myLabels.reward.text = "$" + amount.ToString("n0");
    }

    /// <summary>
    /// Redraws every hole from the board matrix. A non-zero entry is the knife kind stabbed there:
    /// it plays the "_off" form (matrix[4] = 3 gives "gold_4_off"), its light is cleared and its
    /// collider turned off. A zero entry is empty, lit in the selected knife's color and clickable.
    /// bt_holes and spine_holeLights are indexed without a bounds check, so they must be at least
    /// as long as the matrix.
    /// </summary>
    private void SetStabbedKnives()
    {
        for (int i = 0; i < HttpResponseManager.instance.res_roulette_index.matrix.Length; i++)
        {
            if (HttpResponseManager.instance.res_roulette_index.matrix[i] != 0)
            {
                PlayKniveAnim(i, GetKnifeSpinAnimIdentifier(HttpResponseManager.instance.res_roulette_index.matrix[i]) + i + "_off");

                PlayHoleLightAnim(i, -1);

                SetActiveHole(i, false);
            }
            else
            {
                PlayKniveAnim(i, string.Empty);
                PlayHoleLightAnim(i, _selectedknifeIndex);
                SetActiveHole(i, true);
            }
        }
    }

    /// <summary>
    /// Lights only, with the same rule as SetStabbedKnives: used holes get the -1 light and empty
    /// holes the selected knife's light.
    /// </summary>
    private void SetHoleLights()
    {
        for (int i = 0; i < HttpResponseManager.instance.res_roulette_index.matrix.Length; i++)
        {
            if (HttpResponseManager.instance.res_roulette_index.matrix[i] != 0)
            {
                PlayHoleLightAnim(i, -1);
            }
            else
            {
                PlayHoleLightAnim(i, _selectedknifeIndex);
            }
        }
    }

    private void SetActiveComment(bool value, string comment = "")
    {
        // The text depends only on whether a knife is selected; value only shows or hides the
        // comment object.
        if (_selectedknifeIndex >= 0)
        {
            myLabels.comment.text = comment_hole;
        }
        else
        {
            myLabels.comment.text = comment_knife;
        }

        ZALDAREXTools.SetActive(myGameObjects.comment, value);
    }

    /// <summary>
    /// Shows or hides the light objects without changing their animations.
    /// </summary>
    private void SetActiveHoleLights(bool value)
    {
        for (int i = 0; i < mini_game.spine_holeLights.Length; i++)
        {
            ZALDAREXTools.SetActive(mini_game.spine_holeLights[i].gameObject, value);
        }
    }

    private int GetMutipleByKnife(int index)
    {
        int result = 0;

        //index
        //1 = 2칼
        //2 = 3칼
        //3 = 4칼
        switch (index)
        {
            case 1:
                {
                    result = 2;
                }
                break;
            case 2:
                {
                    result = 3;
                }
                break;
            case 3:
                {
                    result = 4;
                }
                break;
            // Any index outside 1 to 3 gives 0, so SetWinPrize shows "$0".
            default:
                {
                    result = 0;
                }
                break;
        }
        return result;
    }

    // 돌거나, 회전결과에서 on/off를 조작하거나.
    private string GetKnifeSpinAnimIdentifier(int index)
    {
        // Unknown kinds give an empty prefix, so a caller's name becomes just the hole number,
        // such as "4".
        string result = string.Empty;

        switch (index)
        {
            case 1:
                {
                    result = "green_";
                }
                break;
            case 2:
                {
                    result = "red_";
                }
                break;
            case 3:
                {
                    result = "gold_";
                }
                break;
        }

        return result;
    }

    /// <summary>
    /// False for any index outside 1 to 3, including the initial -1.
    /// </summary>
    private bool AvailableLeftKnives(int index)
    {
        bool result = false;

        switch (index)
        {
            case 1:
                {
                    result = (HttpResponseManager.instance.res_roulette_index.knife_1 > 0) ? true : false;
                }
                break;
            case 2:
                {
                    result = (HttpResponseManager.instance.res_roulette_index.knife_2 > 0) ? true : false;
                }
                break;
            case 3:
                {
                    result = (HttpResponseManager.instance.res_roulette_index.knife_3 > 0) ? true : false;
                }
                break;
        }

        return result;
    }

    /// <summary>
    /// Each branch decrements the count and then refreshes the labels and buttons, so a kind that
    /// reaches 0 shows its buy button at once.
    /// </summary>
    private void UseKnife(int index)
    {
        switch (_selectedknifeIndex)
        {
            case 1:
                {
                    HttpResponseManager.instance.res_roulette_index.knife_1--;
                    SetKnivesCount();
                }
                break;
            case 2:
                {
                    HttpResponseManager.instance.res_roulette_index.knife_2--;
                    SetKnivesCount();
                }
                break;
            case 3:
                {
                    HttpResponseManager.instance.res_roulette_index.knife_3--;
                    SetKnivesCount();
                }
                break;
        }
    }
    #region ANIMATION

    /// <summary>
    /// Hooked to the knife animations and the character's "win". A colored knife animation without
    /// "off" is a live stab finishing: it shows the result now, or sets _isResultDue if the reply
    /// has not landed. "_off" replays from SetStabbedKnives decide nothing. When "win" ends, the
    /// reward and prize labels refresh.
    /// </summary>
    private void OnMachineSpineAnimComplete(Spine.TrackEntry trackEntry)
    {
        // 회전이 끝났으면
        if (trackEntry.Animation.Name.Contains("red_") || trackEntry.Animation.Name.Contains("green_") || trackEntry.Animation.Name.Contains("gold_"))
        {
            if (!trackEntry.Animation.Name.Contains("off"))
            {
                if (_isWaitingReply)
                {
                    _isResultDue = true;
                }
                else
                {
                    DetermineResult();
                }
            }
        }

        if (string.Equals(trackEntry.Animation.Name, "win"))
        {
            SetReward(HttpResponseManager.instance.res_roulette_index.reward);
            SetWinPrize(GetMutipleByKnife(_selectedknifeIndex));
        }
    }

    /// <summary>
    /// Status 0 takes the fail path; any other status takes the win path.
    /// </summary>
    private void DetermineResult()
    {
        if (HttpResponseManager.instance.res_roulette_index.status == 0)
        {
            PlayFailEvent();
        }
        else
        {
            PlayWinEvent();
        }
    }

    /// <summary>
    /// Public: it is passed by name to the reward popup and called directly before the jackpot
    /// popup. It clears the board and sets the reward to 0 locally, without a new request.
    /// </summary>
    public void ApplyReward()
    {
        Reset();

        ZALDAREXTools.SetActive(myGameObjects.bg, false);

        SetActiveComment(true);
        SetActiveHoleLights(true);

        LobbySystemManager.instance.SetHeaderCoin(0L, false);
        LobbySystemManager.instance.SetHeaderDiamond(0L, false);

        HttpResponseManager.instance.res_roulette_index.reward = 0L;
        SetReward(HttpResponseManager.instance.res_roulette_index.reward);
        SetWinPrize(GetMutipleByKnife(_selectedknifeIndex));
    }

    private void Reset()
    {
        #region Init
        PlayCharacterIdleAnim();

        // The stored matrix itself is zeroed, so later reads see an empty board until the next
        // reply. spine_holeLights and bt_holes must be at least as long as spine_knives.
        for (int i = 0; i < HttpResponseManager.instance.res_roulette_index.matrix.Length; i++)
        {
            HttpResponseManager.instance.res_roulette_index.matrix[i] = 0;
        }

        for (int i = 0; i < mini_game.spine_knives.Length; i++)
        {
            PlayKniveAnim(i, string.Empty);
            PlayHoleLightAnim(i, _selectedknifeIndex);
            SetActiveHole(i, true);
        }
        #endregion
    }

    /// <summary>
    /// Hole lights are cleared through the -1 case of PlayHoleLightAnim. The character's "win"
    /// completion later refreshes the reward labels through OnMachineSpineAnimComplete.
    /// </summary>
    private void PlayWinEvent()
    {
        myLabels.collect.text = collect_fail;

        ZALDAREXTools.SetActive(myGameObjects.bg, false);
        ZALDAREXTools.SetActive(myGameObjects.rewardCollectTouchPVBG, true);
        SetActiveAllHoleLights(false);
        PlayButtLightWinAnim();
        PlayCharacterWinAnim();
    }

    /// <summary>
    /// The popup settings travel as JSON along with the method name "SetRewardInfo". The reward is
    /// read here, before ApplyReward clears it.
    /// </summary>
    private void OpenRewardPopup()
    {
        RewardCollect.RewardPopupInfo rewardData = new RewardCollect.RewardPopupInfo();
        rewardData.closeEventTarget = PopUpType.Roulette;
        rewardData.methodNameInCommon = "ApplyReward";
        rewardData.rewardType = ItemType.C;
        rewardData.rewardItemQuantity = HttpResponseManager.instance.res_roulette_index.reward;

        string data = Newtonsoft.Json.JsonConvert.SerializeObject(rewardData);
        LobbySystemManager.instance.OpenPopup(PopUpType.RewardCollect, false, "SetRewardInfo", data);
    }

    private void OpenJackpotPopup()
    {
        Lotto_JackpotPopup.JackpotPopupInfo jackpotData = new Lotto_JackpotPopup.JackpotPopupInfo();
        // The reward is copied into the popup data before ApplyReward zeroes it. Swapping these
        // steps would send 0.
        jackpotData.jp_reward = HttpResponseManager.instance.res_roulette_index.reward;
        jackpotData.is_btn = true;

        string message = Newtonsoft.Json.JsonConvert.SerializeObject(jackpotData);
        ApplyReward();
        LobbySystemManager.instance.OpenPopup(PopUpType.Lotto_Jackpot, false, "SetRewardInfo", message);
    }

    /// <summary>
    /// The round stays open after status 0, so the comment, hole lights and collect button come
    /// back, and the labels show the updated reward.
    /// </summary>
    private void PlayFailEvent()
    {
        myLabels.collect.text = collect_win;

        ZALDAREXTools.SetActive(myGameObjects.bg, false);
        PlayButtLightFailAnim();
        PlayCharacterFailAnim();

        SetActiveComment(true);
        SetActiveHoleLights(true);
        SetReward(HttpResponseManager.instance.res_roulette_index.reward);
        SetWinPrize(GetMutipleByKnife(_selectedknifeIndex));
        ZALDAREXTools.SetActive(myGameObjects.bt_rewardCollect, true);
        ZALDAREXTools.SetActive(myGameObjects.lb_Collect, true);
    }

    private void ResetSwords()
    {
        for (int i = 0; i < mini_game.spine_knives.Length; i++)
        {
            mini_game.spine_knives[i].Initialize(true);
            mini_game.spine_knives[i].AnimationName = string.Empty;
        }
    }

    /// <summary>
    /// Indexes outside spine_knives are ignored. A name sets and restarts the knife animation; an
    /// empty name clears it and only unsubscribes.
    /// </summary>
    private void PlayKniveAnim(int index, string aniName)
    {
        if (index >= 0 && index < mini_game.spine_knives.Length)
        {
            if (!string.Equals(aniName, string.Empty))
            {
                mini_game.spine_knives[index].AnimationName = aniName;
                mini_game.spine_knives[index].Initialize(true);

                // Removing the handler before adding it keeps repeated calls from subscribing
                // twice, so each completion is handled once.
                if (mini_game.spine_knives[index].state != null)
                {
                    mini_game.spine_knives[index].state.Complete -= OnMachineSpineAnimComplete;
                }
                mini_game.spine_knives[index].state.Complete += OnMachineSpineAnimComplete;
            }
            else
            {
                mini_game.spine_knives[index].AnimationName = string.Empty;
                mini_game.spine_knives[index].Initialize(true);

                if (mini_game.spine_knives[index].state != null)
                {
                    mini_game.spine_knives[index].state.Complete -= OnMachineSpineAnimComplete;
                }
            }
        }
    }

    /// <summary>
    /// "win" plays once rather than looping so that its completion fires; the handler is detached
    /// before being added to avoid a double subscription.
    /// </summary>
    private void PlayCharacterWinAnim()
    {
        mini_game.spine_character.Initialize(true);
        mini_game.spine_character.state.SetAnimation(0, "win", false);

        if (mini_game.spine_character.state != null)
        {
            mini_game.spine_character.state.Complete -= OnMachineSpineAnimComplete;
        }

        mini_game.spine_character.state.Complete += OnMachineSpineAnimComplete;
    }

    /// <summary>
    /// The fail animation loops and has no completion handler, so it refreshes nothing.
    /// </summary>
    private void PlayCharacterFailAnim()
    {
        mini_game.spine_character.Initialize(true);
        mini_game.spine_character.state.SetAnimation(0, "fail", true);
    }

    private void PlayCharacterIdleAnim()
    {
        mini_game.spine_character.Initialize(true);
        mini_game.spine_character.state.SetAnimation(0, "bagic", true);
    }

    private void PlayButtLightWinAnim()
    {
        mini_game.spine_light.Initialize(true);
        mini_game.spine_light.state.SetAnimation(0, "butt_win_light", true);
    }

    /// <summary>
    /// The fail light plays once, and the basic light is queued to loop straight after it with no
    /// delay.
    /// </summary>
    private void PlayButtLightFailAnim()
    {
        mini_game.spine_light.Initialize(true);
        mini_game.spine_light.state.SetAnimation(0, "butt_fail_light", false);
        mini_game.spine_light.state.AddAnimation(0, "butt_basic_light", true, 0f);
    }

    private void PlayButtLightIdleAnim(int index)
    {
        mini_game.spine_light.Initialize(true);
        mini_game.spine_light.state.SetAnimation(0, "butt_basic_light", true);
    }

    /// <summary>
    /// Kinds 1 to 3 loop a light in the matching color. Any other value, including the default -1,
    /// clears the object's name and re-initializes it without starting an animation.
    /// </summary>
    private void PlayHoleLightAnim(int index, int selectedKnifeIndex = -1)
    {
        switch (selectedKnifeIndex)
        {
            case 1:
                {
                    mini_game.spine_holeLights[index].Initialize(true);
                    mini_game.spine_holeLights[index].state.SetAnimation(0, "effect_green_light", true);
                }
                break;
            case 2:
                {
                    mini_game.spine_holeLights[index].Initialize(true);
                    mini_game.spine_holeLights[index].state.SetAnimation(0, "effect_red_light", true);
                }
                break;
            case 3:
                {
                    mini_game.spine_holeLights[index].Initialize(true);
                    mini_game.spine_holeLights[index].state.SetAnimation(0, "effect_gold_light", true);
                }
                break;
            default:
                {
                    mini_game.spine_holeLights[index].name = string.Empty;
                    mini_game.spine_holeLights[index].Initialize(true);
                }
                break;
        }
    }

    private void SetActiveAllHoleLights(bool value, int selectedKnifeIndex = -1)
    {
        for (int i = 0; i < mini_game.spine_holeLights.Length; i++)
        {
            if (value)
            {
                PlayHoleLightAnim(i, selectedKnifeIndex);
            }
            else
            {
                PlayHoleLightAnim(i, selectedKnifeIndex);
            }
        }
    }
    #endregion
}
