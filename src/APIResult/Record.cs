using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// One card race fight record. The two flags are the strings "1" or "0".
    /// </summary>
    public class Record {
        public Record() {}
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("win_flag")]
        public string WinFlag { get; set; }
        [JsonProperty("avenge_flag")]
        public string AvengeFlag { get; set; }
        [JsonProperty("query_type")]
        public int QueryType { get; set; }
        [JsonProperty("rival_name")]
        public string RivalName { get; set; }
        [JsonProperty("rival_rank")]
        public string RivalRank { get; set; }
        [JsonProperty("score")]
        public string Score { get; set; }

    }

}
