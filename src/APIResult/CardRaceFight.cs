/*
 * Maps a full fight reply from JSON: a result code, team skill launches, rounds, rewards as item
 * id and count pairs, a plain integer array of skill states, both sides' card lists and both
 * sides' player info. Apart from "result", each JSON key matches its property name exactly,
 * including its capitals.
 */
using Newtonsoft.Json;

namespace APIResult
{
    public class CardRaceFight {
        public CardRaceFight() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("TeamSkillLunch")]
        public TeamSkillLunch[] TeamSkillLunch { get; set; }
        [JsonProperty("Round")]
        public Round[] Round { get; set; }
        [JsonProperty("BattleGet")]
        public BattleGet[] BattleGet { get; set; }
        [JsonProperty("SkillState")]
        public int[] SkillState { get; set; }
        [JsonProperty("AtkRaceTeam")]
        public AtkRaceTeam[] AtkRaceTeam { get; set; }
        [JsonProperty("DefRaceTeam")]
        public DefRaceTeam[] DefRaceTeam { get; set; }
        [JsonProperty("AtkPlayerInfo")]
        public AtkPlayerInfo AtkPlayerInfo { get; set; }
        [JsonProperty("DefPlayerInfo")]
        public DefPlayerInfo DefPlayerInfo { get; set; }

    }

}
