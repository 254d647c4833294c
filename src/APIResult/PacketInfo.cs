using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// An item id and how many times it was bought or drawn today.
    /// </summary>
    public class PacketInfo {
        public PacketInfo() {}
        [JsonProperty("item_id")]
        public int ItemId { get; set; }
        [JsonProperty("buy_count")]
        public int BuyCount { get; set; }

    }

}
