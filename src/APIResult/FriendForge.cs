using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for FriendForge: the coin and experience gained.
    /// </summary>
    public class FriendForge {
        public FriendForge() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("coin")]
        public int Coin { get; set; }
        [JsonProperty("exp")]
        public int Exp { get; set; }

    }

}
