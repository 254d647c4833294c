/// <summary>
/// Sound effects played through SoundManager.PlaySound; QuamezoHelper.GetSoundFileName turns a
/// member into the name of its clip in the Audio bundle (the member name itself).
/// </summary>
public static partial class QuamezoHelper
{
    public enum ESoundType
    {
        EST_BATTLE_CARD,                // 戰鬥 出卡
        EST_BATTLE_MOVE,                // 戰鬥 移動
        EST_BATTLE_READY,               // 戰鬥 準備
        EST_BATTLE_SKILL,               // 戰鬥 技能
        EST_BATTLE_VS,                  // 戰鬥 VS
        EST_BATTLE_ATK,                 // 戰鬥 攻擊
        EST_BATTLE_SKILL_MAN,           // 戰鬥 技能(男)
        EST_BATTLE_SKILL_WOMAN,         // 戰鬥 技能(女)
        EST_BATTLE_COLLECTION,          // 戰鬥 收藏
        EST_BATTLE_WIN,                 // 戰鬥 勝
        EST_BATTLE_LOSE,                // 戰鬥 敗
        EST_BATTLE_VICTORY,             // 戰鬥 勝利
        EST_BATTLE_DEFEAT,              // 戰鬥 失敗
        EST_BATTLE_END,                 // 戰鬥 結束
        EST_BTN_SUCCESS,                // 按鈕 成功
        EST_BTN_FAIL,                   // 按鈕 失敗
        EST_EXP_COIN,                   // 經驗 金幣
        EST_CARD_GET_CARD,              // 卡片 取得
        EST_BTN_BRAVE_MAN,              // 按鈕 勇者(男)
        EST_BTN_BRAVE_WOMAN,            // 按鈕 勇者(女)
        EST_BTN_CLICK,                  // 按鈕 點擊
        EST_BG_FORGE_HOT,               // 背景 鍛造(熱)
        EST_BG_FORGE_COLD,              // 背景 鍛造(冷)
        EST_FORGE_PERFECT,              // 鍛造 Perfect
        EST_FORGE_EXCELLENT,            // 鍛造 Excellent
        EST_FORGE_GREAT,                // 鍛造 Great
        EST_FORGE_GOOD,                 // 鍛造 Good
        EST_FORGE_BAD,                  // 鍛造 Bad
        EST_FORGE_MISS,                 // 鍛造 Miss
        EST_READYGO,                    // Ready Go
        EST_FORGE_LAST_THREE,           // 鍛造 剩三
        EST_FORGE_LAST_ONE,             // 鍛造 剩一
        EST_LVUP,                       // 升級
        EST_WINDOW_SLIDE_SCALE,         // 視窗 滑動縮放
        EST_CARD_EQUIPMENT,             // 卡片 裝備
        EST_BTN_GET_GOLE,               // 按鈕 取得金幣
        EST_BTN_YES,                    // 按鈕 是
        EST_BTN_NO,                     // 按鈕 否
        EST_BTN_GET_MORALE,             // 按鈕 取得士氣
        EST_CARD_SKILL,                 // 卡片 技能
        EST_CARD_EVOLUTION_FAULT,       // 卡片 進化失敗
        EST_CARD_EVOLUTION__SUCCESS,    // 卡片 進化成功
        EST_BG_TOWN_BRID,               // 背景 城鎮鳥叫
        EST_CARD_TRANING,               // 卡片 修練
        EST_CARD_TRANING_LEVEL_UP,      // 卡片 修練升級
        EST_BTN_CREATE_GOLE             // 按鈕 產生金幣
    };
}
