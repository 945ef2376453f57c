using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using ZALDAREX.Casino;

namespace Game.Tests
{
    public class AppsFlyerTests : GameTest
    {
        [Fact]
        public void EventsReachAppsFlyerWithTheirNamesAndValues()
        {
            Host.Scenes.Persistent();
            HttpResponseManager.instance.res_shop_product_list.shop_item.Add(new obj_shop_product { product_name = "com.game.coin_1_a", pay_amount = 499 });
            AppsflyerAnalyticController af = AppsflyerAnalyticController.Instance;
            AppsFlyer.Events.Clear();
            // The events are cleared before this first step, so Single proves that the step sent
            // exactly one launch event.
            Engine.Step();
            Assert.Equal("app_launch", AppsFlyer.Events.Single().Key);
            Assert.Equal(Application.bundleIdentifier, AppsFlyer.AppId);

            af.TrackEvent_Register("guest");
            af.TrackEvent_Login("facebook");
            af.TrackEvent_Level(7);
            af.TrackEvent_Level(31);
            af.TrackEvent_Purchase("com.game.coin_1_a");
            af.TrackEvent_Purchase("com.game.coin_2500");
            af.TrackEvent_Share("invite");
            af.TrackEvent_UpdateApp();
            // This formats each event as "name:key=value,…" in the order its dictionary gives the
            // pairs.
            string Show(KeyValuePair<string, Dictionary<string, string>> e) => e.Key + ":" + string.Join(",", e.Value.Select(v => v.Key + "=" + v.Value));
            // Eight calls give seven entries, because Level(31) adds nothing. The listed product's
            // pay_amount of 499 comes out as 4.99. The unlisted coin_2500 still reports 25.00.
            Assert.Equal(new[] {
                "af_complete_registration:login_type=guest", "af_login:login_type=facebook", "af_level_007_achieved:level=7",
                "af_purchase:af_content_id=com.game.coin_1_a,af_revenue=4.99,af_price=4.99,af_currency=USD,af_quantity=1",
                "af_purchase:af_content_id=com.game.coin_2500,af_revenue=25.00,af_price=25.00,af_currency=USD,af_quantity=1",
                "af_share:code=invite", "af_update:platform=" + Application.platform + ",version=" + Application.version,
            }, AppsFlyer.Events.Skip(1).Select(Show));
        }
    }
}
