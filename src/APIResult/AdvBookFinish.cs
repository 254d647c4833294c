using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for AdvBookFinish. "bonus" is 1 when the NPC's bonus item is also given.
    /// </summary>
    public class AdvBookFinish {
        public AdvBookFinish() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("bonus")]
        public int Bonus { get; set; }

    }

}
