using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for CardRaceRecordList: the player's card race fight records.
    /// </summary>
    public class CardRaceRecordList {
        public CardRaceRecordList() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("Record")]
        public Record[] Record { get; set; }

    }

}
