using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// One entry of PlayerInfo.HangSellArm: a weapon id on the rack and how many are left to sell.
    /// Built from the "id,num|" string, not read from JSON.
    /// </summary>
    public class HangSellArm {
        public HangSellArm() {}
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("num")]
        public int Num { get; set; }

    }

}
