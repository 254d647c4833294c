using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for CardMix: the experience gained and the kind of mix result.
    /// </summary>
    public class CardMix {
        public CardMix() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("exp")]
        public int Exp { get; set; }
        [JsonProperty("mix_type")]
        public int MixType { get; set; }

    }

}
