using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// One entry of PlayerInfo.MaterialStr: a material id and its count. Built from the "id,num|"
    /// string, not read from JSON.
    /// </summary>
    public class MaterialStr {
        public MaterialStr() {}
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("num")]
        public int Num { get; set; }

    }

}
