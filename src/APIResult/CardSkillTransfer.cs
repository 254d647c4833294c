using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for CardSkillTransfer. "transfer_res" is 0 when the transfer failed.
    /// </summary>
    public class CardSkillTransfer {
        public CardSkillTransfer() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("transfer_res")]
        public int TransferRes { get; set; }

    }

}
