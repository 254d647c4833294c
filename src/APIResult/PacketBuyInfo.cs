using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for PacketBuyInfo: today's buy count for each packet.
    /// </summary>
    public class PacketBuyInfo {
        public PacketBuyInfo() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("PacketInfo")]
        public PacketInfo[] PacketInfo { get; set; }

    }

}
