using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for DrawInfo: today's draw count for each draw.
    /// </summary>
    public class DrawInfo {
        public DrawInfo() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("PacketInfo")]
        public PacketInfo[] PacketInfo { get; set; }

    }

}
