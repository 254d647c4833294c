using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// One entry of PlayerInfo.WeaponRankStr: a weapon rack id and its state. Built from the
    /// "id,state|" string, not read from JSON.
    /// </summary>
    public class WeaponRankStr {
        public WeaponRankStr() {}
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("state")]
        public int State { get; set; }

    }

}
