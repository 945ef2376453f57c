/*
 * A serializable holder for the scene objects that Roulette shows and hides. It lets one inspector
 * field carry the reward-collect controls, the refill timer, and the highlight, buy and play
 * buttons for each knife.
 */
using System;
using UnityEngine;

[Serializable]
public class GameObjects
{
    public GameObject bg;
    public GameObject rewardCollectTouchPVBG;
    public GameObject bt_rewardCollect;
    public GameObject lb_Collect;
    public GameObject comment;
    public GameObject timer;
    public GameObject bt_collect;
    public GameObject[] knifeBGs;
    public GameObject bt_knife1Buy;
    public GameObject bt_knife2Buy;
    public GameObject bt_knife3Buy;
    public GameObject bt_knife1Play;
    public GameObject bt_knife2Play;
    public GameObject bt_knife3Play;
}
