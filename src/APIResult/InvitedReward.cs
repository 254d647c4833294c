using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for InvitedReward, holding only the integer "result" code.
    /// </summary>
    public class InvitedReward {
        public InvitedReward() {}
        [JsonProperty("result")]
        public int Result { get; set; }

    }

}
