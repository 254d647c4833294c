/*
 * Renders one card slot in a card list, filling sprites and labels from a server card record and
 * its CardNPCTemplate table row. Callers pick one of three public entry points (fight, lounge,
 * training), and each funnels into a private OnShowLoungeItemTemplateUI. That method stores the
 * mode and card, resolves the template, and hands off to ReflashUI, which draws the shared card
 * art and then runs a per-mode switch for the mode-specific widgets. A null card or card id 0
 * falls back to DefaultUI, which hides everything and disables the checkbox and the long-press
 * handler. In lounge mode, SetFadeUISpriteColor reads team membership and the active lobby screen
 * from the LobbyStage singleton, so that lobby state must exist when it runs.
 */
using UnityEngine;
using System;
using LitJson;
using EntityLibrary;

public class LoungeItemTemplate : QuamezoItemUI
{
    public const string LOG_SCOPE = "LoungeItemTemplate:";

    /// <summary>
    /// Static switch shared by every instance; when true, the entry points log their scope string
    /// to the console.
    /// </summary>
    static bool m_IsShowLog = false;

    //指向地址
    public CardNPCTemplate m_CardNPCTemplate;
    /// <summary>
    /// Server-side record of the shown card; CheckData requires both it and m_CardNPCTemplate to be
    /// non-null.
    /// </summary>
    public APIResult.CardsData m_CardsData;

    /// <summary>
    /// Selects which branch of ReflashUI's final switch runs; it is set once per show call.
    /// </summary>
    private enum Mode
    {
        EM_LOUNGE_MODE,
        EM_TRANING_MODE,
        EM_FIGHT_MODE,
    }

    private Mode m_Mode;

    /// <summary>
    /// Copied from m_CardsData.Id on each show that resolves a template; it is used for the team
    /// lookup and the level text.
    /// </summary>
    public int m_ServerCardID;
    [HideInInspector]
    public int m_ServerSortIndex;
    /// <summary>
    /// Server id of the card being trained, only meaningful in training mode, where ReflashUI looks
    /// it up again through GameClient.
    /// </summary>
    private int m_TrainingServerCardID;

    /// <summary>
    /// Applied as the local scale of the small portrait on every refresh.
    /// </summary>
    private Vector3 m_SmallCradBraveScale = new Vector3(0.9f, 0.9f, 0.9f);

    //Team
    private Color DefaultColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
    /// <summary>
    /// Team tints are given as 0–255 channel values divided by 255; for example, 249/255 ≈ 0.976
    /// for the red channel here.
    /// </summary>
    private Color HitTeamColor = new Color(249.0f / 255.0f, 80.0f / 255.0f, 80.0f / 255.0f, 1.0f);
    private Color DefensiveTeamColor = new Color(71.0f / 255.0f, 179.0f / 255.0f, 252.0f / 255.0f, 1.0f);
    private Color CrusadersTeamColor = new Color(252.0f / 255.0f, 225.0f / 255.0f, 66.0f / 255.0f, 1.0f);
    /// <summary>
    /// Grey tint applied when a card outside every team has reached its template's LvTypeMax.
    /// </summary>
    private Color StarFullColor = new Color(87.0f / 255.0f, 87.0f / 255.0f, 87.0f / 255.0f, 1.0f);

    /// <summary>
    /// Looked up once in InitByAwake on the same GameObject; its enabled flag decides whether
    /// OnClick plays the click sound.
    /// </summary>
    LongPressButtonEventDelegate m_LongPressButtonEventDelegate;

    //显示或者隐藏UI相关
    public ABAtlasRenderer m_SmallCradBraveABAtlasRenderer;
    public UISprite m_BraveTypeUISprite;
    public UILabel m_BraveLvUILabel;
    public UISprite m_LockUISprite;

    public UISprite m_GradeUpLeftBGUISprite;
    public UISprite m_GradeUpRightBGUISprite;
    public UISprite m_GradeDownBGUISprite;
    public UISprite m_BGUISprite;

