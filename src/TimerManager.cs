/*
 * Keeps several countdowns in seconds for rewards, boosters, refills and sales, ticking them down
 * once a second in a coroutine that Start launches. Each countdown is set and read through a float
 * property, and most also have a method that turns the remaining seconds into text. When the app
 * is paused and later resumed, the real time spent away is subtracted from every countdown. If
 * that time is over 900 seconds, the countdowns are left alone and an alert reloads the scene
 * instead.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using ZALDAREX.Casino;

public class TimerManager : MonoSingleton<TimerManager> {
	void Start () {
        // The coroutine is started by name. Setting _isStarted afterwards makes OnApplicationPause
        // ignore pause events that arrive before the timer runs.
        StartCoroutine("PlayTimer");
        _isStarted = true;
	}

    void OnApplicationPause(bool pause)
    {
        if (!_isStarted)
        {
            return;
        }

        if (pause)
        {
            _isPaused = true;
	        // Flooring to whole seconds keeps the difference a whole count. For example, a pause
	        // at 100.7 and a resume at 160.2 give 100 and 160, so every countdown loses 60.
	        _pauseTime = Mathf.Floor(Time.realtimeSinceStartup);
        }
        else
        {
            // A resume with no recorded pause changes nothing.
            if (_isPaused)
            {
			    _isPaused = false;
			    _resumeTime = Mathf.Floor(Time.realtimeSinceStartup);
			
			    _difference = _resumeTime - _pauseTime;
			    // Past this limit no countdown is adjusted; the alert's callback reloads the login
			    // scene.
			    if (_difference > 900)
			    {
				    AlertMessageController.Show ("The connection is terminated. because there is no input for a long time.\nGame will be restarted.", LoginSceneManager.ReloadScene);
			    }
			    else
			    {
                    // These subtractions can leave values below zero. The coroutine only
                    // decrements positive values and the text methods treat zero or below as
                    // finished, so a negative countdown behaves as expired.
                    _dailyRewardTime             -=  _difference;
                    _bonanzaTime                 -=  _difference;
                    _rewardVideoTime             -=  _difference;
                    _vipBoosterTime              -=  _difference;
                    _rouletteRefillKnifeTime     -=  _difference;
                    _lottoRefillTicketTime       -=  _difference;
                    _xpBoosterTime               -=  _difference;
                    _bonanzaCoinBoosterTime      -=  _difference;
                    _bonanzaTimeBoosterTime      -=  _difference;
                    _shopSaleTime                -=  _difference;
                    _firstPurchaseTime           -=  _difference;
			    }

                // Clearing these makes GetTimeSpanPauseTime return an empty string again after
                // resuming.
                _pauseTime = _resumeTime = _difference = 0;
            }
        }
    }
	
	IEnumerator PlayTimer()
	{
		while (true)
		{
            // WaitForSeconds follows scaled game time and pauses with the app, which is why
            // OnApplicationPause makes up the missed real time. Each tick removes exactly one, so
            // a value of 2.5 goes to 1.5, then 0.5, then -0.5.
            yield return new WaitForSeconds(1f);
            if(_dailyRewardTime > 0)			_dailyRewardTime--;
            if (_bonanzaTime > 0) _bonanzaTime--;
            if (_rewardVideoTime > 0) _rewardVideoTime--;
            if (_rouletteRefillKnifeTime > 0) _rouletteRefillKnifeTime--;
            if (_lottoRefillTicketTime > 0) _lottoRefillTicketTime--;
            if (_xpBoosterTime > 0) _xpBoosterTime--;
            if (_bonanzaCoinBoosterTime > 0) _bonanzaCoinBoosterTime--;
            if (_bonanzaTimeBoosterTime > 0) _bonanzaTimeBoosterTime--;
            if (_vipBoosterTime > 0) _vipBoosterTime--;
            if (_shopSaleTime > 0) _shopSaleTime--;
            if (_firstPurchaseTime > 0) _firstPurchaseTime--;
		}
	}

    /// <summary>
    /// Setters store the value with no checks; the coroutine and the pause logic treat it as
    /// seconds remaining.
    /// </summary>
    public float DailyRewardTime
    {
		get { return _dailyRewardTime; }
		set { _dailyRewardTime = value; }
	}

    public float BonanzaTime
    {
        get { return _bonanzaTime; }
        set { _bonanzaTime = value; }
    }

    public float VideoTime
    {
        get { return _rewardVideoTime; }
        set { _rewardVideoTime = value; }
    }

    public float RouletteRefillKnifeTime
    {
        get { return _rouletteRefillKnifeTime; }
        set { _rouletteRefillKnifeTime = value; }
    }

    public float LottoRefillTicketTime
    {
        get { return _lottoRefillTicketTime; }
        set { _lottoRefillTicketTime = value; }
    }

    public float ShopSaleTime
    {
        get { return _shopSaleTime; }
        set { _shopSaleTime = value; }
    }

    public float FirstPurchaseTime
    {
        get { return _firstPurchaseTime; }
        set { _firstPurchaseTime = value; }
    }

    public float XPBoosterTime
    {
        get { return _xpBoosterTime; }
        set { _xpBoosterTime = value; }
    }

    public float BonanzaCoinBoosterTime
    {
        get { return _bonanzaCoinBoosterTime; }
        set { _bonanzaCoinBoosterTime = value; }
    }

    public float BonanzaTimeBoosterTime
    {
        get { return _bonanzaTimeBoosterTime; }
        set { _bonanzaTimeBoosterTime = value; }
    }

    public float VIPBoosterTime
    {
        get { return _vipBoosterTime; }
        set { _vipBoosterTime = value; }
    }
	
	public string GetTimeSpanVideoTime()
    {
        if (_rewardVideoTime > 0)
		{
			// TimeSpan text is hh:mm:ss, with a day part once a day is passed. For example, 3725
			// seconds gives "01:02:05", and 90000 seconds gives "1.01:00:00".
			return System.TimeSpan.FromSeconds(_rewardVideoTime).ToString();
		}
        return string.Empty;
	}

    public string GetTimeSpanDailyRewardTime()
    {
        if (_dailyRewardTime > 0)
        {
            return System.TimeSpan.FromSeconds(_dailyRewardTime).ToString();
        }
        return string.Empty;
    }

    public string GetTimeSpanBonanzaTime()
    {
        if (_bonanzaTime > 0)
        {
            return System.TimeSpan.FromSeconds(_bonanzaTime).ToString();
        }
        return string.Empty;
    }

    public string GetTimeSpanRouletteRefillKnifeTime()
    {
        if (_rouletteRefillKnifeTime > 0)
        {
            return System.TimeSpan.FromSeconds(_rouletteRefillKnifeTime).ToString();
        }
        return string.Empty;
    }

    public string GetTimeSpanLottoRefillTicketTime()
    {
        if (_lottoRefillTicketTime > 0)
        {
            return System.TimeSpan.FromSeconds(_lottoRefillTicketTime).ToString();
        }
        return string.Empty;
    }

    public string GetTimeSpanFirstPurchaseTime()
    {
        if (_firstPurchaseTime > 0)
        {
            return System.TimeSpan.FromSeconds(_firstPurchaseTime).ToString();
        }
        return string.Empty;
    }

    /// <summary>
    /// Unlike the others, this value is the realtimeSinceStartup reading taken at pause, not a
    /// remaining time. It is only nonzero between a pause and its resume.
    /// </summary>
    public string GetTimeSpanPauseTime()
    {
        if (_pauseTime > 0)
        {
            return System.TimeSpan.FromSeconds(_pauseTime).ToString();
        }
        return string.Empty;
    }

    /// <summary>
    /// The booster countdowns use LobbyHelper's formatting instead of TimeSpan, under the same rule
    /// that zero or below yields an empty string.
    /// </summary>
    public string GetTimeInDFormXpBoosterTime()
    {
        if (_xpBoosterTime > 0)
        {
            return LobbyHelper.GetTimeInDForm(_xpBoosterTime);
        }
        return string.Empty;
    }

    public string GetTimeInDFormBonanzaCoinBoosterTime()
    {
        if (_bonanzaCoinBoosterTime > 0)
        {
            return LobbyHelper.GetTimeInDForm(_bonanzaCoinBoosterTime);
        }
        return string.Empty;
    }

    public string GetTimeInDFormBonanzaTimeBoosterTime()
    {
        if (_bonanzaTimeBoosterTime > 0)
        {
            return LobbyHelper.GetTimeInDForm(_bonanzaTimeBoosterTime);
        }
        return string.Empty;
    }

    public string GetTimeInDFormVIPBoosterTime()
    {
        if (_vipBoosterTime > 0)
        {
            return LobbyHelper.GetTimeInDForm(_vipBoosterTime);
        }
        return string.Empty;
    }

    /// <summary>
    /// Remaining seconds for each countdown, shared by the coroutine, the pause handler and the
    /// accessors.
    /// </summary>
    private float _dailyRewardTime;
    private float _bonanzaTime;
    private float _rewardVideoTime;
    private float _rouletteRefillKnifeTime;
    private float _lottoRefillTicketTime;
    private float _xpBoosterTime;
    private float _bonanzaCoinBoosterTime;
    private float _bonanzaTimeBoosterTime;
    private float _vipBoosterTime;
    private float _shopSaleTime;
    private float _firstPurchaseTime;
    /// <summary>
    /// Pause bookkeeping, kept only between a pause and the next resume, then reset to zero.
    /// </summary>
    private float _pauseTime;
    private float _resumeTime;
    private bool  _isPaused;
    private float _difference;
    /// <summary>
    /// Stays false until Start has launched the coroutine.
    /// </summary>
    private bool _isStarted;
}
