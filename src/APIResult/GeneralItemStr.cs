using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// One entry of PlayerInfo.GeneralItemStr: an item id and its count. Built from the "id,num|"
    /// string, not read from JSON.
    /// </summary>
    public class GeneralItemStr {
        public GeneralItemStr() {}
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("num")]
        public int Num { get; set; }

    }

}
