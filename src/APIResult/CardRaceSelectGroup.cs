using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for CardRaceSelectGroup: the card race group the player was put in.
    /// </summary>
    public class CardRaceSelectGroup {
        public CardRaceSelectGroup() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("group_id")]
        public int GroupId { get; set; }

    }

}
