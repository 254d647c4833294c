using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for BeginForgeNpc. The two arrays hold one 0/1 flag per forge strike.
    /// </summary>
    public class BeginForgeNpc {
        public BeginForgeNpc() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("decrease_buff")]
        public int[] DecreaseBuff { get; set; }
        [JsonProperty("attribute_buff")]
        public int[] AttributeBuff { get; set; }

    }

}