    public GameObject m_LoungeMode;
    public GameObject m_TrainingMode;
    public UIToggle m_CheckBoxUIToggle;

    public UILabel m_TeamNameUILabel;
    public UILabel m_OtherNameUILabel;
    public UISprite m_FadeUISprite;

    public UIButton m_CancelUIButton;

    public UILabel m_ExpUILabel;
    public GameObject m_FX;

    void Start()
    {
    }

    void OnEnable()
    {
        // Re-assigns the current sprite name to itself so the renderer's setter runs again
        // whenever the object is re-enabled; this is skipped while no sprite name has been set.
        if (m_SmallCradBraveABAtlasRenderer.SpriteName != string.Empty)
        {
            m_SmallCradBraveABAtlasRenderer.SpriteName = m_SmallCradBraveABAtlasRenderer.SpriteName;
        }
    }

    /////////////////////////////////程式區//////////////////////////////////////
    public override void InitByAwake()
    {
        // Resolves the component only the first time; later calls keep the cached reference.
        if (m_LongPressButtonEventDelegate == null)
        {
            m_LongPressButtonEventDelegate = gameObject.GetComponent<LongPressButtonEventDelegate>();
            if (m_LongPressButtonEventDelegate)
            {
                SetEnabledLongPressButtonEventDelegate(false);
            }
        }

        // Lets the toggle be cleared even inside a group, then starts it unchecked and disabled.
        if (m_CheckBoxUIToggle)
        {
            SetCheckBoxOptionCanBeNone(true);
            SetEnabledCheckBoxUI(false);
        }
    }

