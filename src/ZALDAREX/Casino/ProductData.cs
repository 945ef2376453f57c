/*
 * Wraps server response dictionaries for paid limited-period products, their reward claims, and
 * weekend products, and exposes each expected key as a typed read-only property. Each class holds
 * a public dict_Data that callers fill after construction. Every getter reads it on demand and
 * returns a default (0, an empty string, an empty list, or null) when the dictionary is null,
 * empty, or lacks the key. Nothing is cached, so each property access reparses the stored value,
 * and the list properties run JSON deserialization on the value's ToString text each time.
 */
using System;

using UnityEngine;

using Newtonsoft.Json;
using System.Collections.Generic;

namespace ZALDAREX.Casino
{
    /// <summary>
    /// 付費商品-限期-資料
    /// </summary>
    public class LimitedDays_ResData
    {
        /// <summary>
        /// The caller must assign this; the parameterless constructor leaves it null, so every
        /// property returns its default until it is set.
        /// </summary>
        public Dictionary<string, System.Object> dict_Data;

        public LimitedDays_ResData () {}

        /// <summary>
        /// 結果
        /// </summary>
        /// <value>The res.</value>
        public int res {
            get {
                if (dict_Data == null || dict_Data.Count == 0 || !dict_Data.ContainsKey ("res"))
                    return 0;
                // Goes through ToString then int.Parse, so a boxed long or a numeric string both
                // work: 1L gives "1", then 1. A non-integer text such as "1.5", or a null value
                // under the key, throws rather than falling back to 0.
                return int.Parse (dict_Data ["res"].ToString ());
            }
        }

        /// <summary>
        /// 道具名稱
        /// </summary>
        /// <value>The product_name.</value>
        public string product_name {
            get {
                if (dict_Data == null || dict_Data.Count == 0 || !dict_Data.ContainsKey ("product_name"))
                    return string.Empty;
                return dict_Data ["product_name"].ToString ();
            }
        }

        /// <summary>
        /// 內容物
        /// </summary>
        /// <value>The product_item.</value>
        public string product_item {
            get {
                if (dict_Data == null || dict_Data.Count == 0 || !dict_Data.ContainsKey ("product_item"))
                    return string.Empty;
                return dict_Data ["product_item"].ToString ();
            }
        }

        /// <summary>
        /// 時間
        /// </summary>
        /// <value>The period_str.</value>
        public string period_str {
            get {
                if (dict_Data == null || dict_Data.Count == 0 || !dict_Data.ContainsKey ("period_str"))
                    return string.Empty;
                return dict_Data ["period_str"].ToString ();
            }
        }

        /// <summary>
        /// 購買價格
        /// </summary>
        /// <value>The coin_arr.</value>
        public List<int> coin_arr {
            get {
                if (dict_Data == null || dict_Data.Count == 0 || !dict_Data.ContainsKey ("coin_arr"))
                    return new List<int> ();
                // The stored value's ToString must yield JSON array text. For example, a
                // Newtonsoft JArray prints "[100, 200]", which deserializes to [100, 200]. A new
                // list is built on every read, so edits to the result never reach dict_Data.
                return JsonConvert.DeserializeObject<List<int>> (dict_Data ["coin_arr"].ToString ());
            }
        }

        /// <summary>
        /// 獎勵內容 道具
        /// </summary>
        /// <value>The reward_arr.</value>
        public List<int> reward_arr {
            get {
                if (dict_Data == null || dict_Data.Count == 0 || !dict_Data.ContainsKey ("reward_arr"))
                    return new List<int> ();
                return JsonConvert.DeserializeObject<List<int>> (dict_Data ["reward_arr"].ToString ());
            }
        }
    }

    /// <summary>
    /// 付費商品-限期-獎勵-資料
    /// </summary>
    public class LimitedDays_ResReward
    {
        /// <summary>
        /// Same caller-assigned contract as LimitedDays_ResData.dict_Data: null until set, with all
        /// getters returning defaults meanwhile.
        /// </summary>
        public Dictionary<string, System.Object> dict_Data;

        public LimitedDays_ResReward () {}

        /// <summary>
        /// 結果
        /// </summary>
        /// <value>The res.</value>
        public int res {
            get {
                if (dict_Data == null || dict_Data.Count == 0 || !dict_Data.ContainsKey ("res"))
                    return 0;
                return int.Parse (dict_Data ["res"].ToString ());
            }
        }

        /// <summary>
        /// 獲得金幣
        /// </summary>
        /// <value>The get_coin.</value>
        public int get_coin {
            get {
                if (dict_Data == null || dict_Data.Count == 0 || !dict_Data.ContainsKey ("get_coin"))
                    return 0;
                return int.Parse (dict_Data ["get_coin"].ToString ());
            }
        }

        /// <summary>
        /// 可領取次數
        /// </summary>
        /// <value>The visit.</value>
        public int visit {
            get {
                if (dict_Data == null || dict_Data.Count == 0 || !dict_Data.ContainsKey ("visit"))
                    return 0;
                return int.Parse (dict_Data ["visit"].ToString ());
            }
        }

        /// <summary>
        /// 獎勵內容 道具
        /// </summary>
        /// <value>The reward_arr.</value>
        public List<int> reward_arr {
            get {
                if (dict_Data == null || dict_Data.Count == 0 || !dict_Data.ContainsKey ("reward_arr"))
                    return new List<int> ();
                return JsonConvert.DeserializeObject<List<int>> (dict_Data ["reward_arr"].ToString ());
            }
        }
    }

    /// <summary>
    /// 付費商品-假日商品-資料
    /// </summary>
    public class WeeklyProduct_ResData
    {
        public Dictionary<string, System.Object> dict_Data;

        public WeeklyProduct_ResData () {}

        /// <summary>
        /// 購買限制
        /// </summary>
        /// <value>The buy_able.</value>
        public int buy_able {
            get {
                if (dict_Data == null || dict_Data.Count == 0 || !dict_Data.ContainsKey ("buy_able"))
                    return 0;
                // A missing key yields 0, the same value as an explicit 0 from the server, so
                // callers cannot tell the two apart.
                return int.Parse (dict_Data ["buy_able"].ToString ());
            }
        }

        /// <summary>
        /// 商品列表
        /// </summary>
        /// <value>The product_list.</value>
        public List<Dictionary<string, System.Object>> product_list {
            get {
                if (dict_Data == null || dict_Data.Count == 0 || !dict_Data.ContainsKey ("product_list"))
                    return null;
                // Nested arrays and objects inside each element stay as Newtonsoft JArray/JObject
                // values, whose ToString gives JSON text that ToString-based getters like those
                // above can parse.
                return JsonConvert.DeserializeObject<List<Dictionary<string, System.Object>>> (dict_Data ["product_list"].ToString ());
            }
        }
    }
}
