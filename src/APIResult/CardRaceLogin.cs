/*
 * Maps a JSON reply carrying a result code, a top-ten array, an array of the player's own rank
 * entries and a single player race record.
 */
using Newtonsoft.Json;

namespace APIResult
{
    public class CardRaceLogin {
        public CardRaceLogin() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("cardTopTen")]
        public CardTopTen[] CardTopTen { get; set; }
        [JsonProperty("cardMyRank")]
        public CardMyRank[] CardMyRank { get; set; }
        [JsonProperty("playerCardRace")]
        public PlayerCardRace PlayerCardRace { get; set; }

    }

}
