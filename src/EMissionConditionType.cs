/// <summary>
/// Mission condition kinds counted from 1, so EMCT_CardArena, the twelfth member, is 12; inserting
/// one shifts every later value.
/// </summary>
public enum EMissionConditionType
{
    EMCT_Material = 1,
    EMCT_MaterialCost,      // 材料購入数
    EMCT_Facility,          // 設備経験
    EMCT_Iron,              // 鉄鍛造完成数
    EMCT_Hammer,            // 槌鍛造完成数
    EMCT_WeaponRock,        // 拵鍛造完成数
    EMCT_NpcForge,
    EMCT_Weapon,            // 武器作製数
    EMCT_CardTrain,
    EMCT_CardEvolution,
    EMCT_CardLearnSkill,
    EMCT_CardArena
}
