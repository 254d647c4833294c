using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Describes one step of a tutorial or story sequence. Which fields matter depends on m_eType, so
/// most fields go unused for any given step.
/// </summary>
public class CTrainCommand {

    /// <summary>
    /// Codes are grouped by range: 1-12 control flow and flags, 201-250 waiting and input blocking,
    /// 301-310 display, 401 hiding. Each value is set explicitly, so renumbering one changes what
    /// any stored numeric code means.
    /// </summary>
    public enum ETrainType
    {
        ETT_UNDEFINE = 0,
        ETT_EXECTION_FUNCTION = 1,      // 執行劇情功能
        ETT_CALL_STORY = 2,             // 呼叫劇情
        ETT_SET_PROGRAM_FLAG = 3,       // 設定GameApps中的FLAG
        ETT_CHECK_PROGRAM_FLAG_EXEC = 4,// 確認GameApps中的FLAG 有設定才執行
        ETT_CHECK_PROGRAM_FLAG_EXIT = 5,// 確認GameApps中的FLAG 有設定才離開
        ETT_SET_DB_FLAG = 6,            // 設定伺服器中的FLAG
        ETT_CHECK_DB_FLAG_EXEC = 7,     // 確認伺服器中的FLAG 有設定才執行
        ETT_CHECK_DB_FLAG_EXIT = 8,     // 確認伺服器中的FLAG 有設定才離開
        ETT_CALL_STORY_MESSAGE = 9,     // 劇情文字   (使用到的欄位：ETT_SHOW_MESSAGE)
        ETT_CALL_STORY_PICTURE = 10,    // 劇情圖片   (使用到的欄位：ETT_SHOW_SPRITE)
        ETT_GOTO_STORY = 11,            // 跳劇情編號
        ETT_IF_DB_FLAG_GOTO = 12,       // 確認伺服器中的FLAG 有設定才跳劇情編號


        ETT_WAIT_TIMER = 201,           // 劇情暫停   (使用到的欄位：m_fSecond)  
        ETT_WAIT_CLICK_SCREEN = 202,    // 等用戶點擊 
        ETT_WAIT = 203,                 // 無限制暫停 (使用到的欄位：m_nObjectIndex)
        ETT_SHOW_BLOCK_INPUT_BOARD = 250,// 啟用遮擋點擊用的Alpha0板塊

        //顯示
        ETT_SHOW_MESSAGE = 301,         // 對話框    (使用到的欄位：ETT_ALL)  
        ETT_SHOW_TEXT = 302,            // 提示框    (使用到的欄位：ETT_ALL)
        ETT_SHOW_SKIP_BTN = 303,        // 跳過按鈕  (使用到的欄位：ETT_ALL)
        ETT_SHOW_COMMON_OBJECT = 304,   // 改變物件  (使用到的欄位：ETT_ALL)
        ETT_DUMMY03 = 305,              // (空)     
        ETT_DUMMY05 = 306,              // (空)     
        ETT_SHOW_AB_SPRITE = 307,       // UI圖片    (使用到的欄位：ETT_ALL)
        ETT_SHOW_SPRITE = 308,          // 劇情圖片  (使用到的欄位：ETT_ALL)
        ETT_SHOW_MESSAGE_BTN = 309,     // 帶按鈕的對話框 (使用到的欄位：ETT_ALL)
        ETT_SHOW_ANIMAT    = 310,          // for special animation 
        ETT_HIDE_ALL_EFFECT = 401,      // 隱藏播放中的物件   (使用到的欄位：ETT_ALL)

        /// <summary>
        /// One past the highest code (401). Keep it above every real entry when adding codes.
        /// </summary>
        ETT_MAX = 402,
    }

    /// <summary>
    /// The numbers are explicit. Renumbering changes which progress mark an existing value refers
    /// to.
    /// </summary>
    public enum EDBFlagType
    {
        // 走到這步就會觸發
        EDFT_FINISH_CREATE_PLAYER = 1,   // 主角捏臉完成
        EDFT_FINISH_BUILDING_MARKET = 2, // 購買市場完成
        EDFT_FINISH_MARKET_MATERIAL = 3, // 購買鍛造素材，完成鍛造
        EDFT_FINISH_WEAPON_COLLECT_1 = 4,// 武器收藏完成 1
        EDFT_FINISH_WEAPON_COLLECT_2 = 5,// 武器收藏完成
        EDFT_FINISH_ARENA = 6,           // 完成鍛造競技場
        EDFT_FINISH_CARD = 7,            // 卡片接任務完成
        EDFT_FINISH_CARD_ARENA = 8,      // 卡片擁有後，第一次開卡片競技場
    }

    /// <summary>
    /// IDs leave gaps (3-4, 6-100 and others), so a story ID cannot be used as a dense index.
    /// </summary>
    public enum EStroyID
    {
        ESID_CREATE_PLAYER_1 = 1,   // 主角捏臉 通知場景
        ESID_CREATE_PLAYER_2 = 2,   // 主角捏臉 沒有飛艇
        ESID_CREATE_PLAYER_5 = 5,   // 主角捏臉 出去(開飛艇)

