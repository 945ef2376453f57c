/*
 * Shares the wild popup's winnings to Facebook. The share type comes from the current spin status,
 * and the player's level is read from the shared response data.
 */
using UnityEngine;
using ZALDAREX.Casino;
using NewInGame;


public class SlotManager_t22 : SlotManager
{

    public override void OnBtn_FacebookShare_WildPopup(long _coins = 0)
    {
        // Zero, negative or defaulted amounts return without sharing anything.
        if (_coins <= 0)
            return;

        // now_status is checked first, so "WS" wins over a new_status of "BN". Any other status
        // pair shares nothing.
        if (actCommon.data_spin.status.now_status == "WS")
        {
            LobbySystemManager.instance.FaceBookShare(FacebookShareType.bonus_spin, Dev_m_Type, _coins, MonoSingleton<HttpResponseManager>.instance.my_common.exp_info.level);
        }
        else if (actCommon.data_spin.status.new_status == "BN")
        {
            LobbySystemManager.instance.FaceBookShare(FacebookShareType.bonus_game, Dev_m_Type, _coins, MonoSingleton<HttpResponseManager>.instance.my_common.exp_info.level);
        }
    }
}
