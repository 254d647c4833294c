using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// One system mail: the mail id and its expiry time in Unix seconds.
    /// </summary>
    public class SystemMail {
        public SystemMail() {}
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("expired")]
        public int Expired { get; set; }

    }

}
