using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for CardsInfo: every card the player owns.
    /// </summary>
    public class CardsInfo {
        public CardsInfo() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("cards_data")]
        public CardsData[] CardsData { get; set; }

    }

}
