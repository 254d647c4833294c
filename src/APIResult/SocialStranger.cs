using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// One recommended player. The uid arrives as a string.
    /// </summary>
    public class SocialStranger {
        public SocialStranger() {}
        [JsonProperty("stranger_id")]
        public string StrangerId { get; set; }
        [JsonProperty("connect_id")]
        public string ConnectId { get; set; }
        [JsonProperty("lv")]
        public int Lv { get; set; }
        [JsonProperty("shop_name")]
        public string ShopName { get; set; }

    }

}
