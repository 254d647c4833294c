using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for MaterialStrengthen: the enhance grade the server picked.
    /// </summary>
    public class MaterialStrengthen {
        public MaterialStrengthen() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("grade_id")]
        public int GradeId { get; set; }

    }

}
