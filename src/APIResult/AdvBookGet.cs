using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for AdvBookGet: the player's own adventures and the friends' adventures. Both
    /// arrays stay null if their key is missing from the JSON.
    /// </summary>
    public class AdvBookGet {
        public AdvBookGet() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("MyBraveAdv")]
        public MyBraveAdv[] MyBraveAdv { get; set; }
        [JsonProperty("FriBraveAdv")]
        public FriBraveAdv[] FriBraveAdv { get; set; }

    }

}
