using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for InheritAccount: state 1 means an account was found, and then uid and pwd
    /// are its login.
    /// </summary>
    public class InheritAccount {
        public InheritAccount() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("state")]
        public int State { get; set; }
        [JsonProperty("uid")]
        public string Uid { get; set; }
        [JsonProperty("pwd")]
        public string Pwd { get; set; }

    }

}
