/*
 * Newtonsoft fills one card race top-ten row from the named JSON keys; unlike CardMyRank there is
 * no uid property, so a row is identified only by its connect id.
 */
using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// One row of the card race top ten.
    /// </summary>
    public class CardTopTen {
        public CardTopTen() {}
        [JsonProperty("now_rank")]
        public int NowRank { get; set; }
        [JsonProperty("total")]
        public int Total { get; set; }
        [JsonProperty("shop_name")]
        public string ShopName { get; set; }
        [JsonProperty("win_count")]
        public int WinCount { get; set; }
        [JsonProperty("lose_count")]
        public int LoseCount { get; set; }
        [JsonProperty("keep_win")]
        public int KeepWin { get; set; }
        /// <summary>
        /// This is the only player identifier the row carries.
        /// </summary>
        [JsonProperty("connect_id")]
        public string ConnectId { get; set; }

    }

}
