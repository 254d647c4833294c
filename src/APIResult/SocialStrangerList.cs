using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for SocialStrangerList: the recommended players.
    /// </summary>
    public class SocialStrangerList {
        public SocialStrangerList() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("SocialStranger")]
        public SocialStranger[] SocialStrangers { get; set; }

    }

}
