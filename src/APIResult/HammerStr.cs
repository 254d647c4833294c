using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// One entry of PlayerInfo.HammerStr: a hammer id and its state. Built from the "id,state|"
    /// string, not read from JSON.
    /// </summary>
    public class HammerStr {
        public HammerStr() {}
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("state")]
        public int State { get; set; }

    }

}
