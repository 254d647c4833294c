using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// One entry of PlayerInfo.NpcMorale: an NPC id and its morale. Built from the "id,num|"
    /// string, not read from JSON.
    /// </summary>
    public class NpcMorale {
        public NpcMorale() {}
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("num")]
        public int Num { get; set; }

    }

}
