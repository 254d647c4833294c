using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// The player's own row in the asset race ranking.
    /// </summary>
    public class AssetMyRank {
        public AssetMyRank() {}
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
