using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// One entry of PlayerInfo.ArmsBuff: a weapon buff id and its on/off flag. Built from the
    /// "id,flag|" string, not read from JSON.
    /// </summary>
    public class ArmsBuff {
        public ArmsBuff() {}
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("flag")]
        public int Flag { get; set; }

    }

}
