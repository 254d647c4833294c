/*
 * Newtonsoft fills these three fields from the search reply's FindData object; if that object is
 * missing, the parent's FindData property stays null.
 */
using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// The player found by SocialSearchFriend.
    /// </summary>
    public class FindData {
        public FindData() {}
        [JsonProperty("connect_id")]
        public string ConnectId { get; set; }
        [JsonProperty("lv")]
        public int Lv { get; set; }
        [JsonProperty("shop_name")]
        public string ShopName { get; set; }

    }

}
