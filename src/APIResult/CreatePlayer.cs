using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for CreatePlayer: the new account's uid and password, the binding state and the
    /// binding reward flag.
    /// </summary>
    public class CreatePlayer {
        public CreatePlayer() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("uid")]
        public string Uid { get; set; }
        [JsonProperty("pwd")]
        public string Pwd { get; set; }
        [JsonProperty("state")]
        public int State { get; set; }
        [JsonProperty("binding_rwd_flag")]
        public int BindingRwdFlag { get; set; }

    }

}
