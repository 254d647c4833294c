using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for ForgeRaceStart. The two arrays hold one 0/1 flag per forge strike, as in
    /// BeginForgeNpc.
    /// </summary>
    public class ForgeRaceStart {
        public ForgeRaceStart() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("decrease_buff")]
        public int[] DecreaseBuff { get; set; }
        [JsonProperty("attribute_buff")]
        public int[] AttributeBuff { get; set; }

    }

}
