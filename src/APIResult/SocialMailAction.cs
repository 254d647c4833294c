using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for SocialMailAction: the friend state after the action.
    /// </summary>
    public class SocialMailAction {
        public SocialMailAction() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("state")]
        public int State { get; set; }

    }

}
