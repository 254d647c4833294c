/// <summary>
/// No explicit values, so each member's number is its position; inserting a member shifts every
/// later value.
/// </summary>
public enum EUIPrefabType
{
    EUIPT_SystemMsgBox,                 // 系統文字框
    EUIPT_MessageBoxYesNoUI,            // 訊息顯示(選擇用)
    EUIPT_MessageBoxUI,                 // 訊息顯示
    EUIPT_MessageBoxInputUI,            // 訊息文字輸入確定顯示(選擇用)
    EUIPT_RewardUI,                     // 獎勵 顯示
    EUIPT_GetInviteRewardMessageBoxUI,  // 輸入邀請碼獎勵
    EUIPT_FastBattleFinishUI,           // 快速結束戰鬥
    EUIPT_BraveDialogueUI,              // 冒險時勇者對話框
    EUIPT_ShopNameInputUI,              // 店名輸入框
    EUIPT_MissionDialogueUI,            // 任務時NPC對話框
    EUIPT_AnnouncementContentUI,  	// 公告內容
    EUIPT_MissionUI,			// 任務畫面
    EUIPT_TreatyUI,
    EUIPT_SystemSettingsUI,		// 系統設定畫面
    EUIPT_QAUI,				// QA畫面
    EUIPT_AnnouncementUI,		// 公告畫面
    EUIPT_LoginRewardUI,
    EUIPT_LoginRewardBeginUI,
    EUIPT_OptionUI,			// 畫面選項
    EUIPT_BraveOrderUI,
    EUIPT_BuffUI,
    EUIPT_TownUI,			// 小鎮
    EUIPT_ArenaUI
};
