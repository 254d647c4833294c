/*
 * Newtonsoft builds one element of SocialMailInfo's SocialMailData array from each JSON object,
 * mapping its four keys onto these properties.
 */
using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// One friend request mail.
    /// </summary>
    public class SocialMailData {
        public SocialMailData() {}
        /// <summary>
        /// The id is an int here, while the connect id is kept as a string.
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("connect_id")]
        public string ConnectId { get; set; }
        [JsonProperty("lv")]
        public int Lv { get; set; }
        [JsonProperty("shop_name")]
        public string ShopName { get; set; }

    }

}
