using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for Login: the full player state, the Facebook post counts, the key for signing
    /// later requests and the server time in Unix seconds.
    /// </summary>
    public class Login {
        public Login() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("PlayerInfo")]
        public PlayerInfo PlayerInfo { get; set; }
        [JsonProperty("FBPostInfo")]
        public FBPostInfo[] FBPostInfo { get; set; }
        [JsonProperty("key")]
        public string Key { get; set; }
        [JsonProperty("sys_time")]
        public int SysTime { get; set; }

    }

}
