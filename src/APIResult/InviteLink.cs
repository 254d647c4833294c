using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for InviteLink: the link to share.
    /// </summary>
    public class InviteLink {
        public InviteLink() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("url")]
        public string Url { get; set; }

    }

}
