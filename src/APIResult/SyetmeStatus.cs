using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for SyetmeStatus: the client version the server expects and the asset bundle
    /// version.
    /// </summary>
    public class SyetmeStatus {
        public SyetmeStatus() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("ver")]
        public string Ver { get; set; }
        [JsonProperty("assetVer")]
        public int AssetVer { get; set; }

    }

}
