/*
 * Newtonsoft maps one forge race top-ten row from JSON keys to properties; the row has exactly the
 * fields of ForgeRaceMyRank, uid included.
 */
using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// One row of the forge race top ten.
    /// </summary>
    public class ForgeRaceTopTen {
        public ForgeRaceTopTen() {}
        [JsonProperty("now_rank")]
        public int NowRank { get; set; }
        [JsonProperty("total")]
        public int Total { get; set; }
        [JsonProperty("shop_name")]
        public string ShopName { get; set; }
        [JsonProperty("connect_id")]
        public string ConnectId { get; set; }
        [JsonProperty("uid")]
        public string Uid { get; set; }

    }

}
