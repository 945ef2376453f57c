/*
 * Runs a video poker table. On Start it waits one frame, caches the card animators, lays out the
 * pay table from server data, resumes an unfinished game if the server reports one, and shows the
 * bet settings. A deal sends the hands count, bet level and coin value to the server; PlaceCards
 * then animates five dealt cards and applies the server's auto-holds. A draw sends five hold
 * flags, and each hand's replacement cards are then revealed one hand at a time, or all at once
 * when skipping. A won draw can be gambled on a card until it is lost or collected. Every request
 * coroutine fills fields on HttpResponseManager and polls a loaded flag once per frame, while the
 * _isReady flags gate which clicks are accepted in each phase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using ZALDAREX.Casino;


public class VideoPokerManager : MonoBehaviour 
{
    // Member Ver
    private int              _handsCurrentIndex;
    /// <summary>
    /// Position in hands_cnt_list. It starts at 0 and moves only through the plus, minus and
    /// bet-max handlers.
    /// </summary>
    private int              _currentHandsCountIndex;

    private int              _coinValue;
    /// <summary>
    /// Position in bet_limit; _coinValue is read from that list at this index.
    /// </summary>
    private int              _currentCoinValueIndex;

    /// <summary>
    /// Multiplied by hands count and coin value to give the total bet, e.g. 3 hands × level 2 ×
    /// coin 10 = 60.
    /// </summary>
    private int              _betLevel = 1;
    private int              _handsCount = 1;

    /// <summary>
    /// Per-row win tallies for the pay table. SetPayTable allocates it, so it must run before any
    /// count is set or cleared.
    /// </summary>
    private int[]            _paytableCount;
    /// <summary>
    /// One flag per card position: 1 keeps the card through the draw, 0 lets the server replace it.
    /// </summary>
    private int[]            _cardHolds = new int[5];
    /// <summary>
    /// Copies of _cardHolds that Req_Draw sends. SetHoldValueForServer refreshes them after every
    /// hold change.
    /// </summary>
    private int              _card1Hold;
    private int              _card2Hold;
    private int              _card3Hold;
    private int              _card4Hold;
    private int              _card5Hold;

    /// <summary>
    /// Running win shown while hands are revealed. A deal resets it to 0, and the last winning hand
    /// replaces it with the server total.
    /// </summary>
    private long             _totalWin;
    /// <summary>
    /// Balance shown during reveal. Per-hand wins are added to it until the last hand, which takes
    /// the server coin value.
    /// </summary>
    private long             _balance;

    /// <summary>
    /// Speed used for the current reveal; it may be Skip.
    /// </summary>
    private VPCardSpeedType  _myVpCardSpeedType;
    /// <summary>
    /// Last non-Skip speed the player chose. OnDealClick restores it when the current speed is
    /// Skip, so Skip lasts for one draw only.
    /// </summary>
    private VPCardSpeedType  _tempVpCardSpeedType;

    /// <summary>
    /// Set after the deal animation or a resumed hand; cleared when a draw starts. OnCardHoldClick
    /// ignores clicks while it is false.
    /// </summary>
    private bool             _isReadyToHold = false;
    private bool             _isReadyToClickDraw = false;
    /// <summary>
    /// False from deal until the reveal ends and while the gamble window is open; the bet, hands
    /// and coin handlers return early then.
    /// </summary>
    private bool             _isReadyToChangeBettingSetting = true;
    /// <summary>
    /// Cleared when a deal is accepted and set again when the card animations finish, so a second
    /// deal can't start mid-request.
    /// </summary>
    private bool             _isReadyToClickDeal = true;

    /// <summary>
    /// One Animator per main card sprite, filled by Initialize in the same order as
    /// uiManager.mySprites.card.
    /// </summary>
    private Animator[]       _mainCardAnim;
    private Animator         _gambleCardAnim;

    /// <summary>
    /// Shared response holder; every server result this class reads comes through it.
    /// </summary>
    public HttpResponseManager _hrm;

    public VideoPokerUIManager uiManager;




    /// <summary>
    /// Pay table font size is row spacing times this, truncated to int, e.g. spacing 18 × 0.7 =
    /// 12.6 → 12.
    /// </summary>
    public float payTablefontSizeScale = 0.7f;
    /// <summary>
    /// Rule id passed to Req_Game_Scene by the guest login flow.
    /// </summary>
    public int rule_num;
    // Serializable Class
    [System.Serializable]
    public class VPGameSetting
    {
        /// <summary>
        /// Total stagger for one pass of five cards at Normal speed; each card waits a fifth of it,
        /// 0.2 s with the default.
        /// </summary>
        public float        HAND_SPEED_NORMAL         = 1.0f;
        /// <summary>
        /// Extra wait after a full pass at Normal speed. With the defaults one pass takes 5 × 0.2 +
        /// 0.5 = 1.5 s.
        /// </summary>
        public float        HAND_SPEED_NORMAL_DURATION= 0.5f;
        public float        HAND__SPEED_FAST_DURATION = 0.4f;
        public float        HAND_SPEED_FASTEST_DURATION = 0.4f;
        /// <summary>
        /// Wait between flipping the gamble card and showing win or lose.
        /// </summary>
        public float        GAMBLE_CARD_DURATION      = 1.0f;
        public float        GAMBLE_WIN_DURATION       = 1.0f;
        public float        GAMBLE_LOSE_DURATION      = 2.0f;
        public float        GAMBLE_SHUFFLE_NOTI_DURATION = 1.5f;
		public int          MAX_CARD_NUMBER_IN_ONE_HAND = 5;
        public float        RESULT_DISPLAY_TIME       = 2f;
        /// <summary>
        /// Number of gamble history slots ShowGambleLastCards shows or hides.
        /// </summary>
        public int          MAX_LAST_CARDS_NUMBER     = 6;
        /// <summary>
        /// Vertical span shared out among the pay table rows by SetPayTable.
        /// </summary>
        public float          PAYTABLE_HEIGHT           = 162f;


        public static string HAND_SPEED = "HAND SPEED ";

        /// <summary>
        /// Clip names passed to VideoPokerSoundManager.playSfx.
        /// </summary>
        public string CLIP_ENTER = "Videopoker_gamble_enterbutton";
        public string CLIP_PLAY_BUTTON = "Videopoker_gamble_playbutton";
        public string CLIP_MUSIC = "Videopoker_BGM";
        public string CLIP_UI_CLICK = "Videopoker_button";
        public string CLIP_CARD_FLIP = "Videopoker_card";
        public string CLIP_WIN_NORMAL = "Videopoker_victory";
        public string CLIP_WIN_BEST = "Videopoker_victory_2";
        public string CLIP_GAMBLE_WIN = "Videopoker_gamble_success";
        public string CLIP_GAMBLE_LOSE = "Videopoker_gamble_fail";
    };
    public VPGameSetting vpGameSetting = new VPGameSetting();


    // Basic Function

    void Awake()
    {
        // Called in Awake, so it runs before this component's Start and Initialize.
        VideoPokerScene.ATTACH();
    }

    void Start() 
    {
        // Cached here, before Initialize starts, because Initialize and all handlers read game
        // data through _hrm.
        _hrm = MonoSingleton<HttpResponseManager>.instance;

        StartCoroutine (Initialize());

        if (uiManager == null)
        {
            Debug.LogError("VideoPokerUIManager has not beed attached to VideoPokerManager !");
        }
    }


    //---------------------------------------------------------------------------
    // Initialize
    //---------------------------------------------------------------------------
    void OnResGuestLogin()        
    { 
    }

    /// <summary>
    /// Guest flow. It registers first when either stored credential is missing and saves the
    /// returned uid and password. It then logs in, waits for the game scene for rule_num, and only
    /// then starts Initialize.
    /// </summary>
    IEnumerator _OnResGustLogin()
    {
        if (string.IsNullOrEmpty(GameSetting.LoadGuestUserID()) || string.IsNullOrEmpty(GameSetting.LoadGuestPassword()))
        { //when the guest has never logged in

            yield return StartCoroutine(Http_Login.IE_Req_Guest_Registaration());
            Debug.Log("Guest Registaration");

            GameSetting.SaveGuestUserID(MonoSingleton<HttpResponseManager>.instance.res_guest_registration.uid);
            GameSetting.SaveGuestUserPassword(MonoSingleton<HttpResponseManager>.instance.res_guest_registration.password);
        }

        Debug.Log("IE_Req_Guest_Login");
        yield return StartCoroutine(Http_Login.IE_Req_Guest_Login());
        Debug.Log (" ______");
        // Waits for the scene request to finish so that Initialize sees its results.
        yield return StartCoroutine(Req_Game_Scene(rule_num));



        StartCoroutine (Initialize());


        if (uiManager == null)
        {
            Debug.LogError("VideoPokerUIManager has not beed attached to VideoPokerManager !");
        }
    }
    /// <summary>
    /// Waits until the end of the frame before touching uiManager's sprite arrays. It then builds
    /// the UI in order: animators, colliders, pay table, resume state, and finally labels that
    /// depend on the values ContinueVideoPoker chose.
    /// </summary>
    IEnumerator Initialize()
    {
        yield return new WaitForEndOfFrame();

        // The array is sized from the sprite count; later code indexes it with positions 0 to 4.
        _mainCardAnim = new Animator[uiManager.mySprites.card.Length];

        for (int i=0; i<uiManager.mySprites.card.Length; i++)
        {
            _mainCardAnim[i] = uiManager.mySprites.card[i].sp_mainCard.GetComponent<Animator> ();
        }

        _gambleCardAnim = uiManager.mySprites.gambleCard.sp_mainCard.GetComponent<Animator> ();

        uiManager.myButtons.SetColliders ();

        // All eight footer buttons start disabled; ContinueVideoPoker turns on the set its resume
        // mode needs.
        uiManager.SetActiveFootButtons(false, false, false, false, false, false, false, false);

        // Must precede ContinueVideoPoker and any draw, because it allocates _paytableCount.
        SetPayTable();
        ContinueVideoPoker (_hrm.r_game_int.go_to, Http_VideoPoker.canContinuevideoPokerGame);
        
		uiManager.SetHandsCount (_handsCount);
        uiManager.SetCurrentHand (0, _handsCount);
        uiManager.SetCoinValue (_coinValue);

        uiManager.SetBalance     (_hrm.my_common.resource_info.coin);
        // Computed after ContinueVideoPoker so the resumed hands count, level and coin value are
        // used.
        uiManager.SetTotalBet    (_handsCount * _betLevel * _coinValue);
        uiManager.SetTotalWin    (0);
    }


    /// <summary>
    /// Picks a start state. 0 is a fresh table, 1 restores dealt cards that are waiting for a draw,
    /// and 2 reopens the gamble window with the saved bank. When canContinue is false the index is
    /// forced to 0, e.g. go_to 2 with false starts fresh; any other index changes nothing but the
    /// flag.
    /// </summary>
    void ContinueVideoPoker (int index, bool canContinue)
    {
        index = canContinue ? index : 0;

        switch (index)
        {
        case 0:
            _betLevel               = 1;
            // The first list entries match the hands and coin indexes, which are still 0.
            _handsCount             = _hrm.go_base.go_base.hands_cnt_list[0];
            _coinValue              = _hrm.go_base.go_base.bet_limit[0];

            uiManager.SetCoinValue(_hrm.go_base.go_base.bet_limit[0]);
            uiManager.SetDisabledAllHoldButtons     ();
            uiManager.SetActiveFootButtons          (true, true, true, true, false, true, true, false);
            uiManager.SetActiveAllBetLevelColliders (true);
            uiManager.SetPressedBetLevelButton      (_betLevel);
            break;
        case 1:
            
            // Restores the unfinished hand's settings from the server instead of the defaults.
            _handsCount             = _hrm.r_game_int.go_data1.hands_count;
            _betLevel               = _hrm.r_game_int.go_data1.bet_level;
            _coinValue              = _hrm.r_game_int.go_data1.coin_value;

            uiManager.SetActiveFootButtons          (true, true, true, true, false, true, false, true);
            uiManager.SetPressedBetLevelButton      (_betLevel);
            uiManager.SetDisabledAllBetLevelButtonsExceptOne(_betLevel, false);
            uiManager.SetActiveDealAndDrawButton(false);

            for(int i =0; i < _hrm.r_game_int.go_data1.cards.Count; i++)
            {
                // The third ChangeMainCard argument selects the card set: in this class 0 is the
                // main cards, 1 the gamble card and 2 the gamble history.
                uiManager.ChangeMainCard(i, _hrm.r_game_int.go_data1.cards[i], 0);
            }

            // Puts the table straight into the hold/draw phase: holds and draw allowed, bet
            // changes locked.
            _isReadyToClickDraw = true;
            _isReadyToHold = true;
            _isReadyToChangeBettingSetting = false;

            // Also refreshes the _cardN fields, so a draw right after resuming sends the restored
            // holds.
            AutoHoldCards(_hrm.r_game_int.go_data1.auto_hold);
            break;
        case 2: // 메인 초기화 화면에서 겜블 씬으로 넘어가는 경우
            _betLevel               = 1;
            _handsCount             = _hrm.go_base.go_base.hands_cnt_list[0];
            _coinValue              = _hrm.go_base.go_base.bet_limit[0];

            uiManager.SetDisabledAllHoldButtons     ();
            uiManager.SetActiveFootButtons          (true, true, true, true, false, true, true, false);
            uiManager.SetActiveAllBetLevelColliders (true);
            uiManager.SetPressedBetLevelButton      (_betLevel);

            // Shows the saved bank before the gamble window opens.
            uiManager.SetGambleTotalWin(_hrm.r_game_int.go_data2.bank);
            // StartCoroutine runs OnGambleClick synchronously up to its first yield. On this path
            // it has none, so it sees the continue flag still true, skips the gamble scene request
            // and clears the flag itself.
            StartCoroutine(OnGambleClick());
            break;
        default:
            break;
        }

        // Cleared so later gamble clicks and reloads take the normal path.
        Http_VideoPoker.canContinuevideoPokerGame = false;
    }



    //---------------------------------------------------------------------------
    // Set Pay Table
    //---------------------------------------------------------------------------
    void SetPayTable()
    {


        // Row spacing is PAYTABLE_HEIGHT / (rows − 1), so row 0 sits at y = 0 and the last row at
        // −PAYTABLE_HEIGHT. For example, 10 rows give spacing 18, and row 9 lands at −162.
        // pay_table[0] needs at least two rows.
        int tempfont = 20;

        float margin = vpGameSetting.PAYTABLE_HEIGHT / (_hrm.go_base.go_base.pay_table[0].table.Count - 1);
        // Truncates spacing × scale to a whole font size.
        tempfont = (int)((margin * payTablefontSizeScale));


        for (int i = 0; i < _hrm.go_base.go_base.pay_table.Count; i++)
        {
            for(int j = 0; j < _hrm.go_base.go_base.pay_table[i].table.Count; j++)
            {
                // Names, win counts and highlight heights are laid out once, from the first table
                // only; the other tables just fill their own multiplier columns.
                if(i == 0)
                {
                    uiManager.myLabels.paytable.pName[j].text = GetFullTableName(_hrm.go_base.go_base.pay_table[i].table[j].name);
                    uiManager.myLabels.paytable.pName[j].fontSize = tempfont;
                    uiManager.myLabels.paytable.pName[j].transform.localPosition = new Vector3(0f, -margin * j, 0f);
                    uiManager.myLabels.paytable.count[j].transform.localPosition = new Vector3(0f, -margin * j, 0f);
                    // Win counts start at zero before any draw.
                    uiManager.myLabels.paytable.count[j].text = "X 0";
                    uiManager.myLabels.paytable.count[j].fontSize = tempfont;
                    uiManager.mySprites.payTableHighighlight[j].height = (int)margin;
                }
                uiManager.myLabels.paytable.payTableBetLevels[i].betLevel[j].fontSize = tempfont;
                uiManager.myLabels.paytable.payTableBetLevels[i].betLevel[j].transform.localPosition = new Vector3(0f, -margin * j, 0f);
                // Each bet level's table i fills column i with its row multipliers.
                uiManager.myLabels.paytable.payTableBetLevels[i].betLevel[j].text = _hrm.go_base.go_base.pay_table[i].table[j].multiple.ToString();

                uiManager.mySprites.payTableHighighlight[j].transform.localPosition = new Vector3(0f, -margin * j, 0f);

                // Separator lines go between rows, so the last row gets none and backLine needs
                // rows − 1 entries.
                if(j != _hrm.go_base.go_base.pay_table[i].table.Count - 1)
                {
                    uiManager.mySprites.backLine[j].transform.localPosition = new Vector3(158, -margin * j, 0f);
                    NGUITools.SetActive(uiManager.mySprites.backLine[j].gameObject, true);
                }
            }
        }
        
        // One tally per row of the first table; SetPaytableWinCount and ClearPayTableWinCount
        // index it by row.
        _paytableCount = new int[_hrm.go_base.go_base.pay_table[0].table.Count];
    }



    //---------------------------------------------------------------------------
    // Place Results
    //---------------------------------------------------------------------------
    public IEnumerator PlaceCards(int count)
    {

        // Count 0 runs the deal phase. Any other count reveals that many drawn hands in order and
        // then reopens betting.
        if(count == 0)
        {
            uiManager.SetCurrentHand (0, _handsCount);
            for (int j=0; j<5; j++)
            {
                // After ResetCardHolds every entry is 0, so all five cards are hidden before the
                // deal animation.
                if(_cardHolds[j] == 0)
                {
                    uiManager.SetActiveMainCard(j, false);
                }
            }

            // Started by name, like PlaceDrawCards below, so it can be stopped through the string
            // overload of StopCoroutine.
            yield return StartCoroutine("PlaceDealCard", _myVpCardSpeedType);
            _isReadyToHold = true;
            _isReadyToClickDraw = true;
            uiManager.SetActiveDealAndDrawButton(false);
        }
        else
        {
            for(int i = 0; i < count; i++)
            {
                // Shared with PlaceDrawCards and DisplayWinResult, which read this hand's cards
                // and result through it.
                _handsCurrentIndex = i;

                uiManager.SetCurrentHand (i + 1, _handsCount); 

                for (int j=0; j<5; j++)
                {
                    if(_cardHolds[j] == 0)
                    {
                        // Non-held cards go back to face-down before this hand's cards are
                        // flipped; held cards stay face up.
                        uiManager.ChangeMainCard(j, uiManager.cardBackName , 0);
                    }
                }

                uiManager.StopCardEffect();
                yield return StartCoroutine("PlaceDrawCards", _myVpCardSpeedType);



                // The Skip speed gets no per-hand win display here, and a result of NN is treated
                // as no win.
                if(_myVpCardSpeedType == VPCardSpeedType.Normal || _myVpCardSpeedType == VPCardSpeedType.Fast || _myVpCardSpeedType == VPCardSpeedType.Fastest)
                {
                    if(_hrm.r_draw.draw_hands[_handsCurrentIndex].result != "NN")
                    {
                        yield return StartCoroutine("DisplayWinResult", _handsCurrentIndex);
                    }
                }
            }

            uiManager.SetActiveHandSpeedPopUp(false);
            uiManager.SetActiveDealAndDrawButton(true);
            _isReadyToChangeBettingSetting = true;

            // The fifth footer button is turned on only when the draw won coins; otherwise the
            // buttons stay as PlaceDrawCards left them.
            if (_hrm.r_draw.get_coin > 0)
            {
                uiManager.SetActiveFootButtons(true, true, true, true, true, true, true, true);
            }
            uiManager.SetNormalAllBetLevelButtonsExceptOne(_betLevel, true);


            // Not awaited; level-up popups play on their own after the reveal.
            StartCoroutine(SetAfterDraw());
        }
    }


    IEnumerator SetAfterDraw()
    {
        // The popup field is the text "[]" when there is nothing to show.
        if(_hrm.dict_Draw["popup"].ToString() != "[]")
        {
            string _szBuff = _hrm.dict_Draw["popup"].ToString();
            // Every null literal in the text becomes 0 before deserializing.
            _szBuff = _szBuff.Replace("null", "0");    // temp
            Obj_Video_Popup _popup = JsonConvert.DeserializeObject<Obj_Video_Popup>(_szBuff);
            
            if (_popup.levelup != null)
            {
                // Header coin text without thousands separators, e.g. "1,250" → "1250". long.Parse
                // below throws if anything but digits remains.
                string _currCoin = LobbySystemManager.instance.myLabels.h_coin.text.Replace(",", string.Empty);
            
                LobbySystemManager.instance.SetHeaderLevel(0);
                LobbySystemManager.instance.PlayLevelUpAnim(false, 0, 0);
                
                yield return new WaitForSeconds(1);
                
                LobbySystemManager.instance.SetHeaderDiamond(0, false);
                // The new header value is the old header coin plus the level-up coin.
                LobbySystemManager.instance.SetHeaderCoin(long.Parse(_currCoin) + _popup.levelup.coin, false);

                if (_popup.levelup.on_event == 1)
                {
                    LobbySystemManager.instance.On_AddInbox_EventAlarm();
                }
            }
            
            if (_popup.biglevelup != null)
            {
                LobbySystemManager.instance.PlayLevelUpAnim(true, _popup.biglevelup.coin, _popup.biglevelup.diamond);


                yield return new WaitForSeconds(0.5f);
                
                // Polls once per frame until the gift box popup opened by the animation is closed.
                while (LobbySystemManager.instance.IsThePopupOpened(PopUpType.GiftBox))
                {
                    yield return null;
                }

                if (_popup.biglevelup.on_event == 1)
                {
                    LobbySystemManager.instance.On_AddInbox_EventAlarm();
                }
            }
        }
    }



    /// <summary>
    /// Runs two passes over the five cards: first face-down with the deal animation, then faces
    /// with the flip animation. At Normal each card waits HAND_SPEED_NORMAL / 5, and each pass ends
    /// with the wait for its speed; Skip waits nowhere. It then shows the balance, re-allows
    /// dealing and applies the server's auto-holds.
    /// </summary>
    IEnumerator PlaceDealCard(VPCardSpeedType vp)
    {
        for (int i=0; i<5; i++)
        {
            uiManager.ChangeMainCard(i, uiManager.cardBackName , 0);
            uiManager.SetActiveMainCard(i, true);

           // Not awaited, so the card animations overlap and only the waits below set the pace.
           StartCoroutine("PlayCardAnim", i);

            if(vp == VPCardSpeedType.Normal)
            {
                yield return new WaitForSeconds(vpGameSetting.HAND_SPEED_NORMAL / 5f);
            }
        }

        if(vp == VPCardSpeedType.Normal)
        {
            yield return new WaitForSeconds(vpGameSetting.HAND_SPEED_NORMAL_DURATION);
        }
        if(vp == VPCardSpeedType.Fast)
        {
            yield return new WaitForSeconds(vpGameSetting.HAND__SPEED_FAST_DURATION);
        }
        if(vp == VPCardSpeedType.Fastest)
        {
            yield return new WaitForSeconds(vpGameSetting.HAND_SPEED_FASTEST_DURATION);
        }

        for (int i=0; i<5; i++)
        {
            uiManager.ChangeMainCard(i, _hrm.r_deal.cards[i], 0);
            uiManager.SetActiveMainCard(i, true);

            // The string overload of StartCoroutine takes one argument, so the index travels as
            // text and PlayFlipCardAnim parses it back.
            string[] indexAndSprite = { i.ToString(), _hrm.r_deal.cards[i] };
            StartCoroutine("PlayFlipCardAnim", indexAndSprite);

            if(vp == VPCardSpeedType.Normal)
            {
                yield return new WaitForSeconds(vpGameSetting.HAND_SPEED_NORMAL / 5f);
            }
        }

        if(vp == VPCardSpeedType.Normal)
        {
            yield return new WaitForSeconds(vpGameSetting.HAND_SPEED_NORMAL_DURATION);
        }
        if(vp == VPCardSpeedType.Fast)
        {
            yield return new WaitForSeconds(vpGameSetting.HAND__SPEED_FAST_DURATION);
        }
        if(vp == VPCardSpeedType.Fastest)
        {
            yield return new WaitForSeconds(vpGameSetting.HAND_SPEED_FASTEST_DURATION);
        }

        uiManager.SetActiveMainResult(false);

        uiManager.SetBalance  (_hrm.my_common.resource_info.coin);
        _balance = _hrm.my_common.resource_info.coin;
        _isReadyToClickDeal = true;

        AutoHoldCards(_hrm.r_deal.auto_hold);
        // Hold buttons become clickable only after every dealt card has been shown.
        uiManager.SetActiveAllHoldButtonsColiders(true);
    }


    /// <summary>
    /// Highlights the cards whose info flag is 1 and plays the top clip when the result equals the
    /// first pay table row's name. It then updates the totals and the row tally, and waits so the
    /// result label can be read.
    /// </summary>
    IEnumerator DisplayWinResult(int index)
    {
        string fullName = GetFullTableName(_hrm.r_draw.draw_hands[index].result);

        for(int j=0; j < _hrm.r_draw.draw_hands[index].info.Count; j++)
        {
            if(_hrm.r_draw.draw_hands[index].info[j] == 1)
            {
                uiManager.StartCoroutine("PlayCardEffect", j);
            }
        }


        if(_hrm.r_draw.draw_hands[index].result == _hrm.go_base.go_base.pay_table[0].table[0].name) // 로얄 플러쉬 일 떄
        {
            VideoPokerSoundManager.instance.playSfx(vpGameSetting.CLIP_WIN_BEST,1,SoundInterruptType.Interrupt,false);
        }
        else
        {
            VideoPokerSoundManager.instance.playSfx(vpGameSetting.CLIP_WIN_NORMAL,1,SoundInterruptType.Interrupt,false);
        }

        uiManager.SetMainResultLabel(fullName);
        uiManager.SetActiveMainResult      (true);
        
        // _handsCurrentIndex equals index here, since PlaceCards passes it. Hands before the last
        // add their win; the last hand replaces both totals with the server values. For example,
        // wins of 10 and then 20 with get_coin 30 show 10, then 30.
        if(_handsCurrentIndex < _hrm.r_draw.draw_hands.Count - 1)
        {
            _totalWin += _hrm.r_draw.draw_hands[index].win;
            _balance += _hrm.r_draw.draw_hands[index].win;
        }
        else
        {
            _totalWin = _hrm.r_draw.get_coin;
            _balance = _hrm.my_common.resource_info.coin;
        }
        
        uiManager.SetTotalWin              (_totalWin);
        uiManager.SetBalance               (_balance);


        SetPaytableWinCount(index);

        // Normal and Fast hold every result for RESULT_DISPLAY_TIME, while Fastest waits only on
        // the final hand.
        if(_myVpCardSpeedType == VPCardSpeedType.Normal || _myVpCardSpeedType == VPCardSpeedType.Fast || _myVpCardSpeedType == VPCardSpeedType.Skip)
        {
            yield return new WaitForSeconds(vpGameSetting.RESULT_DISPLAY_TIME);
            uiManager.SetActiveMainResult(false);
        }
        else if(_handsCurrentIndex >= _hrm.r_draw.draw_hands.Count - 1)
        {
            yield return new WaitForSeconds(vpGameSetting.RESULT_DISPLAY_TIME);
            uiManager.SetActiveMainResult(false);
        }
    }


    /// <summary>
    /// Adds one to each pay table row whose name matches this hand's result.
    /// </summary>
    void SetPaytableWinCount(int index)
    {
        for(int i = 0; i < _hrm.go_base.go_base.pay_table[0].table.Count; i++)
        {
            if(_hrm.r_draw.draw_hands[index].result == _hrm.go_base.go_base.pay_table[0].table[i].name)
            {
                _paytableCount[i]++;
                uiManager.SetPayTableCount(i, _paytableCount[i]);
            }
        }
    }

    /// <summary>
    /// Used after a skip: it copies the server's per-row totals instead of counting hand by hand.
    /// case_count must not be longer than _paytableCount.
    /// </summary>
    void SetPaytableWinCount()
    {
        for(int i = 0; i < _hrm.r_draw.case_count.Count; i++)
        {
            _paytableCount[i] = _hrm.r_draw.case_count[i].count;
            uiManager.SetPayTableCount(i, _paytableCount[i]);
        }
    }

    /// <summary>
    /// Zeroes every tally and hides the counts before a new deal.
    /// </summary>
    void ClearPayTableWinCount()
    {
        for(int i = 0; i < _hrm.go_base.go_base.pay_table[0].table.Count; i++)
        {
            _paytableCount[i] = 0;
        }

        uiManager.SetDeativePayTableCount();
    }

    /// <summary>
    /// 카드 뽑는 과정
    /// </summary>
    /// <returns></returns>
    IEnumerator PlaceDrawCards(VPCardSpeedType vp)
    {
        // Flips only non-held positions to the current hand's cards, with the same timing rules as
        // the deal. It ends by re-allowing deal and setting the footer, and it does this after
        // every hand.
        for (int j=0; j<5; j++)
        {
            if(_cardHolds[j] == 0)
            {
                uiManager.SetActiveMainCard(j, true);

                // hands holds the five card names for this hand by position; held positions keep
                // their current sprite.
                string[] indexAndSprite = { j.ToString(), _hrm.r_draw.draw_hands[_handsCurrentIndex].hands[j] };
                StartCoroutine("PlayFlipCardAnim", indexAndSprite);

                if(vp == VPCardSpeedType.Normal)
                {
                    yield return new WaitForSeconds(vpGameSetting.HAND_SPEED_NORMAL / 5f);
                }
            }
        }

        if(vp == VPCardSpeedType.Normal)
        {
            yield return new WaitForSeconds(vpGameSetting.HAND_SPEED_NORMAL_DURATION);
        }
        if(vp == VPCardSpeedType.Fast)
        {
            yield return new WaitForSeconds(vpGameSetting.HAND__SPEED_FAST_DURATION);
        }
        if(vp == VPCardSpeedType.Fastest)
        {
            yield return new WaitForSeconds(vpGameSetting.HAND_SPEED_FASTEST_DURATION);
        }

        uiManager.SetActiveMainResult(false);

        _isReadyToClickDeal = true;
        uiManager.SetActiveFootButtons(true, true, true, true, false, true, true, false);
    }


    /// <summary>
    /// Ends the reveal at once. It stops the by-name reveal coroutines and jumps to the last hand,
    /// reveals that hand's cards, and then sets the total win, balance and pay table counts
    /// straight from the draw response.
    /// </summary>
    public IEnumerator SkipDraw()
    {
        uiManager.SetActiveHandSpeedPopUp(false);
        uiManager.StopCardEffect();

        // StopCoroutine with a string stops only coroutines started by name, which is how
        // OnDrawClick and PlaceCards start these.
        StopCoroutine("PlaceCards");
        StopCoroutine("PlaceDrawCards");
        // Points PlaceDrawCards at the final hand, so only its cards are shown.
        _handsCurrentIndex = _hrm.r_draw.draw_hands.Count - 1;
        uiManager.SetCurrentHand(_handsCount, _handsCount);

        for (int j=0; j<5; j++)
        {
            if(_cardHolds[j] == 0)
            {
                uiManager.SetActiveMainCard(j, false);
            }
        }

        yield return StartCoroutine("PlaceDrawCards", _myVpCardSpeedType);
        
        uiManager.SetTotalWin  (_hrm.r_draw.get_coin);
        uiManager.SetBalance   (_hrm.my_common.resource_info.coin);

        // The server tallies replace whatever the partial reveal counted.
        SetPaytableWinCount();
        if(_hrm.r_draw.get_coin > 0)
        {
            // The two footer layouts differ only in the fifth button, which is turned on when the
            // draw won coins.
            uiManager.SetActiveFootButtons(true, true, true, true, true, true, true, false);
        }
        else
        {
            uiManager.SetActiveFootButtons(true, true, true, true, false, true, true, false);
        }
        uiManager.SetActviceHandSpeedWindow(false);

        _isReadyToChangeBettingSetting = true;

        uiManager.SetActiveDealAndDrawButton(true);
        uiManager.SetNormalAllBetLevelButtonsExceptOne(_betLevel, true);

        StartCoroutine(SetAfterDraw());
    }


    /// <summary>
    /// Applies hold flags from the server: 1 holds, any other value releases. The list must have at
    /// most five entries; a sixth would overrun _cardHolds.
    /// </summary>
    void AutoHoldCards(List<int> holds)
    {
        for(int i = 0; i < holds.Count; i++)
        {
            if(holds[i] == 1)
            {
                _cardHolds[i] = 1;
                uiManager.SetPressedHoldButton(i);
            }
            else
            {
                _cardHolds[i] = 0;
                uiManager.SetNormalHoldButton(i);
            }
        }

        // Keeps the fields sent by Req_Draw in step with the new holds.
        SetHoldValueForServer();
    }


    /// <summary>
    /// Releases all five cards before a deal.
    /// </summary>
    void ResetCardHolds()
    {
        for(int i = 0; i < 5; i++)
        {
            _cardHolds[i] = 0;
        }
        uiManager.SetDisabledAllHoldButtons();
    }

    /// <summary>
    /// Sets Play for one frame and then clears it, which acts as a one-frame pulse for the
    /// animator.
    /// </summary>
    IEnumerator PlayCardAnim(int index)
    {
        VideoPokerSoundManager.instance.playSfx(vpGameSetting.CLIP_CARD_FLIP);
        _mainCardAnim[index].SetBool("Play", true);

        yield return null ;
        _mainCardAnim[index].SetBool("Play", false);
    }

    /// <summary>
    /// Triggers the flip and swaps the sprite 0.1 s later to the card name carried in the array.
    /// </summary>
    IEnumerator PlayFlipCardAnim(string[] indexAndSprite)
    {
        int index = int.Parse(indexAndSprite[0]);

        _mainCardAnim[index].SetBool("Flip", true);

        yield return null ;
        _mainCardAnim[index].SetBool("Flip", false);

        yield return new WaitForSeconds(0.1f);
        uiManager.ChangeMainCard(index, indexAndSprite[1] , 0);
    }

    IEnumerator PlayGambleCardSpawnAnim()
    {
        // Shows the gamble card face-down before its spawn animation.
        uiManager.ChangeMainCard(0, uiManager.cardBackName, 1);

        VideoPokerSoundManager.instance.playSfx(vpGameSetting.CLIP_CARD_FLIP);
        _gambleCardAnim.SetBool("Play", true);

        yield return null ;
        _gambleCardAnim.SetBool("Play", false);
    }
    
    IEnumerator PlayGambleCardFlipAnim(string cardSpriteName)
    {
        VideoPokerSoundManager.instance.playSfx(vpGameSetting.CLIP_CARD_FLIP);
        _gambleCardAnim.SetBool("Flip", true);

        yield return null ;
        _gambleCardAnim.SetBool("Flip", false);

        yield return new WaitForSeconds(0.1f);
        uiManager.ChangeMainCard(0, cardSpriteName , 1);
    }


    /// <summary>
    /// Fills up to MAX_LAST_CARDS_NUMBER slots. For example, with 4 cards and 6 slots, slots 0–3
    /// show cards and 4–5 are hidden; cards beyond the slot count are ignored.
    /// </summary>
    void ShowGambleLastCards(List<string> lastCards)
    {
        for(int i = 0; i < vpGameSetting.MAX_LAST_CARDS_NUMBER; i++)
        {
            if(i < lastCards.Count)
            {
                NGUITools.SetActive(uiManager.mySprites.gambleLastCards[i].sp_mainCard.gameObject, true);
                uiManager.ChangeMainCard(i, lastCards[i], 2);
            }
            else
            {
                NGUITools.SetActive(uiManager.mySprites.gambleLastCards[i].sp_mainCard.gameObject, false);
            }
        }
    }






    #region USER_INTERACTION

    void OnCurrentBetLevelClick()
    {
        VideoPokerSoundManager.instance.playSfx(vpGameSetting.CLIP_UI_CLICK);
            
        // Opens the bet level list with the current level marked.
        StartCoroutine(uiManager.OnBetLevelPopUpListClick(_betLevel));
    }

    /// <summary>
    /// Ignored while betting is locked. It sets the level, recomputes the total bet and shows
    /// MaxBetPopup when coins fall short. For example, 500 coins against 5 hands × level 2 × coin
    /// 100 = 1000 shows it.
    /// </summary>
    void OnBetLevelClick(int index)
    {
        if(_isReadyToChangeBettingSetting == false)
            return;

        VideoPokerSoundManager.instance.playSfx(vpGameSetting.CLIP_UI_CLICK);

        uiManager.SetTotalWin(0);
        uiManager.SetPressedBetLevelButton(index);
        _betLevel = index;
        uiManager.SetTotalBet(_handsCount * _betLevel * _coinValue);

        if(_hrm.my_common.resource_info.coin >= _handsCount * _betLevel * _coinValue)
        {
            uiManager.MaxBetPopup(false);
        }
        else
        {
            uiManager.MaxBetPopup(true);
        }


        NGUITools.SetActive(uiManager.betLevelPopUpList.container, false);
    }



    /// <summary>
    /// Steps to the next hands count and stops at the last list entry. Affordability is rechecked
    /// even when the count didn't change.
    /// </summary>
    void OnHandsPlusClick()
    {
        if(_isReadyToChangeBettingSetting == false)
            return;

        VideoPokerSoundManager.instance.playSfx(vpGameSetting.CLIP_UI_CLICK);

        uiManager.SetTotalWin(0);

        if(_currentHandsCountIndex < _hrm.go_base.go_base.hands_cnt_list.Count - 1)
        {
            _currentHandsCountIndex++;
            _handsCount = _hrm.go_base.go_base.hands_cnt_list[_currentHandsCountIndex];
            uiManager.SetHandsCount(_handsCount);
            uiManager.SetTotalBet(_handsCount * _betLevel * _coinValue);

            uiManager.SetCurrentHand(0, _handsCount);
        }


        if(_hrm.my_common.resource_info.coin >= _handsCount * _betLevel * _coinValue)
        {
            uiManager.MaxBetPopup(false);
        }
        else
        {
            uiManager.MaxBetPopup(true);
        }
    }

        
    /// <summary>
    /// Steps back one hands count and stops at index 0.
    /// </summary>
    void OnHandsMinusClick()
    {
        if(_isReadyToChangeBettingSetting == false)
            return;

        VideoPokerSoundManager.instance.playSfx(vpGameSetting.CLIP_UI_CLICK);

        uiManager.SetTotalWin(0);

        if(_currentHandsCountIndex > 0)
        {
            _currentHandsCountIndex--;
            _handsCount = _hrm.go_base.go_base.hands_cnt_list[_currentHandsCountIndex];
            uiManager.SetHandsCount(_handsCount);
            uiManager.SetTotalBet(_handsCount * _betLevel * _coinValue);

            uiManager.SetCurrentHand(0, _handsCount);
        }

        if(_hrm.my_common.resource_info.coin >= _handsCount * _betLevel * _coinValue)
        {
            uiManager.MaxBetPopup(false);
        }
        else
        {
            uiManager.MaxBetPopup(true);
        }
    }


    
    /// <summary>
    /// Steps to the next coin value in bet_limit and stops at the last entry.
    /// </summary>
    void OnCoinValuePlusClick()
    {
        if(_isReadyToChangeBettingSetting == false)
            return;

        VideoPokerSoundManager.instance.playSfx(vpGameSetting.CLIP_UI_CLICK);

        uiManager.SetTotalWin(0);

        if(_currentCoinValueIndex < _hrm.go_base.go_base.bet_limit.Count - 1)
        {
            _currentCoinValueIndex++;
            _coinValue = _hrm.go_base.go_base.bet_limit[_currentCoinValueIndex];
            uiManager.SetCoinValue(_coinValue);
            uiManager.SetTotalBet(_handsCount * _betLevel * _coinValue);
        }

        if(_hrm.my_common.resource_info.coin >= _handsCount * _betLevel * _coinValue)
        {
            uiManager.MaxBetPopup(false);
        }
        else
        {
            uiManager.MaxBetPopup(true);
        }
    }
    

    /// <summary>
    /// Steps back one coin value and stops at index 0.
    /// </summary>
    void OnCoinValueMinusClick()
    {
        if(_isReadyToChangeBettingSetting == false)
            return;

        VideoPokerSoundManager.instance.playSfx(vpGameSetting.CLIP_UI_CLICK);

        uiManager.SetTotalWin(0);

        if(_currentCoinValueIndex > 0)
        {
            _currentCoinValueIndex--;
            _coinValue = _hrm.go_base.go_base.bet_limit[_currentCoinValueIndex];
            uiManager.SetCoinValue(_coinValue);
            uiManager.SetTotalBet(_handsCount * _betLevel * _coinValue);
        }

        if(_hrm.my_common.resource_info.coin >= _handsCount * _betLevel * _coinValue)
        {
            uiManager.MaxBetPopup(false);
        }
        else
        {
            uiManager.MaxBetPopup(true);
        }
    }



    /// <summary>
    /// Opens gamble when betting is idle and the last draw won, or when resuming. It locks betting
    /// and sets up the window, and it fetches the gamble scene unless resuming. The colour and
    /// shape labels show bank × 2 and × 4, e.g. 100 and 200 for a bank of 50.
    /// </summary>
    IEnumerator OnGambleClick()
    {
        if ((_isReadyToChangeBettingSetting && _hrm.r_draw.get_coin > 0) || Http_VideoPoker.canContinuevideoPokerGame)
        {
            _isReadyToChangeBettingSetting = false;

            VideoPokerSoundManager.instance.playSfx(vpGameSetting.CLIP_ENTER);

            uiManager.SetActiveBetLevelPopUpListContainerClick(false);
            uiManager.SetActiveAllGambleSelectButtons  (true);
            uiManager.ChangeMainCard                   (0 , uiManager.cardBackName, 1);
            uiManager.SetActiveGambleCollectButton(false);
            uiManager.OpenGambleWindow();
            uiManager.SetActiveFootButtons(false, false, false, false, false, false, false, false);

            if (!Http_VideoPoker.canContinuevideoPokerGame)
            {
                yield return StartCoroutine(Req_Gambel_Scene());
            }
            else
            {
                Http_VideoPoker.canContinuevideoPokerGame = false;
            }
            uiManager.SetBalance                       (_hrm.my_common.resource_info.coin);
            
            ShowGambleLastCards                        (_hrm.r_gamble_scene.last_card);
            uiManager.SetGambleTotalWin                (_hrm.r_gamble_scene.bank);
            uiManager.SetGambleColorCoin               (_hrm.r_gamble_scene.bank * 2);
            uiManager.SetGambleShapeCoin               (_hrm.r_gamble_scene.bank * 4);
        }
    }

    /// <summary>
    /// Chooses the last hands count and coin value before OnBetLevelClick, so its affordability
    /// check uses the maximum bet. Level 5 is then applied and a deal starts.
    /// </summary>
    void OnBetMaxClick()
    {
        if(_isReadyToChangeBettingSetting == false)
            return;

        VideoPokerSoundManager.instance.playSfx(vpGameSetting.CLIP_UI_CLICK);

        uiManager.SetPressedBetLevelButton(4);
        
        _currentHandsCountIndex = _hrm.go_base.go_base.hands_cnt_list.Count - 1;
        _handsCount = _hrm.go_base.go_base.hands_cnt_list[_currentHandsCountIndex];
        uiManager.SetHandsCount(_handsCount);
        uiManager.SetCurrentHand (0, _handsCount);
        
        _currentCoinValueIndex = _hrm.go_base.go_base.bet_limit.Count - 1;
        _coinValue = _hrm.go_base.go_base.bet_limit[_currentCoinValueIndex];
        uiManager.SetCoinValue(_coinValue);

        OnBetLevelClick(5);

        StartCoroutine (OnDealClick ());
    }



    /// <summary>
    /// Deals only when allowed and affordable. It locks input, clears the wins, holds and tallies,
    /// waits for the server deal, and then starts the deal phase of PlaceCards by name.
    /// </summary>
    IEnumerator OnDealClick()
    {
        if(_isReadyToClickDeal)
        {
            VideoPokerSoundManager.instance.playSfx(vpGameSetting.CLIP_UI_CLICK);

            if(_hrm.my_common.resource_info.coin >= _handsCount * _betLevel * _coinValue)
            {
                uiManager.MaxBetPopup(false);
                uiManager.StopCardEffect();
                uiManager.SetActiveFootButtons(false, false, false, false, false, false, false, true);
                uiManager.SetPressedSpeedButton(_tempVpCardSpeedType);
                uiManager.SetActiveMainResult(false);
                uiManager.SetDisabledAllBetLevelButtonsExceptOne(_betLevel, false);
                uiManager.SetActiveBetLevelPopUpListContainerClick(false);

                _isReadyToClickDeal = false;
                _isReadyToChangeBettingSetting = false;

                _totalWin = 0;

                ResetCardHolds();
                ClearPayTableWinCount();

                yield return StartCoroutine(Req_Deal());   // Async Request (Response Processing)

                uiManager.SetBalance  (_hrm.my_common.resource_info.coin);
                uiManager.SetTotalWin (0);
                uiManager.SetTotalBet(_handsCount * _betLevel * _coinValue);

                // Skip lasts for one draw; the next deal goes back to the last speed chosen.
                if(_myVpCardSpeedType == VPCardSpeedType.Skip)
                {
                    _myVpCardSpeedType = _tempVpCardSpeedType;
                }

                StartCoroutine("PlaceCards", 0);
            }
            else
            {
                uiManager.MaxBetPopup(true);
            }
        }
    }

    /// <summary>
    /// Accepted only in the hold phase. It greys out non-held cards, disables all hold buttons and
    /// sends the holds. After the response it either skips straight to the totals or reveals
    /// _handsCount hands one by one.
    /// </summary>
    IEnumerator OnDrawClick()
    {
        if(_isReadyToClickDraw)
        {
            uiManager.SetActiveDrawButton(false);
            VideoPokerSoundManager.instance.playSfx(vpGameSetting.CLIP_UI_CLICK);

            _isReadyToClickDraw = false;
            _isReadyToHold = false;

            for(int i = 0; i < _cardHolds.Length; i++)
            {
                if(_cardHolds[i] == 0)
                {
                    uiManager.SetDisabledHoldButton(i);
                }

                // Inside the loop it runs on every pass, but one call would have the same effect.
                uiManager.SetActiveAllHoldButtonsColiders(false);
            }

            yield return StartCoroutine(Req_Draw()); // Async Request (Response Processing)

            if(_myVpCardSpeedType == VPCardSpeedType.Skip)
            {
                StartCoroutine("SkipDraw");
            }
            else
            {
                _handsCurrentIndex = 0;
                // Started by name so SkipDraw can stop it when the player picks Skip mid-reveal.
                StartCoroutine("PlaceCards", _handsCount);
                 
				uiManager.SetActiveHandSpeedPopUp(true);

                // Waits one frame after opening the speed popup before marking its pressed button.
                yield return null;
                uiManager.SetPressedSpeedButton(_tempVpCardSpeedType);
            }
        }
    }


    /// <summary>
    /// 0 skips the rest of the reveal; 1 to 3 set Normal, Fast and Fastest for both the current and
    /// the remembered speed. Any other value falls back to Normal.
    /// </summary>
    void OnHandSpeedClick(int speed)
    {
        VideoPokerSoundManager.instance.playSfx(vpGameSetting.CLIP_UI_CLICK);

        if(speed == 0)
        {
            StartCoroutine("SkipDraw");
            // Only the current speed becomes Skip; _tempVpCardSpeedType keeps the player's last
            // real choice for the next deal.
            _myVpCardSpeedType = VPCardSpeedType.Skip;
        }
        else if(speed == 1)
        {
            _myVpCardSpeedType = VPCardSpeedType.Normal;
            _tempVpCardSpeedType = VPCardSpeedType.Normal;
            uiManager.SetPressedSpeedButton(_myVpCardSpeedType);
            uiManager.SetCurrentHandSpeedLabel(_tempVpCardSpeedType.ToString());
        }
        else if(speed == 2)
        {
            _myVpCardSpeedType = VPCardSpeedType.Fast;
            _tempVpCardSpeedType = VPCardSpeedType.Fast;
            uiManager.SetPressedSpeedButton(_myVpCardSpeedType);
            uiManager.SetCurrentHandSpeedLabel(_tempVpCardSpeedType.ToString());
        }
        else if(speed == 3)
        {
            _myVpCardSpeedType = VPCardSpeedType.Fastest;
            _tempVpCardSpeedType = VPCardSpeedType.Fastest;
            uiManager.SetPressedSpeedButton(_myVpCardSpeedType);
            uiManager.SetCurrentHandSpeedLabel(_tempVpCardSpeedType.ToString());
        }
        else // DEFAULT SETTING
        {
            _myVpCardSpeedType = VPCardSpeedType.Normal;
            _tempVpCardSpeedType = VPCardSpeedType.Normal;
            uiManager.SetPressedSpeedButton(_myVpCardSpeedType);
            uiManager.SetCurrentHandSpeedLabel(_tempVpCardSpeedType.ToString());
        }
    }

    /// <summary>
    /// Toggles one card's hold. It is ignored until the deal animation has finished.
    /// </summary>
    void OnCardHoldClick(int index)
    {
        if(_isReadyToHold == false)
            return;

        VideoPokerSoundManager.instance.playSfx(vpGameSetting.CLIP_UI_CLICK);

        if(_cardHolds[index] == 0)
        {
            _cardHolds[index] = 1;
            uiManager.SetPressedHoldButton(index);
        }
        else
        {
            _cardHolds[index] = 0;
            uiManager.SetNormalHoldButton(index);
        }

        SetHoldValueForServer();
    }

    void SetHoldValueForServer()
    {
        // Any nonzero entry is sent as 1.
        _card1Hold = _cardHolds[0] == 0 ? 0 : 1;
        _card2Hold = _cardHolds[1] == 0 ? 0 : 1;
        _card3Hold = _cardHolds[2] == 0 ? 0 : 1;
        _card4Hold = _cardHolds[3] == 0 ? 0 : 1;
        _card5Hold = _cardHolds[4] == 0 ? 0 : 1;
    }

    /// <summary>
    /// Sends the selection character and flips the card the server returns. A result of 'L' ends
    /// gamble and reopens the main window. Anything else updates the bank labels, shows the shuffle
    /// notice when the history ends with "SH", and deals a new face-down card. History is refreshed
    /// in both cases.
    /// </summary>
    IEnumerator OnGambleSelect(char c)
    {
        VideoPokerSoundManager.instance.playSfx(vpGameSetting.CLIP_PLAY_BUTTON);
        
        uiManager.SetActiveGambleCollectButton(false);
        uiManager.SetGambleSelectButton(c);
        
        yield return StartCoroutine(Req_Gambel_Select(c));
        
        // Waits one extra frame after the response before the flip starts.
        yield return null;

        StartCoroutine("PlayGambleCardFlipAnim", _hrm.r_gamble_select.card);
        yield return new WaitForSeconds(vpGameSetting.GAMBLE_CARD_DURATION);

        if(_hrm.r_gamble_select.result == 'L')
        {
			VideoPokerSoundManager.instance.playSfx(vpGameSetting.CLIP_GAMBLE_LOSE);
            uiManager.SetActiveGambleLose             (true);
            yield return new WaitForSeconds           (vpGameSetting.GAMBLE_LOSE_DURATION);

            uiManager.SetActiveGambleLose             (false);
            uiManager.OpenMainWindow();
            uiManager.SetActiveFootButtons(true, true, true, true, false, true, true, true);

            _isReadyToChangeBettingSetting = true;

            uiManager.SetBalance                      (_hrm.my_common.resource_info.coin);
        }
        else
        {
			VideoPokerSoundManager.instance.playSfx(vpGameSetting.CLIP_GAMBLE_WIN);
            uiManager.SetActiveGambleWin              (true);
            uiManager.SetGambleTotalWin               (_hrm.r_gamble_select.bank);
            uiManager.SetGambleColorCoin              (_hrm.r_gamble_select.bank * 2);
            uiManager.SetGambleShapeCoin              (_hrm.r_gamble_select.bank * 4);    
            yield return new WaitForSeconds           (vpGameSetting.GAMBLE_WIN_DURATION);

            uiManager.SetActiveGambleWin              (false);

            if (_hrm.r_gamble_select.last_card.Count > 0)
            {
                // A final history entry of "SH" triggers the shuffle notice.
                if (string.Equals(_hrm.r_gamble_select.last_card[_hrm.r_gamble_select.last_card.Count - 1], "SH") == true)
                {
                    uiManager.SetActivateShuffleNoti (true);
                    yield return new WaitForSeconds(vpGameSetting.GAMBLE_SHUFFLE_NOTI_DURATION);
                    uiManager.SetActivateShuffleNoti (false);
                }
            }
            else
            {
                // Only logs when the history is empty; play continues.
                Debug.LogWarning(" _hrm.r_gamble_select.last_card.Count " + _hrm.r_gamble_select.last_card.Count);
            }

            StartCoroutine  ("PlayGambleCardSpawnAnim");
            uiManager.SetActiveGambleCollectButton    (true);
            uiManager.SetActiveAllGambleSelectButtons (true);
        }
        ShowGambleLastCards                       (_hrm.r_gamble_select.last_card);
    }


    IEnumerator OnGambleCollectClick()
    {
        // Collects only when the last selection left a positive bank. Afterwards it returns to the
        // main window and re-allows bet changes.
        if(_hrm.r_gamble_select.bank > 0)
        {
            VideoPokerSoundManager.instance.playSfx(vpGameSetting.CLIP_UI_CLICK);

            uiManager.SetActiveGambleCollectButton(false);
            
            yield return StartCoroutine(Req_Gambel_Collect());
            
            uiManager.SetBalance(_hrm.my_common.resource_info.coin);
            uiManager.OpenMainWindow();
            uiManager.SetActiveFootButtons(true, true, true, true, false, true, true, true);

            _isReadyToChangeBettingSetting = true;
        }
    }

    #endregion






    #region ETC

    /// <summary>
    /// Linear search of the naming list. It returns the long name of the first entry whose name
    /// matches, or an empty string when none does.
    /// </summary>
    string GetFullTableName(string shortName)
    {
        for (int i = 0; i < _hrm.go_base.go_base.naming.Count; i++)
        {
            if (shortName == _hrm.go_base.go_base.naming[i].name)
            {
                return _hrm.go_base.go_base.naming[i].long_name;
            }
        }
        return string.Empty;
    }

    #endregion



    #region SERVER_COMMUNICATION

    /// <summary>
    /// Each Req_ coroutine sends its request and then yields one frame at a time until the matching
    /// Http_VideoPoker loaded flag is true. There is no timeout, so the caller waits for as long as
    /// the flag stays false.
    /// </summary>
    IEnumerator Req_Game_Init()
    {
        Http_VideoPoker.REQ_GAME_INT();

        while (!Http_VideoPoker.isGameInitLoaded)
        {
            yield return null;
        }
    }
    /// <summary>
    /// Static, so the login flow can run it. After loading it records the rule id on
    /// GlobalGameModel.
    /// </summary>
    public static IEnumerator Req_Game_Scene(int _rule_num)
    {
        Http_VideoPoker.REQ_GAME_SCENE(_rule_num);

        while (!Http_VideoPoker.isGameSceneLoaded)
        {
            yield return null;
        }
        Singleton<GlobalGameModel>.Instance.lastVideoPokerId = _rule_num;
    }
    
    IEnumerator Req_Deal()
	{
        // Sends the current hands count, bet level and coin value; the response is read from
        // r_deal and my_common.
        Http_VideoPoker.REQ_DEAL(_handsCount, _betLevel, _coinValue);

        while (!Http_VideoPoker.isDealLoaded)
        {
            yield return null;
        }
    }
    
    IEnumerator Req_Draw()
    {
        // Sends the five hold flags, 1 for held; the per-hand results arrive in r_draw.
        Http_VideoPoker.REQ_DRAW(_card1Hold, _card2Hold, _card3Hold, _card4Hold, _card5Hold);

        while (!Http_VideoPoker.isDrawLoaded)
        {
            yield return null;
        }
    }
    
    IEnumerator Req_Gambel_Scene()
    {
        Http_VideoPoker.REQ_GAMBLE_SCENE();

        while (!Http_VideoPoker.isGambleSceneLoaded)
        {
            yield return null;
        }
    }
    
    IEnumerator Req_Gambel_Select(char c)
    {
        // Sends the player's gamble choice as a single character; the outcome arrives in
        // r_gamble_select.
        Http_VideoPoker.REQ_GAMBLE_SELECT(c);
        while (!Http_VideoPoker.isGambleSelectLoaded)
        {
            yield return null;
        }
    }
    
    IEnumerator Req_Gambel_Collect()
    {
        Http_VideoPoker.REQ_GAMBLE_COLLECT();
        while (!Http_VideoPoker.isGambleCollectLoaded)
        {
            yield return null;
        }
    }

    #endregion


}
