using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for CardEvolution. "evoiution_res" is 0 when the evolution failed.
    /// </summary>
    public class CardEvolution {
        public CardEvolution() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("evoiution_res")]
        public int EvoiutionRes { get; set; }

    }

}
