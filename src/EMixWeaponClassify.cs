public enum EMixWeaponClassify
{
    /// <summary>
    /// Starts at 1.
    /// </summary>
    EMWC_GIANT_SWORD = 1,   // 大剣 
    EMWC_BOW                // 弓 
};
