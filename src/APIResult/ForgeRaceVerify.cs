using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for ForgeRaceVerify: the score of the forged weapon.
    /// </summary>
    public class ForgeRaceVerify {
        public ForgeRaceVerify() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("Score")]
        public Score Score { get; set; }

    }

}
