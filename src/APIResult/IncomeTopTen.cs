/*
 * Newtonsoft maps one income race top-ten row from the same JSON keys as IncomeMyRank; keys absent
 * from the reply leave ints at 0 and strings at null.
 */
using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// One row of the income race top ten.
    /// </summary>
    public class IncomeTopTen {
        public IncomeTopTen() {}
        [JsonProperty("now_rank")]
        public int NowRank { get; set; }
        [JsonProperty("total")]
        public int Total { get; set; }
        [JsonProperty("shop_name")]
        public string ShopName { get; set; }
        [JsonProperty("connect_id")]
        public string ConnectId { get; set; }
        [JsonProperty("uid")]
        public string Uid { get; set; }

    }

}
