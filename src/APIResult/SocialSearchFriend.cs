using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for SocialSearchFriend. "find_res" tells whether a player was found; FindData
    /// is that player.
    /// </summary>
    public class SocialSearchFriend {
        public SocialSearchFriend() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("find_res")]
        public int FindRes { get; set; }
        [JsonProperty("FindData")]
        public FindData FindData { get; set; }

    }

}
