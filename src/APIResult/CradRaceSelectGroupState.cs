using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for CardRaceSelectGroupState: whether a group still has to be chosen and
    /// whether this is the first choice.
    /// </summary>
    public class CradRaceSelectGroupState {
        public CradRaceSelectGroupState() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("select_flag")]
        public int SelectFlag { get; set; }
        [JsonProperty("new_flag")]
        public int NewFlag { get; set; }

    }

}
