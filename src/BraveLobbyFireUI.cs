/*
 * Drives the card dismissal panel of the brave lobby, showing the total price for the checked
 * lounge cards and how many are checked out of how many can be. OnShowBraveLobbyFireUI pulls the
 * lobby UI and the dismissal message panel from the LobbyStage singleton and validates. It then
 * fills both labels through ReflashUI and UpdateFireUI; this class rewrites them only on show.
 * Update only toggles the confirm button by checked count. Confirm joins the checked card IDs and
 * passes them with the price to the message panel, while cancel returns the lobby to its base
 * mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using APIResult;

public class BraveLobbyFireUI : QuamezoItemUI
{
    public const string LOG_SCOPE = "BraveLobbyFireUI:";

    //基底，ＵＩスタイル
    BraveLobbyUI m_BraveLobbyUI;

    //演舞中自動生成
    public UILabel m_FireUIPayCountUILabel;
    public UILabel m_FireUISelectCountUILabel;
    public UIButton m_YesUIButton;
    public UISprite m_YesUISprite;

    /// <summary>
    /// Hides the base class flag of the same name; while false, the entry log lines here are
    /// skipped.
    /// </summary>
    new static bool m_IsShowLog = false;
    FireMsgUI m_FireMsgUI { get; set; }

    //============================
    // Mono
    //============================
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // m_BraveLobbyUI stays null until the first show, so the button keeps its prior state
        // until then.
        if (m_BraveLobbyUI != null && null != m_BraveLobbyUI.GetCheckCardsByLounge())
        {
            if (m_BraveLobbyUI.GetCheckCardsByLounge().Count != 0)
            {
                m_YesUIButton.enabled = true;
                m_YesUISprite.color = UIHelper.m_DefaultColor;


            }
            else
            {
                m_YesUIButton.enabled = false;
                m_YesUISprite.color = UIHelper.m_Translucent;
            }
        }
    }


    //============================
    // QuamezoItemUI
    //============================
    public override void InitByAwake()
    {

    }
    public override bool CheckGameObject()
    {
        string t_Log = LOG_SCOPE;
        if (m_IsShowLog)
        {
            Debug.Log(t_Log);
        }


        if (!m_FireUIPayCountUILabel || !m_FireUISelectCountUILabel)
        {
            Debug.LogError(t_Log + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }
        return true;
    }
    public override bool CheckData()
    {
        string t_Log = LOG_SCOPE;
        if (m_IsShowLog)
        {
            Debug.Log(t_Log);
        }


        // Fails before the first show, since both references are assigned there.
        if (null == m_BraveLobbyUI || null == m_FireMsgUI)
        {
            Debug.LogError(t_Log + "Data == null");
            return false;
        }
        return true;
    }
    public override void DefaultUI()
    {
        string t_Log = LOG_SCOPE;
        if (m_IsShowLog) { Debug.Log(t_Log); }

        //Check GameObject
        if (!CheckGameObject())
        {
            return;
        }
    }
    public override void DefaultParameter()
    {

    }
    //============================
    // Quamezo
    //============================
    public void OnShowBraveLobbyFireUI()
    {
        string t_Log = "BraveLobbyFireUI:OnShowBraveLobbyFireUIUI, ";
        if (m_IsShowLog) { Debug.Log(t_Log); }
        m_BraveLobbyUI = LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI;
        m_FireMsgUI = LobbyStage.GetInstance().m_FireMsgUI;

        if (!IsCheckSuccess(true))
        {
            return;
        }

        ReflashUI();
    }

    //============================
    // QuamezoUI CallBack
    //============================
    //精製確定ボタン響応
    public void OnClickFireYesUIButton()
    {
        string t_Log = "BraveLobbyFireUI:OnClickFireYesUIButton, ";
        if (m_IsShowLog) { Debug.Log(t_Log); }

        if (!IsCheckSuccess(true))
        {
            return;
        }

        if (m_BraveLobbyUI.BraveLobbyStage != BraveLobbyUI.EBraveLobbyModeStage.EM_FIRE)
        {
            Debug.LogError("BraveLobbyMode != EMode.EM_FIRE");
            return;
        }

        // An empty selection shows the CARD_DISMISS_ZERO string-table message instead of opening
        // the panel.
        if (m_BraveLobbyUI.GetCheckCardsByLounge().Count == 0)
        {
            Main.GetInstance().ShowStringTableMessageBox("CARD_DISMISS_ZERO");
            return;
        }

        //取得セット
        List<LoungeItemTemplate> t_LoungeItemTemplateLst = m_BraveLobbyUI.GetCheckCardsByLounge();
        // Builds a comma list of card IDs: 12 and 34 give "12,34,", and the last comma is then
        // removed to leave "12,34". A -1 index can only come from an empty list, which the count
        // check above already turns away.
        string t_Ids = string.Empty;
        for (int i = 0; i < t_LoungeItemTemplateLst.Count; i++)
        {
            t_Ids += t_LoungeItemTemplateLst[i].m_CardsData.Id.ToString() + ",";
        }
        int t_Index = t_Ids.LastIndexOf(',');
        if (t_Index == -1)
        {
            Debug.LogError("BraveLobbyFireUI:LastIndexOf = -1");
            return;
        }
        t_Ids = t_Ids.Remove(t_Index);

        // The price is recomputed here from the same selection rather than read back from the
        // label.
        LobbyStage.GetInstance().m_FireMsgUI.OnShowFireMsgUI(GetLoungeCardSellPrice(), t_Ids);
    }

    //精製キャンセルボタン響応
    public void OnClickFireNoUIButton()
    {
        string t_Log = "BraveLobbyFireUI:OnClickFireNoUIButton, ";
        if (m_IsShowLog) { Debug.Log(t_Log); }

        if (!IsCheckSuccess(true))
        {
            return;
        }
        //精製戻る
        m_BraveLobbyUI.OnShowBraveLobbyUI(BraveLobbyUI.EBraveLobbyModeStage.EM_BASE, false);

    }


    //============================
    // Logic
    //============================
    void ReflashUI()
    {
        string t_Log = LOG_SCOPE;
        if (m_IsShowLog) { Debug.Log(t_Log); }

        UpdateFireUI();
    }

    void UpdateFireUI()
    {
        m_FireUIPayCountUILabel.text = GetLoungeCardSellPrice().ToString();

        // Shows checked over selectable; for example, 3 checked of 20 gives "3/20".
        m_FireUISelectCountUILabel.text = m_BraveLobbyUI.GetCheckCardsByLounge().Count.ToString() + "/" + m_BraveLobbyUI.GetCountLoungeOnCanBeSelect();
    }

    /// <summary>
    /// Sums a price per checked card. With s as its star count, base = s squared, and each card
    /// adds base*10 + base*10*CardLv*(100 + (LvType + s - 1)*10). For s = 3, LvType 2 and CardLv 5:
    /// base is 9, giving 90 + 90*5*140 = 63090. A null entry stops the sum and returns 0; the
    /// double total is cast to int at the end.
    /// </summary>
    int GetLoungeCardSellPrice()
    {
        string t_Log = "BraveLobbyFireUI:GetLoungeCardSellPrice:";
        List<LoungeItemTemplate> t_LoungeItemTemplateLst = m_BraveLobbyUI.GetCheckCardsByLounge();

        double t_Price = 0;

        for (int i = 0; i < t_LoungeItemTemplateLst.Count; i++)
        {
            LoungeItemTemplate t_LoungeItemTemplate = t_LoungeItemTemplateLst[i];
            if (null == t_LoungeItemTemplate)
            {
                Debug.LogError(t_Log + "_LoungeItemTemplate is null, id=" + i);
                return 0;
            }

            uint t_Star = QuamezoHelper.GetCardStar(t_LoungeItemTemplate.m_CardsData.CardId, t_LoungeItemTemplate.m_CardsData.LvType);
            double t_BaseValue = Math.Pow(t_Star, 2);

            t_Price += t_BaseValue * 10 + t_BaseValue * 10 * t_LoungeItemTemplate.m_CardsData.CardLv * (100L + ((t_LoungeItemTemplate.m_CardsData.LvType + (long)t_Star - 1L) * 10L));
        }

        return (int)t_Price;
    }
}
