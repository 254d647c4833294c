using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for UserInfo: the full player state, as in Login.
    /// </summary>
    public class UserInfo {
        public UserInfo() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("PlayerInfo")]
        public PlayerInfo PlayerInfo { get; set; }

    }

}
