/*
 * Holds the player's card race standing as read by Newtonsoft: the rank, total and identity fields
 * of the other ranking rows, plus win, loss and win-streak counts.
 */
using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// The player's own row in the card race ranking.
    /// </summary>
    public class CardMyRank {
        public CardMyRank() {}
        [JsonProperty("now_rank")]
        public int NowRank { get; set; }
        [JsonProperty("total")]
        public int Total { get; set; }
        [JsonProperty("shop_name")]
        public string ShopName { get; set; }
        /// <summary>
        /// A count missing from the JSON is read as 0 rather than raising an error.
        /// </summary>
        [JsonProperty("win_count")]
        public int WinCount { get; set; }
        [JsonProperty("lose_count")]
        public int LoseCount { get; set; }
        [JsonProperty("keep_win")]
        public int KeepWin { get; set; }
        [JsonProperty("connect_id")]
        public string ConnectId { get; set; }
        [JsonProperty("uid")]
        public string Uid { get; set; }

    }

}
