/*
 * Holds a player's current rank and rank percent, both integers, read from JSON.
 */
using Newtonsoft.Json;

namespace APIResult
{
    public class CardRace {
        public CardRace() {}
        [JsonProperty("now_rank")]
        public int NowRank { get; set; }
        [JsonProperty("rank_percent")]
        public int RankPercent { get; set; }

    }

}
