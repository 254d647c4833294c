/*
 * Maps a JSON reply carrying a result code, a top-ten array, an array of the player's own rank
 * entries and a single player race record.
 */
using Newtonsoft.Json;

namespace APIResult
{
    public class AssetRaceLogin {
        public AssetRaceLogin() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("assetTopTen")]
        public AssetTopTen[] AssetTopTen { get; set; }
        [JsonProperty("assetMyRank")]
        public AssetMyRank[] AssetMyRank { get; set; }
        [JsonProperty("playerAssetRace")]
        public PlayerAssetRace PlayerAssetRace { get; set; }

    }

}
