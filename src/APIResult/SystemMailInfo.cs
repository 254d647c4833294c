using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for SystemMailInfo: the player's system mails.
    /// </summary>
    public class SystemMailInfo {
        public SystemMailInfo() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("SystemMail")]
        public SystemMail[] SystemMail { get; set; }

    }

}
