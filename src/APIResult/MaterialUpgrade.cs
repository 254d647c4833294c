using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// One entry of PlayerInfo.MaterialUpgrade: a material id and the upgrade buff ids its
    /// enhances gave, oldest first, as "id,id,..." (read by MaterialManager.GetMaterialUpgradeList).
    /// </summary>
    public class MaterialUpgrade {
        public MaterialUpgrade() {}
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("buff_list")]
        public string BuffList { get; set; }

    }

}
