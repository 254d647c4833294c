/*
 * Newtonsoft reads these three integers from the JSON, and each one stays 0 when its key is
 * absent.
 */
using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// The player's asset race state.
    /// </summary>
    public class PlayerAssetRace {
        public PlayerAssetRace() {}
        /// <summary>
        /// This is the group id as sent by the server, or 0 if the key is missing.
        /// </summary>
        [JsonProperty("group_id")]
        public int GroupId { get; set; }
        [JsonProperty("now_rank")]
        public int NowRank { get; set; }
        [JsonProperty("rank_percent")]
        public int RankPercent { get; set; }

    }

}
