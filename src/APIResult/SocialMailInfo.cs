using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for SocialMailInfo: the friend request mails.
    /// </summary>
    public class SocialMailInfo {
        public SocialMailInfo() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("SocialMailData")]
        public SocialMailData[] SocialMailData { get; set; }

    }

}