        ESID_BUILDING_MARKET = 101, // 購買市場
        ESID_MARKET_MATERIAL = 102, // 購買素材

        ESID_WEAPON_COLLECT = 191,  // 武器收藏

        ESID_ARENA = 201,           // 擂台賽

        ESID_CARD = 211,            // 卡片準備攻打第一個扌'伐

        ESID_CARD_ARENA = 221,      // 卡片競技場
    }

    public enum EProgramFunctionType
    {
        // 洗染料店的名字
        EPFT_CHANGE_SHOP_NAME = 1,
        // 點擊任務按鈕
        EPFT_CLICK_MISSION_BTN = 2,
        // 點擊NPC按鈕
        EPFT_CLICK_MISSION_NPC = 3,
        // 點擊任務對話清單
        EPFT_CLICK_MISSION_DIALOG = 4,
        // 關閉任務介面
        EPFT_CLOSE_MISSION_UI = 5,
        // 接任務 (有指引)
        EPFT_ACCEPT_MISSION = 6,

        // 固定NPC坐標
        EPFT_FIX_NPC_POSITION = 11,
        // 取消固定NPC坐標
        EPFT_CANCEL_FIX_NPC_POSITION = 12,
        // 點擊NPC
        EPFT_CLICK_STREET_NPC = 13,
        // 點擊NPC對話清單
        EPFT_CLICK_BRAVE_DIALOG = 14,
        // 關閉任務介面
        EPFT_CLOSE_BRAVE_ORDER = 15,
        // 出海(開飛艇)
        EPFT_CLICK_BRAVE_ADVENTURE = 21,
        // 返回水都(關上飛艇)
        EPFT_CLOSE_BRAVE_ADVENTURE = 22,

        // 出去(開飛艇)完成 (劇情到這裡就停止)
        EPFT_FINISH_CREATE_TRAIN = 26,

        // 點擊市場建築
        EPFT_CLICK_BUILDING_MARKET = 31,
        // 點擊毒蜥商鋪 
        EPFT_CLICK_ANVIL_MARKET = 32,   
        // 點擊神秘商鋪 
        EPFT_CLICK_HAMMER_MARKET= 33,  
        // 點擊武器原石商鋪
        EPFT_CLICK_WEAPON_ROCK_MARKET = 34,
        // 購買材料
        EPFT_BUY_MARKET_MATERIAL = 41,
        // 關閉購買頁面
        EPFT_CLOSE_MARKET_BUY = 42,

        // 點擊收藏領導人 (點擊任務)
        EPFT_CLICK_WEAPON_COLLECT_1 = 51,
        // 切換選項
        EPFT_SWITCH_WEAPON_COLLECT_PAGE = 52,
        // 關閉武器收藏介面 (點擊任務)
        EPFT_CLOSE_WEAPON_COLLECT_1 = 53,
        // 開啟出售武器頁面
        EPFT_SHOW_WEAPON_SELL = 54,
        // 關閉出售武器頁面
        EPFT_CLOSE_WEAPON_SELL= 55,

        // 任務接取 (攻打基地)
        EPFT_ACCEPT_BRAVE_ORDER = 101,
        // 關閉
        EPFT_CLOSE_FORGE_UI = 102,
        // 顯示鍛造結果 
        EPFT_SHOW_FORGE_RESULT = 103,

        // 關閉鍛造結果(把武器放進收藏裡)
        EPFT_CLOSE_FORGE_RESULT = 104,
        // 跳到 EPFT_START_TRAIN_FORGE 的教學
        EPFT_START_TRAIN_FORGE = 105,

        // ------------- for 鍛造競技場教程  ----------------
        // 　顯示鍛造擂台UI
        EPFT_SHOW_ARENA_UI = 201,
        // 顯示鍛造競技場開始UI 
        EPFT_SHOW_FORGE_ARENA_START_UI = 202,
        // 顯示鍛造競技場分數UI
        EPFT_SHOW_FORGE_ARENA_SCORE_UI = 203,
        // 顯示鍛造競技場排名UI 
        EPFT_SHOW_FORGE_ARENA_RANK_UI = 204,
        // 顯示鍛造競技場獎賞UI 
        EPFT_SHOW_FORGE_ARENA_REWARD_UI = 205,
        /// <summary>
        /// These three entries have no description. Their meaning is taken from the names alone.
        /// </summary>
        EPFT_CLICK_ARENA_NEW_CHAR_BTN = 206,
        EPFT_CLICK_ARENA_FORGE_FRAME_BTN = 207,
        EPFT_HIDE_FORGE_ARENA_REWARD_UI = 208,

