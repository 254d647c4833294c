using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for MissionInfo: the mission of each mission type.
    /// </summary>
    public class MissionInfo {
        public MissionInfo() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("MissionData")]
        public MissionData[] MissionData { get; set; }

    }

}
