using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// One entry of PlayerInfo.ArmCollect: a weapon id and how many of it are held for the
    /// collection. Built from the "id,num|" string, not read from JSON.
    /// </summary>
    public class ArmCollect {
        public ArmCollect() {}
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("num")]
        public int Num { get; set; }

    }

}
