public enum ESpecailItemID
{
    ESIT_COIN = 1,              // コイン
    ESIT_GOLD,                  // ゴールド
    ESIT_EXP,                   // 経験値
    /// <summary>
    /// Pinned to 6; the following members take 7 to 9 and 10, then 16 is pinned again, so CARD_EXP
    /// is 17 and MyCard is 18.
    /// </summary>
    ESIT_HP = 6,                // HP
    ESIT_MORALE,
    ESIT_FAV,
    ESIT_RACE_SCORE,
    ESIT_ADV_SCORE,
    ESIT_CASH = 16,             // 現金
    ESIT_CARD_EXP,              // カード経験値
    ESIT_MyCard                 // マイカード
};
