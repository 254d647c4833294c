/*
 * Holds one player's shop name, read from the JSON field "shop_name".
 */
using Newtonsoft.Json;

namespace APIResult
{
    public class AtkPlayerInfo {
        public AtkPlayerInfo() {}
        [JsonProperty("shop_name")]
        public string ShopName { get; set; }

    }

}
