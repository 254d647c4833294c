/*
 * Describes one team card read from JSON: an integer card id, level type and level, plus three
 * skill fields and a weapon field kept as raw strings. Any structure inside those strings is left
 * for the reader of this object to parse.
 */
using Newtonsoft.Json;

namespace APIResult
{
    public class AtkRaceTeam {
        public AtkRaceTeam() {}
        [JsonProperty("card_id")]
        public int CardId { get; set; }
        [JsonProperty("lv_type")]
        public int LvType { get; set; }
        [JsonProperty("card_lv")]
        public int CardLv { get; set; }
        [JsonProperty("skill1")]
        public string Skill1 { get; set; }
        [JsonProperty("skill2")]
        public string Skill2 { get; set; }
        [JsonProperty("skill3")]
        public string Skill3 { get; set; }
        [JsonProperty("weapon")]
        public string Weapon { get; set; }

    }

}
