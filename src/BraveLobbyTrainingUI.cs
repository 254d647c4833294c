/*
 * Drives the confirm screen for training one target card by consuming the cards currently selected
 * in the brave lobby. OnShowBraveLobbyTrainingUI first fetches the lobby and message UIs from
 * LobbyStage, then TranslateMap turns the selection into CardsData keyed by position. From there
 * either ReflashUI rebuilds the grid or UpdateUI adjusts it, and both then refresh each grid item
 * and the centre panel of levels, stat changes and price. The Yes handler checks stage, count and
 * cost again, then passes a comma-separated card list to TrainingMsgUI. m_TrainingServerCardID
 * must be set before the screen is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EntityLibrary;
using System;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using APIResult;

/// <summary>
/// 修練確認UI
/// </summary>
public class BraveLobbyTrainingUI : QuamezoItemUI
{
    /// <summary>
    /// 除錯訊息用的標籤
    /// </summary>
    public const string LOG_SCOPE = "BraveLobbyTrainingUI:";

    /// <summary>
    /// Stays null until OnShowBraveLobbyTrainingUI fills it, so Update does nothing and CheckData
    /// fails before the screen has been shown once.
    /// </summary>
    private BraveLobbyUI m_BraveLobbyUI = null;
    
    /// <summary>
    /// Filled alongside m_BraveLobbyUI when the screen is shown; the Yes handler hands the
    /// confirmed request to it.
    /// </summary>
    private TrainingMsgUI m_TrainingMsgUI = null;
    
    /// <summary>
    /// 修練的目標系統卡片的UniqueID
    /// </summary>
    [HideInInspector]
    public int m_TrainingServerCardID = 0;

    /// <summary>
    /// 修練畫面的吃牌UI所有素材
    /// </summary>
    public UIGrid m_TrainingUIGrid = null;
    
    /// <summary>
    /// 修練價格數字
    /// </summary>
    public UILabel m_TrainingUIPayCountUILabel = null;

    /// <summary>
    /// 目標系統卡片的目前等級數字
    /// </summary>
    public UILabel m_TrainingUISourceLVUILabel = null;

    /// <summary>
    /// 目標系統卡片的修練後等級數字
    /// </summary>
    public UILabel m_TrainingUITargetLVUILabel = null;

    /// <summary>
    /// 目標系統卡片的修練前攻擊數字
    /// </summary>
    public UILabel m_TrainingUIAtkUILabel = null;

    /// <summary>
    /// 目標系統卡片的修練前防禦數字
    /// </summary>
    public UILabel m_TrainingUIDefUILabel = null;

    /// <summary>
    /// 目標系統卡片的修練前魔法數字
    /// </summary>
    public UILabel m_TrainingUIMagUILabel = null;

    /// <summary>
    /// 目標系統卡片的修練後攻擊增減數字
    /// </summary>
    public UILabel m_TrainingUIAtkAddUILabel = null;
    
    /// <summary>
    /// 目標系統卡片的修練後防禦增減數字
    /// </summary>
    public UILabel m_TrainingUIDefAddUILabel = null;

    /// <summary>
    /// 目標系統卡片的修練後魔法增減數字
    /// </summary>
    public UILabel m_TrainingUIMagAddUILabel = null;

    /// <summary>
    /// 修練確認-YES按鈕
    /// </summary>
    public UIButton m_YesUIButton = null;

    /// <summary>
    /// 修練確認-YES按鈕的Sprite
    /// </summary>
    public UISprite m_YesUISprite = null;

    /// <summary>
    /// 貼在吃牌處的卡片的ServerID
    /// </summary>
    public Dictionary<int, CardsData> m_TrainingMap = new Dictionary<int, CardsData>();

    /// <summary>
    /// 貼在吃牌處的卡片的Gameobject
    /// </summary>
    public Dictionary<int, LoungeItemTemplate> m_TrainingItemMap = new Dictionary<int, LoungeItemTemplate>();

    /// <summary>
    /// 不能修練的情況回傳-1
    /// </summary>
    private const int INVALID_TRAIN_PAY = -1;
    /// <summary>
    /// Upper limit on consumed cards; the Yes handler refuses a selection larger than this and
    /// passes the number into the message text.
    /// </summary>
    public const int m_TrainingCountMax = 8;
    /// <summary>
    /// Static and false, so only the verbose Debug.Log calls are gated by it; the error logs always
    /// print.
    /// </summary>
    private static bool m_IsShowLog = false;

    /// <summary>
    /// 在Unity內的第一次初始化
    /// </summary>
    void Start()
    {
        
    }


    /// <summary>
    /// Runs every frame and enables Yes only while at least one card is selected, dimming its
    /// sprite otherwise; a selection above the maximum still enables it and is rejected on click
    /// instead.
    /// </summary>
    void Update()
    {
        // The selection list is fetched again for the count, so the lookup runs twice per frame
        // while the screen is live.
        if(m_BraveLobbyUI != null && m_BraveLobbyUI.GetCheckCardsByLounge() != null)
        {
            if(m_BraveLobbyUI.GetCheckCardsByLounge().Count != 0)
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


    #region override

    /// <summary>
    /// 初始化一定會成功的資料
    /// </summary>
    public override void InitByAwake()
    {
        
    }

    /// <summary>
    /// 檢查是否有實體連結
    /// </summary>
    /// <returns></returns>
    public override bool CheckGameObject()
    {
        string _Log = LOG_SCOPE;

        if (m_IsShowLog)
        {
            Debug.Log(_Log);
        }

        // Fails if the grid or any of the nine labels that UpdateInfoUI writes is unassigned, so
        // DefaultUI stops before touching them.
        if (m_TrainingUIGrid == null
            || m_TrainingUIPayCountUILabel == null
            || m_TrainingUISourceLVUILabel == null
            || m_TrainingUITargetLVUILabel == null
            || m_TrainingUIAtkUILabel == null
            || m_TrainingUIDefUILabel == null
            || m_TrainingUIMagUILabel == null
            || m_TrainingUIAtkAddUILabel == null
            || m_TrainingUIDefAddUILabel == null
            || m_TrainingUIMagAddUILabel == null)
        {
            Debug.LogError(_Log + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    /// <summary>
    /// 檢查資料是否存在
    /// </summary>
    /// <returns></returns>
    public override bool CheckData()
    {
        string _Log = LOG_SCOPE;

        // Both references are only assigned in OnShowBraveLobbyTrainingUI, so this fails if called
        // before the screen has been opened.
        if (m_BraveLobbyUI == null
                || m_TrainingMsgUI == null)
        {
            Debug.LogError(_Log + "Data == null");
            return false;
        }

        return true;
    }

    /// <summary>
    /// 初始化頁面
    /// </summary>
    public override void DefaultUI()
    {
        string _Log = LOG_SCOPE;

        if (m_IsShowLog)
        {
            Debug.Log(_Log);
        }

        // Beyond checking the scene links, no default layout is applied here.
        if (!CheckGameObject())
        {
            return;
        }

       
    }

    /// <summary>
    /// 初始化資料
    /// </summary>
    public override void DefaultParameter()
    {
    }
    #endregion

    #region Event
    /// <summary>
    /// 訓練確認畫面開啟
    /// </summary>
    public void OnShowBraveLobbyTrainingUI(bool Reflash = false)
    {
        // Both references are re-read from the LobbyStage singleton on every show, not cached from
        // an earlier call.
        m_BraveLobbyUI = LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI;
        m_TrainingMsgUI = LobbyStage.GetInstance().m_TrainingMsgUI;

        // When the check fails nothing is rebuilt, so the grid and labels keep whatever the
        // previous show left in them.
        if (!IsCheckSuccess(true))
        {
            return;
        }

        // True destroys the grid items and both maps and builds new ones; false keeps the existing
        // items and only changes them. TranslateMap has to run before either path because both
        // read m_TrainingMap.
        if (Reflash == true)
        {
            ClearData();
            TranslateMap();
            ReflashUI();
        }
        else
        {
            TranslateMap();
            UpdateUI();
        }
    }

    /// <summary>
    /// 轉換Map的內容給後面使用
    /// </summary>
    private void TranslateMap()
    {
        string _Log = "BraveLobbyTrainingUI:TranslateMap:";
        // Keys are rebuilt as positions 0..n-1 in the selection list, the same keys UpdateCard
        // looks up in m_TrainingItemMap.
        m_TrainingMap.Clear();
        List<LoungeItemTemplate> _UseArray = m_BraveLobbyUI.GetCheckCardsByLounge();

        for (int i = 0; i < _UseArray.Count; ++i)
        {
            int _id = _UseArray[i].m_ServerCardID;
            CardsData _CardsData = GameClient.GetGameClient().FindCardsData(_id);
            // Stops at the first card the client can't find, leaving only earlier entries; with
            // five selected and the third missing, the map holds keys 0 and 1.
            if (_CardsData == null)
            {
                Debug.LogError(_Log + "_CardsData is null, id=" + _id);
                return;
            }

            // Add can't hit a duplicate key here because the map was cleared above and i rises by
            // one each pass.
            m_TrainingMap.Add(i, _CardsData);
        }
    }

    /// <summary>
    /// 清除所有Data,UI
    /// </summary>
    private void ClearData()
    {
        // Grid children go first, so the on-screen items and m_TrainingItemMap are emptied
        // together and can't point at destroyed objects afterwards.
        UIHelper.DestoryChilds(this.m_TrainingUIGrid.gameObject);
        m_TrainingItemMap.Clear();
        m_TrainingMap.Clear();
    }

    /// <summary>
    /// 按下訓練確認畫面的Yes按鈕
    /// </summary>
    public void OnClickTrainingYesUIButton()
    {
        string _Log = "BraveLobbyTrainingUI:OnClickTrainingYesUIButton, ";
        if (m_IsShowLog)
        {
            Debug.Log(_Log);
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }

        // Only accepts confirmation while the lobby is in its training stage; any other stage logs
        // and returns without a message box.
        if (m_BraveLobbyUI.BraveLobbyStage != BraveLobbyUI.EBraveLobbyModeStage.EM_TRAINING)
        {
            Debug.LogError("BraveLobbyMode != EMode.EM_TRAINING");
            return;
        }

        List<LoungeItemTemplate> _CheckArray = m_BraveLobbyUI.GetCheckCardsByLounge();

        // An empty selection shows a message instead of opening the confirm dialog.
        if (_CheckArray.Count == 0)
        {
            Main.GetInstance().ShowStringTableMessageBox("CARD_DISMISS_ZERO");
            return;
        }

        // More than m_TrainingCountMax cards is rejected, with the limit passed into the message
        // text.
        if (_CheckArray.Count > m_TrainingCountMax)
        {
            Main.GetInstance().ShowStringTableMessageBox("CARD_SELECT_ERROR_MORE", m_TrainingCountMax.ToString());
            return;
        }

        // The price uses the same formula as the displayed price and is compared with the held
        // count of item ID 1 before anything is sent.
        int _TrainingPay = GetLoungeCardTrainingPay(m_TrainingServerCardID);
        if (_TrainingPay > GameClient.GetGameClient().FindItemCountByItemID(1u))
        {
            Main.GetInstance().ShowStringTableMessageBox("WARNING_NOCOINS");
            return;
        }
        
        // Joins the CardsData Ids of the selected cards with commas and no trailing comma; Ids 12,
        // 34 and 56 give "12,34,56".
        string _Array = string.Empty;

        for (int i=0;i< _CheckArray.Count;++i)
        {
            if (i == _CheckArray.Count -1)
            {
                _Array += _CheckArray[i].m_CardsData.Id.ToString();
            }
            else
            {
                _Array += _CheckArray[i].m_CardsData.Id.ToString() + ",";
            }
        }

        // This screen sends no request itself; the target id, card list and price go to the
        // message UI, which handles the final step.
        m_TrainingMsgUI.OnShowTrainingMsgUI(m_TrainingServerCardID, _Array, _TrainingPay);

        TownUI.NeedMissionAPI();
    }
    /// <summary>
    /// 按下訓練確認畫面的No按鈕
    /// </summary>
    public void OnClickTrainingNoUIButton()
    {
        string _Log = "BraveLobbyTrainingUI:OnClickTrainingNoUIButton, ";
        if (m_IsShowLog)
        {
            Debug.Log(_Log);
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }

        // No simply switches the lobby back to its base stage, leaving the selection to the lobby
        // UI.
        m_BraveLobbyUI.OnShowBraveLobbyUI(BraveLobbyUI.EBraveLobbyModeStage.EM_BASE, false);
    }

    /// <summary>
    /// 刷新畫面
    /// </summary>
    private void ReflashUI()
    {
        string _Log = LOG_SCOPE;
        if (m_IsShowLog)
        {
            Debug.Log(_Log);
        }

        // Both maps go to the lobby UI so it can build grid items for m_TrainingMap; UpdateGridUI
        // then finds those items in m_TrainingItemMap by the same keys.
        m_BraveLobbyUI.CreateUIGridByLoungeByTraining(m_TrainingUIGrid, m_TrainingMap, m_TrainingItemMap);

        UpdateGridUI();
        UpdateInfoUI();
    }

    /// <summary>
    /// 更新畫面,用於修練卡牌加入移除時
    /// </summary>
    private void UpdateUI()
    {
        //更新修練吃去幾張卡片
        m_BraveLobbyUI.ChangeUIGridByLoungeByTraining(m_TrainingUIGrid, m_TrainingMap, m_TrainingItemMap);

        // The grid refresh comes before the info panel, but the panel reads only the target card
        // and the selection list, so neither step depends on the other.
        UpdateGridUI();
        UpdateInfoUI();
    }

    /// <summary>
    /// 根據修練吃進來的卡片計算數值
    /// </summary>
    private void UpdateGridUI()
    {
        //更新卡片
        foreach (KeyValuePair<int, CardsData> kvp in m_TrainingMap)
        {
            // Each selection index is paired with its CardsData and passed down so the item at
            // that key is redrawn.
            UpdateCard(kvp.Key, kvp.Value);
        }
    }

    /// <summary>
    /// 更新修練中央的UI
    /// </summary>
    private void UpdateInfoUI()
    {
        string _Log = "BraveLobbyTrainingUI:UpdateInfoUI:";

        // A zero id is treated as no target, and all centre labels keep their previous text.
        if (m_TrainingServerCardID == 0)
        {
            return;
        }

        //取得卡片
        CardsData _CardsData = GameClient.GetGameClient().FindCardsData(m_TrainingServerCardID);
        if (_CardsData == null)
        {
            Debug.LogError(_Log + "_CardsData is null, id=" + m_TrainingServerCardID);
            return;
        }

        //目標卡片
        int _AtkValue = 0;
        int _DefValue = 0;
        int _MagValue = 0;
        // Current stats are looked up from the card id, its level type and its current level.
        if (!QuamezoHelper.GetCardBaseFightInfo((uint)_CardsData.CardId, _CardsData.LvType, _CardsData.CardLv, out _AtkValue, out _DefValue, out _MagValue))
        {
            Debug.LogError(_Log + "GetCardBaseFightInfo not found, id=" + _CardsData.CardId);
            return;
        }

        //目標卡片
        m_TrainingUISourceLVUILabel.text = _CardsData.CardLv.ToString();
        m_TrainingUIAtkUILabel.text = _AtkValue.ToString();
        m_TrainingUIDefUILabel.text = _DefValue.ToString();
        m_TrainingUIMagUILabel.text = _MagValue.ToString();

       
        int _NextLvType = 0;
        int _NextLvValue = 0;
        // The preview level comes from the target's exp plus the exp of the selected cards, capped
        // within the current level type.
        if (!GetLvTypeAndCardLv(m_TrainingServerCardID, out _NextLvType, out _NextLvValue))
        {
            Debug.LogError(_Log + "GetLvTypeAndCardLv not found, id=" + m_TrainingServerCardID);
            return;
        }

        m_TrainingUITargetLVUILabel.text = _NextLvValue.ToString();
     
        int _NextAtkValue = 0;
        int _NextDefValue = 0;
        int _NextMagValue = 0;
        // Same card id with the preview level type and level; the label shows the difference, e.g.
        // attack 120 now and 150 after shows "30", and a capped card at the same level shows 0.
        if (!QuamezoHelper.GetCardBaseFightInfo((uint)_CardsData.CardId, _NextLvType, _NextLvValue, out _NextAtkValue, out _NextDefValue, out _NextMagValue))
        {
            Debug.LogError(_Log + "GetCardBaseFightInfo not found, id=" + _CardsData.CardId);
            return;
        }

        int _AtkAddValue = _NextAtkValue - _AtkValue;
        int _DefAddValue = _NextDefValue - _DefValue;
        int _MagAddValue = _NextMagValue - _MagValue;

        m_TrainingUIAtkAddUILabel.text = _AtkAddValue.ToString();
        m_TrainingUIDefAddUILabel.text = _DefAddValue.ToString();
        m_TrainingUIMagAddUILabel.text = _MagAddValue.ToString();

        int _NeedCoin = GetLoungeCardTrainingPay(m_TrainingServerCardID);

        // On a failed price calculation the price label keeps its old text, while an empty
        // selection yields 0 and shows "0".
        if (_NeedCoin == INVALID_TRAIN_PAY)
        {
            return;
        }

        m_TrainingUIPayCountUILabel.text = _NeedCoin.ToString();
    }
    /// <summary>
    /// 計算修練價格.
    /// </summary>
    private int GetLoungeCardTrainingPay(int TrainingServerCardID)
    {
        // Base cost comes from the target card's current level entry, and each consumed card
        // scales it by its own level.
        string _Log = "BraveLobbyTrainingUI:GetLoungeCardTrainingPay:";
        //取得訓練的卡片
        CardsData _TrainingCardsData = GameClient.GetGameClient().FindCardsData(TrainingServerCardID);
        if (_TrainingCardsData == null)
        {
            Debug.LogError(_Log + "_TrainingCardsData is null, id=" + TrainingServerCardID);
            return INVALID_TRAIN_PAY;
        }

        //取得訓練的卡片資訊
        CardLVExpTemplate _CardLVExpTemplate = QuamezoHelper.GetCardLVExpTemplate(_TrainingCardsData.LvType, _TrainingCardsData.CardLv);
        if (_CardLVExpTemplate == null)
        {					
            Debug.LogError(_Log + "_CardLVExpTemplate is null, lvtype=" + _TrainingCardsData.LvType + ", lv="  + _TrainingCardsData.CardLv);
            return INVALID_TRAIN_PAY;
        }

        //基礎貨幣
        int RequireCoin = (int)_CardLVExpTemplate.RequireCoin;

        List<LoungeItemTemplate> _LoungeItemTemplate = m_BraveLobbyUI.GetCheckCardsByLounge();

        // An empty selection costs nothing, and the template lookups above still have to succeed
        // before this is reached.
        if (_LoungeItemTemplate.Count == 0)
        {
            return 0;
        }

        int _CoinValue = 0;

        //將所有的選擇卡片透過基礎貨幣算出,修練的貨幣
        for (int i = 0; i < _LoungeItemTemplate.Count; ++i)
        {
            // Any null item or missing CardsData makes the whole price invalid rather than
            // skipping that card.
            LoungeItemTemplate TrainingCard = _LoungeItemTemplate[i];
            if (TrainingCard == null)
            {
                Debug.LogError(_Log + "_LoungeItemTemplate is null, i=" + i);
                return INVALID_TRAIN_PAY;
            }

            CardsData _CardsData = TrainingCard.m_CardsData;
            if (_CardsData == null)
            {
                Debug.LogError(_Log + "_CardsData is null, i=" + i);
                return INVALID_TRAIN_PAY;
            }

            //貨幣 = 基礎貨幣 * (1 + (等級 * 0.01))
            float AddValue = RequireCoin * (1+(_CardsData.CardLv * 0.01f));

            // Each card is rounded up separately before summing; with a base of 150, a level 7
            // card gives 150 × 1.07 = 160.5, rounded to 161, and a level 0 card gives 150, so the
            // two together cost 311.
            _CoinValue += (int)Math.Ceiling(AddValue);
        }

        return _CoinValue;
    }

    /// <summary>
    /// 試算該卡片目前吃掉的卡片data後的等級結果
    /// </summary>
    /// <param name="TargetCardUID"></param>
    /// <param name="NextLvType"></param>
    /// <param name="NextCardLv"></param>
    /// <returns></returns>
    private bool GetLvTypeAndCardLv(int TargetCardUID, out int NextLvType, out int NextCardLv)
    {
        string _Log = "BraveLobbyTrainingUI:GetLvTypeAndCardLv:";

        // The outputs are zeroed first so every false return leaves them at 0.
        NextLvType = 0;
        NextCardLv = 0;

        //取得卡片的EXP做總合
        CardsData _TargetCardsData = GameClient.GetGameClient().FindCardsData(TargetCardUID);
        if (_TargetCardsData == null)
        {
            Debug.LogError(_Log + "_CardsData is null, id=" + TargetCardUID);
            return false;
        }
        //目標卡片總經驗值
        int _TargetTotalCardExp = QuamezoHelper.GetCardTotalExp(_TargetCardsData.LvType, _TargetCardsData.CardLv, _TargetCardsData.CardExp);

        //取出前端UI吃掉的卡片總經驗值
        int _CheckCardTotalExp = m_BraveLobbyUI.GetLoungeCardExp(TargetCardUID);

        //算術結果經驗值
        int _LoungeAddExp = _TargetTotalCardExp + _CheckCardTotalExp;

        //取得剛剛算好的結果經驗, 會對應到最後是什麼CardLVExp
        CardLVExpTemplate _CardLVExpTemplate = QuamezoHelper.GetCardLVExpTemplateByExp(_LoungeAddExp);
        // The template is chosen by summed exp alone, e.g. a target holding 900 total exp plus 300
        // from the selection looks up 1200.
        if (_CardLVExpTemplate == null)
        {
            Debug.LogError(_Log + "_CardLVExpTemplate is null, exp=" + _LoungeAddExp);
            return false;
        }

        //給後面使用
        QuamezoHelper.GetLvTypeAndCardLv(_CardLVExpTemplate, out NextLvType, out NextCardLv);

        if (m_IsShowLog)
        {
            Debug.Log(_Log + "after CardLVExp ID:" + _CardLVExpTemplate.ID);
        }

        //如果升等後的層級與原本不同，就以原本層級的最高等級為上限
        if (NextLvType != _TargetCardsData.LvType)
        {
            // When the summed exp lands in another level type, the preview is held at the original
            // type's MaxLv and CARD_LVMAX is shown. UpdateInfoUI calls this on every refresh, so
            // the box appears again on each refresh while the selection overshoots.
            LVTypeTemplate _LVTypeTemplate = TableManager.GetLVTypeTemplate((uint)_TargetCardsData.LvType);
            if (_LVTypeTemplate == null)
            {
                Debug.LogError(_Log + "_LVTypeTemplate is null, id=" + _TargetCardsData.LvType);
                return false;
            }

            // Level type is reset to the original so the later stat lookup stays within the same
            // type's table.
            NextLvType = _TargetCardsData.LvType;
            NextCardLv = (int)_LVTypeTemplate.MaxLv;

            Main.GetInstance().ShowStringTableMessageBox("CARD_LVMAX");
        }

        if (m_IsShowLog)
        {
            Debug.Log(_Log + "NextLvType:" + NextLvType + ", NextCardLv:" + NextCardLv + ", AddExp:" + _CheckCardTotalExp + ", CardExp:" + _TargetTotalCardExp);
        }

        return true;
    }

    /// <summary>
    /// 更換卡片素材，這個函數在更改貼上卡片時會被呼叫
    /// </summary>
    /// <param name="ServerSortIndex"></param>
    /// <param name="F_CardsData"></param>
    private void UpdateCard(int ServerSortIndex, CardsData F_CardsData)
    {
        string _Log = "BraveLobbyTrainingUI:UpdateCard:";

        Dictionary<int, LoungeItemTemplate> _Map = m_TrainingItemMap;

        // Keys run 0..n-1, so an index at or above the item count can't exist and is logged as an
        // error.
        if (_Map.Count <= ServerSortIndex)
        {
            Debug.LogError("_Map.Count <= ServerSortIndex , _Map.Count:" + _Map.Count + ", ServerSortIndex:" + ServerSortIndex);
            return;
        }

        // A missing key inside that range is only written with Debug.Log, not as an error, and the
        // card is skipped.
        if (!_Map.ContainsKey(ServerSortIndex))
        {
            Debug.Log(", ServerSortIndex:" + ServerSortIndex);
            return;
        }

        //取得修練參加吃的卡片UI
        LoungeItemTemplate _ItemTemplate = _Map[ServerSortIndex];
        // A null item is skipped; otherwise it is redrawn with its index, its card data and the
        // target id.
        if (_ItemTemplate == null)
        {
            Debug.LogError(_Log + "_ItemTemplate is null");
            return;
        }

        // 修練審核UI: 架上UI
        _ItemTemplate.OnShowLoungeItemTemplateUIByTraining(ServerSortIndex, F_CardsData, m_TrainingServerCardID);
    }
    #endregion
}