    public override bool CheckGameObject()
    {
        //Check UIButton Or UISprite Or UILabel 
        string CurScope = LOG_SCOPE;

        if (m_IsShowLog)
        {
            Debug.Log(CurScope);
        }

        if (!m_SmallCradBraveABAtlasRenderer || !m_BraveTypeUISprite || !m_BraveLvUILabel || !m_LockUISprite
            || !m_GradeUpLeftBGUISprite || !m_GradeUpRightBGUISprite || !m_GradeDownBGUISprite || !m_BGUISprite
            || !m_LoungeMode || !m_CheckBoxUIToggle || !m_TeamNameUILabel
            || !m_TrainingMode || !m_CancelUIButton || !m_ExpUILabel)
        {
            Debug.LogError(CurScope + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }
    public override bool CheckData()
    {
        //Check Data
        string CurScope = LOG_SCOPE;

        if (m_IsShowLog)
        {
            Debug.Log(CurScope);
        }

        // Both the server record and its resolved template must be present before the slot can
        // draw.
        if (m_CardNPCTemplate == null || m_CardsData == null)
        {
            Debug.LogError(CurScope + "Data == null");
            return false;
        }

        return true;
    }
    public override void DefaultUI()
    {
        string CurScope = LOG_SCOPE;

        if (m_IsShowLog)
        {
            Debug.Log(CurScope);
        }

        // Aborts the reset when any widget is missing, since every following line dereferences
        // one.
        if (!CheckGameObject())
        {
            return;
        }

        // Disabling the toggle also unchecks it, so a cleared slot never reads as selected.
        if (m_CheckBoxUIToggle)
        {
            SetEnabledCheckBoxUI(false);
        }

        if (m_LongPressButtonEventDelegate)
        {
            SetEnabledLongPressButtonEventDelegate(false);
        }

        m_SmallCradBraveABAtlasRenderer.gameObject.SetActive(false);
        m_BraveTypeUISprite.gameObject.SetActive(false);

        m_GradeUpLeftBGUISprite.gameObject.SetActive(false);
        m_GradeUpRightBGUISprite.gameObject.SetActive(false);
        m_GradeDownBGUISprite.gameObject.SetActive(false);
        // Background for an empty slot; ReflashUI swaps it to "CardTable02" once a card is drawn.
        m_BGUISprite.spriteName = "Card21";

        m_BraveLvUILabel.gameObject.SetActive(false);
        m_LockUISprite.gameObject.SetActive(false);
        m_LoungeMode.SetActive(false);
        m_TrainingMode.SetActive(false);
    }

    public override void DefaultParameter()
    {
    }

    /// <summary>
    /// Builds a temporary CardsData from only the template id, level and grade, so fight mode can
    /// show a card without a server record. Sort index and training id are passed as 0, and Id is
    /// left unset.
    /// </summary>
    public void OnShowLoungeItemTemplateUIByFight(uint CardNPCTemplateID, int CardLV, int LvType)
    {
        APIResult.CardsData CardsData = new APIResult.CardsData();
        CardsData.CardId = (int)CardNPCTemplateID;
        CardsData.CardLv = CardLV;
        CardsData.LvType = LvType;

        OnShowLoungeItemTemplateUI(0, CardsData, Mode.EM_FIGHT_MODE, 0);
    }
    public void OnShowLoungeItemTemplateUIByLounge(int ServerSortIndex, APIResult.CardsData F_CardsData)
    {
        OnShowLoungeItemTemplateUI(ServerSortIndex, F_CardsData, Mode.EM_LOUNGE_MODE, 0);
    }
    public void OnShowLoungeItemTemplateUIByTraining(int ServerSortIndex, APIResult.CardsData F_CardsData, int TrainingServerCardID)
    {
        OnShowLoungeItemTemplateUI(ServerSortIndex, F_CardsData, Mode.EM_TRANING_MODE, TrainingServerCardID);
    }

    /// <summary>
    /// Shared entry for all three modes: it stores the state, resolves the template, checks the
    /// training card, and then calls the parameterless overload.
    /// </summary>
    void OnShowLoungeItemTemplateUI(int ServerSortIndex, APIResult.CardsData F_CardsData, Mode F_Mode, int TrainingServerCardID)
    {
        string CurScope = LOG_SCOPE + "OnShowLoungeItemTemplateUI, Index:" + ServerSortIndex + ", TrainingServerCardID:" + TrainingServerCardID;

        if (m_IsShowLog)
        {
            Debug.Log(CurScope + "Index:" + ServerSortIndex);
        }


        //资料储存
        m_Mode = F_Mode;
        // These values are stored before the null checks, so even a rejected call updates mode,
        // index and card.
        m_ServerSortIndex = ServerSortIndex;
        m_CardsData = F_CardsData;

        if (m_CardsData == null)
        {
            Debug.LogError(CurScope + "m_CardsData == null");
            DefaultUI();
            return;
        }

        // Card id 0 marks an empty slot; the visuals are reset without logging an error.
        if (m_CardsData.CardId == 0)
        {
            DefaultUI();
            return;
        }

        // Template lookup by card id. On a miss the method logs and returns, and the widgets stay
        // as they were.
        m_CardNPCTemplate = TableManager.GetCardNPCTemplate((uint)m_CardsData.CardId);

        if (m_CardNPCTemplate == null)
        {
            Debug.LogError(CurScope + "m_CardNPCTemplate is null, ID=" + m_CardsData.CardId);
            return;
        }

        m_ServerCardID = m_CardsData.Id;
        m_TrainingServerCardID = TrainingServerCardID;

        // Training mode needs the card being trained to exist in the client's card list; otherwise
        // the slot is reset.
        if (m_Mode == Mode.EM_TRANING_MODE)
        {
            APIResult.CardsData TrainingServerCardsData = GameClient.GetGameClient().FindCardsData(TrainingServerCardID);
            if (m_Mode == Mode.EM_TRANING_MODE && TrainingServerCardsData == null)
            {
                Debug.LogError(CurScope + "Training CardsData == null");
                DefaultUI();
                return;
            }
        }


        OnShowLoungeItemTemplateUI();
    }

    private void OnShowLoungeItemTemplateUI()
    {
        // IsCheckSuccess comes from the base class; any failure stops before ReflashUI touches a
        // widget.
        if (!IsCheckSuccess(true))
        {
            return;
        }

        ReflashUI();
    }

    private void OnClick()
    {
        // With a long-press handler present and enabled, a click plays no sound here.
        if (!m_LongPressButtonEventDelegate || !m_LongPressButtonEventDelegate.enabled)
        {
            SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BTN_CLICK);
        }
    }

    public bool GetCheckBoxValue()
    {
        // Returns false when no toggle is assigned.
        if (m_CheckBoxUIToggle)
        {
            return m_CheckBoxUIToggle.value;
        }

        return false;
    }

    public void SetCheckBoxValue(bool Value)
    {
        if (m_CheckBoxUIToggle)
        {
            m_CheckBoxUIToggle.value = Value;
        }
    }

    public void SetCheckBoxGroup(int Group)
    {
        if (m_CheckBoxUIToggle)
        {
            m_CheckBoxUIToggle.group = Group;
        }
    }

    public void SetCheckBoxOptionCanBeNone(bool Value)
    {
        if (m_CheckBoxUIToggle)
        {
            m_CheckBoxUIToggle.optionCanBeNone = Value;
        }
    }

    public void SetEnabledCheckBoxUI(bool Enabled)
    {
        if (m_CheckBoxUIToggle)
        {
            // Clears the check before disabling, so a disabled toggle is always left unchecked.
            if (!Enabled)
            {
                SetCheckBoxValue(false);
            }

            m_CheckBoxUIToggle.enabled = Enabled;
        }
    }

    public bool IsEnabledCheckBoxUI()
    {
        if (m_CheckBoxUIToggle)
        {
            return m_CheckBoxUIToggle.enabled;
        }

        return false;
    }

    public void SetEnabledLongPressButtonEventDelegate(bool Enabled)
    {
        // Ignored when InitByAwake found no long-press component.
        if (m_LongPressButtonEventDelegate && m_LongPressButtonEventDelegate != null)
        {
            m_LongPressButtonEventDelegate.enabled = Enabled;
        }
    }

    /// <summary>
    /// Tints the fade overlay by team and writes the status label, reading team membership and the
    /// active lobby screen from LobbyStage. A team tint takes priority over the max-grade grey, and
    /// activity texts set later replace the max-grade text.
    /// </summary>
    public void SetFadeUISpriteColor()
    {
        APIResult.CardsData CardsData = m_CardsData;

        m_OtherNameUILabel.text = string.Empty;

        BraveLobbyUI.ETeamType ETeamType = BraveLobbyUI.ETeamType.ET_LOUNGE;

        // The bool result is discarded; only the out team type is used, and it overwrites the
        // ET_LOUNGE initial value.
        LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI.IsServerIDRepeatInTeam(m_ServerCardID, out ETeamType);

        //Team
        switch (ETeamType)
        {
            case BraveLobbyUI.ETeamType.ET_HIT_TEAM:
                {
                    m_FadeUISprite.color = HitTeamColor;
                    break;
                }
            case BraveLobbyUI.ETeamType.ET_DEFENSIVE_TEAM:
                {
                    m_FadeUISprite.color = DefensiveTeamColor;
                    break;
                }
            case BraveLobbyUI.ETeamType.ET_CRUSADERS_TEAM:
                {
                    m_FadeUISprite.color = CrusadersTeamColor;
                    break;
                }
            default:
                {
                    // Reached only when the card is in none of the three teams. It shows the grey
                    // tint and the max text when LvType equals LvTypeMax (for example 5 against
                    // 5); otherwise the overlay is transparent.
                    if (CardsData.LvType == m_CardNPCTemplate.LvTypeMax)
                    {
                        m_OtherNameUILabel.text = StringTranslator.GetText("Word_Card_LvType_Max");
                        m_FadeUISprite.color = StarFullColor;
                    }
                    else
                    {
                        m_FadeUISprite.color = DefaultColor;
                    }
                    break;
                }
        }

        // The checks are chained with else-if, so only the first screen whose selected card id
        // matches this card counts, and its text appears only while the lobby is on that screen.
        if (LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI.m_BraveLobbyTrainingUI.m_TrainingServerCardID == CardsData.Id)
        {
            if (LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI.BraveLobbyStage == BraveLobbyUI.EBraveLobbyModeStage.EM_TRAINING)
            {
                m_OtherNameUILabel.text = StringTranslator.GetText("Word_Card_Train");
            }
        }
        else if (LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI.m_BraveLobbyEvolutionUI.m_EvolutionServerCardID == CardsData.Id)
        {
            if (LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI.BraveLobbyStage == BraveLobbyUI.EBraveLobbyModeStage.EM_EVOLUTION)
            {
                m_OtherNameUILabel.text = StringTranslator.GetText("Word_Card_Evolution");
            }

        }
        else if (LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI.m_BraveLobbySkillLearningUI.m_SkillLearningServerCardID == CardsData.Id)
        {

            // Unlike the other screens, a skill-learning match outside that stage clears the
            // label, which removes any max-grade text set above.
            if (LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI.BraveLobbyStage == BraveLobbyUI.EBraveLobbyModeStage.EM_SKILL_LEARNING)
            {
                m_OtherNameUILabel.text = StringTranslator.GetText("Word_Card_Learn");
            }
            else
            {
                m_OtherNameUILabel.text = string.Empty;
            }

        }
        else if (LobbyStage.GetInstance().m_EquipmentServerCardID == CardsData.Id)
        {

            if (LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI.BraveLobbyStage == BraveLobbyUI.EBraveLobbyModeStage.EM_EQUIPMENT)
            {
                m_OtherNameUILabel.text = StringTranslator.GetText("Word_Card_Equipment");
            }

        }
        else
        {
            //No Event
            if (m_CardNPCTemplate.Type == 999)
            {
                // Type 999 cards that no screen targets end with an empty label, which drops any
                // max-grade text.
                m_OtherNameUILabel.text = string.Empty;
            }
        }
    }

    //ReflashUI
    private void ReflashUI()
    {
        string CurScope = LOG_SCOPE;


        //设置底图
        m_BGUISprite.spriteName = "CardTable02";

        //BraveType        
        m_SmallCradBraveABAtlasRenderer.gameObject.SetActive(true);
        m_SmallCradBraveABAtlasRenderer.gameObject.transform.localScale = m_SmallCradBraveScale;
        // The portrait name derives from the card id; if no atlas holds it, the id-0 portrait name
        // and its atlas are used instead.
        string SmallCardBraveName = QuamezoHelper.GetSmallCardBraveName((uint)m_CardsData.CardId);

        string CurAtlasName = Main.GetInstance().m_ABAtlasData.GetAtlasName(SmallCardBraveName);

        if (CurAtlasName == string.Empty)
        {
            SmallCardBraveName = QuamezoHelper.GetSmallCardBraveName(0);
            CurAtlasName = Main.GetInstance().m_ABAtlasData.GetAtlasName(SmallCardBraveName);
        }

        m_SmallCradBraveABAtlasRenderer.AtlasName = CurAtlasName;
        m_SmallCradBraveABAtlasRenderer.SpriteName = SmallCardBraveName;

        //BraveTypeBGFrame
        m_BraveTypeUISprite.gameObject.SetActive(true);
        // Frame colour follows the template Type. Type 999 uses its leader flag instead, tested in
        // the order STR, INT, AGI, with the INT flag mapped to the VIT frame; with none of these
        // flags the frame is hidden.
        if (m_CardNPCTemplate.Type != 999)
        {
            UIHelper.ChangePicAndMakePixelPerfect(m_BraveTypeUISprite, BraveSystem.GetInstance().GetBraveBGFrameColorPic(m_CardNPCTemplate.Type), true);
        }
        else if ((m_CardNPCTemplate.Flags & (uint)QuamezoDatabaseDefine.QuamezoDatabaseCardFlagType.ECFT_LEADER_STR) != 0)
        {
            UIHelper.ChangePicAndMakePixelPerfect(m_BraveTypeUISprite, BraveSystem.GetInstance().GetBraveBGFrameColorPic((uint)ECardTypeIndex.ECTI_STR), true);
        }
        else if ((m_CardNPCTemplate.Flags & (uint)QuamezoDatabaseDefine.QuamezoDatabaseCardFlagType.ECFT_LEADER_INT) != 0)
        {
            UIHelper.ChangePicAndMakePixelPerfect(m_BraveTypeUISprite, BraveSystem.GetInstance().GetBraveBGFrameColorPic((uint)ECardTypeIndex.ECTI_VIT), true);
        }
        else if ((m_CardNPCTemplate.Flags & (uint)QuamezoDatabaseDefine.QuamezoDatabaseCardFlagType.ECFT_LEADER_AGI) != 0)
        {
            UIHelper.ChangePicAndMakePixelPerfect(m_BraveTypeUISprite, BraveSystem.GetInstance().GetBraveBGFrameColorPic((uint)ECardTypeIndex.ECTI_AGI), true);
        }
        else
        {
            m_BraveTypeUISprite.gameObject.SetActive(false);
        }

        //BraveTypeBG        
        m_GradeUpLeftBGUISprite.gameObject.SetActive(false);
        m_GradeUpRightBGUISprite.gameObject.SetActive(false);
        m_GradeDownBGUISprite.gameObject.SetActive(false);


        // An empty string means the grade has no decoration. Otherwise the upper-left sprite shows
        // it, and grade SS also puts the same picture on the upper-right and bottom sprites.
        string sResult = BraveSystem.GetInstance().GetBraveBGFramePic((ECardGrade)m_CardsData.LvType, false);

        if (sResult != string.Empty)
        {
            m_GradeUpLeftBGUISprite.gameObject.SetActive(true);
            UIHelper.ChangePicAndMakePixelPerfect(m_GradeUpLeftBGUISprite, sResult, true);

            if (m_CardsData.LvType == (int)ECardGrade.ECG_SS)
            {
                m_GradeUpRightBGUISprite.gameObject.SetActive(true);
                m_GradeDownBGUISprite.gameObject.SetActive(true);
                UIHelper.ChangePicAndMakePixelPerfect(m_GradeUpRightBGUISprite, sResult, true);
                UIHelper.ChangePicAndMakePixelPerfect(m_GradeDownBGUISprite, sResult, true);
            }
        }

        //LockUISprite        
        if (m_CardsData.ProtectFlag == 1)
        {
            // A ProtectFlag of 1 shows the lock; any other value hides it.
            m_LockUISprite.gameObject.SetActive(true);
        }
        else
        {
            m_LockUISprite.gameObject.SetActive(false);
        }

        // Mode-specific part; it runs after the shared art, so an early return here leaves the
        // portrait and frames drawn.
        switch (m_Mode)
        {
            case Mode.EM_LOUNGE_MODE:
                {
                    m_TrainingMode.SetActive(false);
                    m_LoungeMode.SetActive(true);

                    // Cleared before appending, so the label holds only the team name, and only
                    // when the card is in a team.
                    m_TeamNameUILabel.text = string.Empty;

                    BraveLobbyUI.ETeamType ETeamType = BraveLobbyUI.ETeamType.ET_LOUNGE;

                    if (LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI.IsServerIDRepeatInTeam(m_ServerCardID, out ETeamType))
                    {
                        m_TeamNameUILabel.gameObject.SetActive(true);
                        m_TeamNameUILabel.text += BraveLobbyUI.GetTeamName(ETeamType);
                    }
                    else
                    {
                        m_TeamNameUILabel.gameObject.SetActive(false);
                    }

                    // Runs after the team label is set; it also writes m_OtherNameUILabel and the
                    // fade tint.
                    SetFadeUISpriteColor();

                    m_BraveLvUILabel.gameObject.SetActive(true);
                    break;
                }
            case Mode.EM_TRANING_MODE:
                {
                    //Training
                    m_LoungeMode.SetActive(false);
                    m_TrainingMode.SetActive(true);

                    // Training slots never expose the checkbox, and the Cancel button is always
                    // shown.
                    SetEnabledCheckBoxUI(false);
                    m_CancelUIButton.gameObject.SetActive(true);

                    // Looks up the trained card again rather than reusing the one checked in the
                    // show call. A miss logs and stops before the exp and level widgets are
                    // updated.
                    APIResult.CardsData _CardsData = GameClient.GetGameClient().FindCardsData(m_TrainingServerCardID);

                    if (_CardsData == null)
                    {
                        Debug.LogError(CurScope + "_CardsData is null, id=" + m_TrainingServerCardID);
                        return;
                    }

                    CardNPCTemplate _TrainingServerCardNPCTemplate = TableManager.GetCardNPCTemplate((uint)_CardsData.CardId);

                    if (_TrainingServerCardNPCTemplate == null)
                    {
                        Debug.LogError(CurScope + "_TrainingServerCardNPCTemplate is null, id=" + _CardsData.CardId);
                        return;
                    }

                    m_ExpUILabel.gameObject.SetActive(false);
                    // The exp label appears when both cards share a Type, or when this card is
                    // Type 999 and its leader flag matches the trained card's type (STR→STR,
                    // AGI→AGI, INT→VIT).
                    if (_TrainingServerCardNPCTemplate.Type == m_CardNPCTemplate.Type)
                    {
                        m_ExpUILabel.gameObject.SetActive(true);
                    }
                    else if (m_CardNPCTemplate.Type == 999)
                    {
                        if ((m_CardNPCTemplate.Flags & (uint)QuamezoDatabaseDefine.QuamezoDatabaseCardFlagType.ECFT_LEADER_STR) != 0
                            && _TrainingServerCardNPCTemplate.Type == (uint)ECardTypeIndex.ECTI_STR)
                        {
                            m_ExpUILabel.gameObject.SetActive(true);
                        }
                        else if ((m_CardNPCTemplate.Flags & (uint)QuamezoDatabaseDefine.QuamezoDatabaseCardFlagType.ECFT_LEADER_AGI) != 0
                            && _TrainingServerCardNPCTemplate.Type == (uint)ECardTypeIndex.ECTI_AGI)
                        {
                            m_ExpUILabel.gameObject.SetActive(true);
                        }
                        else if ((m_CardNPCTemplate.Flags & (uint)QuamezoDatabaseDefine.QuamezoDatabaseCardFlagType.ECFT_LEADER_INT) != 0
                            && _TrainingServerCardNPCTemplate.Type == (uint)ECardTypeIndex.ECTI_VIT)
                        {
                            m_ExpUILabel.gameObject.SetActive(true);
                        }

                    }

                    m_BraveLvUILabel.gameObject.SetActive(true);
                    // Level text is built from the server card id and its CardLv.
                    m_BraveLvUILabel.text = QuamezoHelper.GetCardLvString(m_ServerCardID, m_CardsData.CardLv);

                    // The fade overlay is hidden in training; the null test is needed because
                    // CheckGameObject does not require this sprite.
                    if (m_FadeUISprite)
                    {
                        m_FadeUISprite.gameObject.SetActive(false);
                    }
                    break;
                }
            case Mode.EM_FIGHT_MODE:
                {
                    m_TrainingMode.SetActive(false);
                    m_LoungeMode.SetActive(false);
                    SetEnabledCheckBoxUI(false);

                    m_BraveLvUILabel.gameObject.SetActive(true);
                    // Fight mode keeps the level label active but empty.
                    m_BraveLvUILabel.text = string.Empty;
                    break;
                }
            default:
                {
                    // Reached only for a value outside the three declared modes.
                    Debug.LogError("out of range");
                    break;
                }
        }


    }
}