        // ------------ for 卡片競技場  ------------
        // 顯示遊戲大廳
        EPFT_SHOW_LOBBY_UI = 211,
        // 顯示卡片信息
        EPFT_SHOW_CARD_INFO_TIP = 212,
        // 隱藏卡片信息
        EPFT_HIDE_CARD_INFO_TIP = 213,
        // 卡片管理尾頭
        EPFT_CLICK_RECRUIT_PAGE_BTN = 214,
        // 召喚按鈕
        EPFT_CLICK_RECRUIT_BASE_FREE_BTN = 215,
        // 隱藏卡片獲取頁面
        EPFT_HIDE_RECRUIT_GET_CARD_UI = 216,
    }


    /// <summary>
    /// ETT_UNDEFINE (0) is also what an enum field holds when nothing has assigned it.
    /// </summary>
    public ETrainType m_eType = ETrainType.ETT_UNDEFINE;
    public bool m_bShow;                         // 是否啟用此命令, 剩下缺的就有default值
    /// <summary>
    /// The value 0 means all objects, not the first one. The value -1 cancels the target, so any
    /// real index must be positive.
    /// </summary>
    public int m_nObjectIndex = 0;               // 指定物件        (if : -1 = 取消, 0 = 所有, other = 指定物件)
    public bool m_bHideObject;                   // 隱藏指定物件
    public UIAnchor.Side m_eAnchor;              // 錨(for : 提示框, 跳過按鈕, 對話框)
    public Vector2 m_vPosition;                  // 物件中心點偏移	(for : 提示框, 跳過按鈕, 共用物件, UI發光, UI圖片, UI玻璃罩)
    public Vector2 m_vSize;                      // 物件範圍		    (for : 共用物件, UI發光, 劇情圖片, UI圖片, UI玻璃罩)
    public int m_nDepth = 0;                     // 物件深度/層次	(for : 對話框, 提示框, 共用物件, UI圖片)
    public bool m_bHorizonMirror;                // 水平鏡像		    (for : 劇情圖片)
    public bool m_bVerticalMirror;               // 垂直鏡像         (for : 劇情圖片)
    public string m_sContent;                    // 文字內容/標記    (for : 對話框, 提示框, UI玻璃罩, 出現介面功能)
    public float m_fSecond;                      // 秒數            (for : 劇情暫停)
    /// <summary>
    /// One integer is read differently per command type. For a message button, 0 = Yes, 1 = No and
    /// 2 = close. For the animation timer, only 0, 1 or 2 are listed.
    /// </summary>
    public int m_nCommonArgument;                // 一般參數        (for : 環境物件table:_ENV, 劇情圖片id, AnimatTimerIndex<0,1,2>, 出現介面功能, 對話按鈕 0 = Yes, 1 = No, 2=關閉)
    /// <summary>
    /// Used both to call a story and as the target of a jump. Valid values follow EStroyID.
    /// </summary>
    public int m_nCallStoryID;                   // 劇情ID, 跳劇情命令
    public string m_sPictureName;                // 圖片名稱        (for : UI呈現圖片)

    public CTrainCommand()
    {
    }

    /// <summary>
    /// Makes a member-by-member copy. Vector2 is a struct, so positions and sizes are copied by
    /// value. Strings are shared, but they are immutable, so changing the copy never affects the
    /// source.
    /// </summary>
    public CTrainCommand(CTrainCommand other)
    {
        m_eType = other.m_eType;
        m_bShow = other.m_bShow;
        m_nObjectIndex = other.m_nObjectIndex;
        m_bHideObject = other.m_bHideObject; 
        m_eAnchor = other.m_eAnchor;
        m_vPosition = other.m_vPosition;
        m_vSize = other.m_vSize;
        m_nDepth = other.m_nDepth;
        m_bHorizonMirror = other.m_bHorizonMirror;
        m_bVerticalMirror = other.m_bVerticalMirror;
        m_sContent = other.m_sContent;
        m_fSecond = other.m_fSecond;
        m_nCommonArgument = other.m_nCommonArgument;
        m_nCallStoryID = other.m_nCallStoryID;
        m_sPictureName = other.m_sPictureName;
    }

    /// <summary>
    /// Builds a one-line dump of every field for logging. Enums print by name, and Vector2 uses
    /// Unity's formatting. A null string concatenates as empty, so null content and empty content
    /// log the same way.
    /// </summary>
    public string GetLogString()
    {
        string s = "m_eType=" + m_eType + ", Show=" + m_bShow + ", ObjIdx=" + m_nObjectIndex + ", HideObj=" + m_bHideObject + ", Anchor=" + m_eAnchor + ", pos=" + m_vPosition + ", size=" + m_vSize + ", Depth=" + m_nDepth + ", HMirror=" + m_bHorizonMirror + ", VMirror=" + m_bVerticalMirror + ", Content=" + m_sContent + ", Second=" + m_fSecond + ", ComArg=" + m_nCommonArgument + ", CallStroy=" + m_nCallStoryID + ", PicName=" + m_sPictureName;

        return s;
    }
}



/// <summary>
/// Holds the steps of one sequence in list order. The list is created with the object, so it starts
/// empty rather than null.
/// </summary>
public class CTrainCommandList
{
    // 劇情命令集合
    public List<CTrainCommand> m_TrainCommandList = new List<CTrainCommand>();
}
