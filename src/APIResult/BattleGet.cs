/*
 * Holds one reward entry read from JSON as an integer item id and an item count.
 */
using Newtonsoft.Json;

namespace APIResult
{
    public class BattleGet {
        public BattleGet() {}
        [JsonProperty("ItemID")]
        public int ItemID { get; set; }
        [JsonProperty("ItemNum")]
        public int ItemNum { get; set; }

    }

}
