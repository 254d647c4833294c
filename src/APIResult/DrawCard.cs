using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for DrawCard: the cards drawn, in the same shape as CardsInfo.
    /// </summary>
    public class DrawCard {
        public DrawCard() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("cards_data")]
        public CardsData[] CardsData { get; set; }

    }

}
