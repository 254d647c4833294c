using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for SociaList: the friend list and today's visit count.
    /// </summary>
    public class SociaList {
        public SociaList() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("SocialListInfo")]
        public SocialListInfo[] SocialListInfo { get; set; }
        [JsonProperty("visit_num")]
        public int VisitNum { get; set; }

    }

}
