using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// One entry of PlayerInfo.IronStr: an anvil id and its state. Built from the "id,state|"
    /// string, not read from JSON.
    /// </summary>
    public class IronStr {
        public IronStr() {}
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("state")]
        public int State { get; set; }

    }

}
