using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for InviteCountInfo: the invite reward bits already taken and the number of
    /// players invited.
    /// </summary>
    public class InviteCountInfo {
        public InviteCountInfo() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("reward_flag")]
        public int RewardFlag { get; set; }
        [JsonProperty("invite_num")]
        public int InviteNum { get; set; }

    }

}
