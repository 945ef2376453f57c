/*
 * Checks protocol helpers without starting the game: how a banner packs its target, the product
 * reply readers that take their fields from a dict_Data dictionary parsed from JSON, and small
 * extension methods on strings, arrays, ints and vectors.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;
using ZALDAREX.Casino;

namespace Game.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void BannerPacksItsTarget()
        {
            // ExtensionMethods.sb is shared, so text left in it first checks that building
            // l_target does not carry it over.
            ExtensionMethods.sb.Append("left over");
            Assert.Equal("M|2|15", new obj_banner("M", "2", "15").l_target);
        }

        static Dictionary<string, object> Dict(string json)
        {
            return JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
        }

        [Fact]
        public void ProductReadersParseTheirLists()
        {
            // reward_arr is absent from this reply and reads back as an empty list, not null.
            var limited = new LimitedDays_ResData { dict_Data = Dict("{\"res\":1,\"coin_arr\":[100,200],\"product_name\":\"p1\"}") };
            Assert.Equal(new List<int> { 100, 200 }, limited.coin_arr);
            Assert.Empty(limited.reward_arr);
            Assert.Equal("p1", limited.product_name);
            var reward = new LimitedDays_ResReward { dict_Data = Dict("{\"reward_arr\":[1,2,3],\"visit\":2}") };
            Assert.Equal(new List<int> { 1, 2, 3 }, reward.reward_arr);
            Assert.Equal(2, reward.visit);
            var weekly = new WeeklyProduct_ResData { dict_Data = Dict("{\"buy_able\":1,\"product_list\":[{\"name\":\"a\"},{\"name\":\"b\"}]}") };
            // product_list items stay dictionaries read by key.
            Assert.Equal("b", weekly.product_list[1]["name"].ToString());
        }

        [Fact]
        public void ExtensionHelpersDoWhatTheySay()
        {
            Assert.Equal("0", "".ISNullEmpty());
            Assert.Equal(7, new[] { 3, 7, 5 }.TypelessBiggestOfAll());
            Assert.True(ExtensionMethods.IsEvenOdd(-4));
            Assert.Equal(1, ExtensionMethods.EvenOdd(-3));
            Assert.Equal(new Vector3(1, 2, 2), ExtensionMethods.Vector2Set(new Vector2(1, 2)));
            var v = new Vector3(3, 0, 4);
            // Called on a local Vector3, and v itself is expected to change: (3,0,4) has length 5,
            // giving (0.6, 0, 0.8).
            v.Normalized();
            Assert.Equal(new Vector3(0.6f, 0, 0.8f), v);
        }
    }
}
