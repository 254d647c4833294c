/*
 * Draws one card slot in a list: the half-card art, the type frame, stars, level, name, grade
 * badge with its backing sprites, the weapon icon and a lock indicator, plus an optional check box
 * and long-press handler. Callers fill it through an OnShowTeamItemTemplateUI entry point or
 * OnShowTeamItemTemplateUIByFight, which turn server card data or fight values into one private
 * overload that stores them in fields and then redraws through ReflashUI. A zero card or NPC id
 * instead resets the slot through DefaultParameter and DefaultUI. The lock button sends a protect
 * request whose callbacks, named by string, flip the stored lock state only on a success result.
 * m_Type, set by the show calls, decides whether the check box is usable and whether the lock and
 * weapon icon are redrawn.
 */
using UnityEngine;
using System.Collections.Generic;
using EntityLibrary;
using LitJson;

public class TeamItemTemplate : QuamezoItemUI
{
	public const string LOG_SCOPE = "TeamItemTemplate:";
	
	private const string CardProtectAPIFunctionName = "OnCardProtectAPI";
	/// <summary>
	/// These strings must match the OnCardProtectAPISuccess and OnCardProtectAPIFail method names
	/// below, because the request refers to its callbacks only by name; renaming either method
	/// breaks the reply.
	/// </summary>
	private const string CardProtectAPISuccessFunctionName = "OnCardProtectAPISuccess";
    private const string CardProtectAPIFailFunctionName = "OnCardProtectAPIFail";

	/// <summary>
	/// Display mode of the slot. ET_TEAM is the only mode that enables the check box and lets the
	/// fade cover follow it. ET_CRAD_INFO skips the weapon icon refresh and is the only mode that
	/// redraws the lock indicator. OnShowTeamItemTemplateUIByFight always uses ET_FIGHT.
	/// </summary>
	public enum EType
	{
		ET_FIGHT,
		ET_TEAM,
		ET_CRAD_INFO,
		ET_EVOLUTION,
		ET_SKILL_LEARNING
	};
	
	private EType m_Type = EType.ET_FIGHT;
	/// <summary>
	/// Local copy of the protect state. It is set from ProtectFlag == 1 when shown and inverted
	/// after each successful protect request; no state is read back from the response.
	/// </summary>
	private bool m_IsLock = false;
	/// <summary>
	/// Table row for the shown card. ReflashUI reads its CardID, Type and Name, so it must be
	/// non-null before any redraw.
	/// </summary>
	private CardNPCTemplate m_CardNPCTemplate = null;

	public int m_ServerSortIndex = 0;
	/// <summary>
	/// These display values are kept from the last successful show call, so UpdateUI can redraw
	/// with a new template but the same star, grade, level and weapon.
	/// </summary>
	private uint m_Star = 0;
	private ECardGrade m_Grade = 0;
	private uint m_LV = 0;
	private uint m_WeaponTemplateID = 0;

	public BraveLobbyUI.ETeamType m_TeamType = BraveLobbyUI.ETeamType.ET_HIT_TEAM;
	
	private LongPressButtonEventDelegate m_LongPressButtonEventDelegate;
	
	public GameObject m_Root;
	
	/// <summary>
	/// Server id of the card, sent in protect requests and passed to the level text helpers. It is
	/// 0 for fight slots and after DefaultParameter.
	/// </summary>
	public int m_ServerCardID;
	
	public ABAtlasRenderer m_HalfCradBraveABAtlasRenderer;

    public UISprite m_BraveTypeUISprite;
	
    public UILabel m_BraveLvUILabel;
    public UILabel m_MaxLvUILabel;

    public UILabel m_BraveNameUILabel;
    public UISprite m_WeaponIconUISprite;

	public ABUI2DSpriteRenderer m_GradeABUI2DSpriteRenderer;
	public UISprite m_GradeUpUIBGSprite;
	public UISprite m_GradeDownBGUISprite;
	public GameObject m_GradeSideBGUISprite;
    public UISprite m_BGUISprite;

	//CheckBox
	public UIToggle m_CheckBoxUIToggle;
	
	//FadeUISprite
	public UISprite m_FadeUISprite;

	//LockUISprite
	public UIButton m_LockUISprite;

    public UILabel m_StarLabel;
    public GameObject m_FX;

    /// <summary>
    /// When this list holds exactly eight objects, stars are shown as icons; with any other count
    /// the number goes into m_StarLabel instead.
    /// </summary>
    public List<GameObject> m_StarUIList = new List<GameObject>();

	/// <summary>
	/// These scales are reapplied on every redraw to the half-card art, the weapon icon and the
	/// grade badge.
	/// </summary>
	private Vector3 m_HalfCradBraveScale = new Vector3(1.21f, 1.21f, 1.21f);
	private Vector3 m_WeaponScale = new Vector3(0.7f, 0.7f, 0.7f);
	private Vector3 m_GradeScale = new Vector3(0.3f, 0.3f, 0.3f);
	
	/// <summary>
	/// Local positions for the grade backing sprites. The silver pair is used for grades C and B,
	/// and the gold pair for A through SSS.
	/// </summary>
	private Vector3 m_GradeUpBGUISpriteGoldPos = new Vector3(-81, 93, 0);
	private Vector3 m_GradeUpBGUISpriteSilverPos = new Vector3(-75, 87, 0);
	private Vector3 m_GradeDownBGUISpriteGoldPos = new Vector3(81, -137, 0);
	private Vector3 m_GradeDownBGUISpriteSilverPos = new Vector3(75, -133, 0);

	#region MonoBehaviour
		
	private static bool m_IsShowLog = false;
	
	// Use this for initialization
	void Start()
	{
	}

	/// <summary>
	/// Assigning a renderer its own current sprite name runs the property setter again each time
	/// the object is enabled. Renderers whose name is empty are skipped.
	/// </summary>
	void OnEnable()
	{
		if(m_HalfCradBraveABAtlasRenderer.SpriteName != string.Empty)
        {
			m_HalfCradBraveABAtlasRenderer.SpriteName = m_HalfCradBraveABAtlasRenderer.SpriteName;
        }
		
		if(m_GradeABUI2DSpriteRenderer.SpriteName != string.Empty)
        {
			m_GradeABUI2DSpriteRenderer.SpriteName = m_GradeABUI2DSpriteRenderer.SpriteName;
        }
	}
	
	#endregion

	/// <summary>
	/// Caches the long-press component on the first call and starts it disabled, so that OnClick
	/// plays its sound. The check box may be cleared to none and starts disabled, which also forces
	/// its value to false.
	/// </summary>
	public override void InitByAwake()
	{
		if(m_LongPressButtonEventDelegate == null)
		{
			m_LongPressButtonEventDelegate = gameObject.GetComponent<LongPressButtonEventDelegate>();
			if(m_LongPressButtonEventDelegate)
			{
				SetEnabledLongPressButtonEventDelegate(false);
			}
		}

        if (m_CheckBoxUIToggle)
		{
			SetCheckBoxOptionCanBeNone(true);
			SetEnabledCheckBoxUI(false);
        }
	}
	
	/// <summary>
	/// m_BraveNameUILabel, the check box and the fade sprite are not part of this check; each place
	/// that uses them tests for null first.
	/// </summary>
	public override bool CheckGameObject()
	{
		string strLogScope = LOG_SCOPE;
		
		if(m_IsShowLog)
		{
			Debug.Log(strLogScope);
		}
		
		if(!m_HalfCradBraveABAtlasRenderer ||
			!m_BraveTypeUISprite ||
            !m_StarLabel ||
			!m_BraveLvUILabel ||
            !m_MaxLvUILabel ||
			!m_WeaponIconUISprite ||
			!m_GradeABUI2DSpriteRenderer ||
			!m_GradeSideBGUISprite ||
            !m_BGUISprite)
		{
			Debug.LogError(strLogScope + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Always passes. The NPC id and template are validated in the private show overload instead.
	/// </summary>
	public override bool CheckData()
	{
		string strLogScope = LOG_SCOPE;
		
		if(m_IsShowLog)
		{
			Debug.Log(strLogScope);
		}

		return true;
	}
	
	/// <summary>
	/// Puts the slot in its empty look: every detail hidden, the Card21 background, all star icons
	/// off and, when a lock button exists, the lock dimmed. It returns early if required references
	/// are missing. The check box is enabled only in ET_TEAM mode, so m_Type must be set before
	/// this runs.
	/// </summary>
	public override void DefaultUI()
	{
		
		string strLogScope = LOG_SCOPE;
		
		if(m_IsShowLog)
		{
			Debug.Log(strLogScope);
		}
		
		if(!CheckGameObject())
		{
			return;
		}

        if (m_CheckBoxUIToggle)
		{
			if(m_Type == EType.ET_TEAM)
			{
				SetEnabledCheckBoxUI(true);
			}
			else
			{
				SetEnabledCheckBoxUI(false);
			}
        }

		if(m_LongPressButtonEventDelegate)
		{
			SetEnabledLongPressButtonEventDelegate(false);
		}
		
		m_HalfCradBraveABAtlasRenderer.gameObject.SetActive(false);

        m_BraveTypeUISprite.gameObject.SetActive(false);
		
        m_BraveLvUILabel.gameObject.SetActive(false);
        m_MaxLvUILabel.gameObject.SetActive(false);
        if (m_BraveNameUILabel)
        {
            m_BraveNameUILabel.gameObject.SetActive(false);
        }
        m_WeaponIconUISprite.gameObject.SetActive(false);
        
		m_GradeABUI2DSpriteRenderer.gameObject.SetActive(false);
		m_GradeUpUIBGSprite.gameObject.SetActive(false);
		m_GradeDownBGUISprite.gameObject.SetActive(false);
		m_GradeSideBGUISprite.gameObject.SetActive(false);
		m_BGUISprite.spriteName = "Card21";

		m_StarLabel.gameObject.gameObject.SetActive(false);
		foreach (GameObject StarUI in m_StarUIList)
		{
			StarUI.SetActive(false);
		}
        if (m_LockUISprite)
		{
			IsLock(false);
		}	
	}
	
	/// <summary>
	/// Clears only the card id and the template. Star, grade, level, weapon and lock fields keep
	/// their old values until the next successful show.
	/// </summary>
	public override void DefaultParameter()
	{
        m_ServerCardID = 0;
		
        m_CardNPCTemplate = null;
	}
	
    /// <summary>
    /// Sort index, team type and mode are stored before the null check, so a reset still uses the
    /// new mode for the check box. A card counts as locked when ProtectFlag is 1. Stars are looked
    /// up only for a nonzero Id and are 0 otherwise. Id becomes the server card id and CardId the
    /// NPC id, so a CardId of 0 also resets the slot.
    /// </summary>
    public void OnShowTeamItemTemplateUI(EType Type, APIResult.CardsData F_CardsData, BraveLobbyUI.ETeamType F_Type, int ServerSortIndex)
    {
        string strLogScope = LOG_SCOPE;
        
        if (m_IsShowLog)
        {
            Debug.Log(strLogScope + "Name:" + gameObject.name);
        }

        m_ServerSortIndex = ServerSortIndex;
        m_TeamType = F_Type;
        m_Type = Type;

        if (F_CardsData == null)
        {
            DefaultParameter();
            DefaultUI();
            return;
        }

        bool IsLock = false;
        if (F_CardsData.ProtectFlag == 1)
        {
            IsLock = true;
        }

        uint WeaponTemplateID = 0;
        GameClient.GetGameClient().GetWeaponData(F_CardsData, out WeaponTemplateID);

        uint Star = 0;
        if (F_CardsData.Id != 0)
        {
            Star = QuamezoHelper.GetCardStar(F_CardsData.CardId, F_CardsData.LvType);
        }

        OnShowTeamItemTemplateUI(Type, (uint)F_CardsData.CardId, F_Type, ServerSortIndex, Star, (ECardGrade)F_CardsData.LvType, (uint)F_CardsData.CardLv, WeaponTemplateID, F_CardsData.Id, IsLock);
    }

    /// <summary>
    /// Shows a card with no server record: fight mode, lounge team type, sort index 0, server card
    /// id 0 and unlocked.
    /// </summary>
    public void OnShowTeamItemTemplateUIByFight(uint NpcID, uint Star, ECardGrade Grade, uint LV, uint WeaponTemplateID)
    {
        OnShowTeamItemTemplateUI(EType.ET_FIGHT, NpcID, BraveLobbyUI.ETeamType.ET_LOUNGE, 0, Star, Grade, LV, WeaponTemplateID, 0, false);
    }

    /// <summary>
    /// Common path for both public show calls. NpcID 0 resets the slot. An unknown NpcID logs an
    /// error and returns with m_CardNPCTemplate left null while the other fields and the display
    /// stay as they were. Otherwise every value is stored before IsCheckSuccess, and the redraw
    /// happens only if that check passes.
    /// </summary>
    private void OnShowTeamItemTemplateUI(EType Type, uint NpcID, BraveLobbyUI.ETeamType F_Type, int ServerSortIndex, uint Star, ECardGrade Grade, uint LV, uint WeaponTemplateID, int f_ServerCardID, bool IsLock)
	{
		string strLogScope = LOG_SCOPE;
		
		if(m_IsShowLog)
		{
            Debug.Log(strLogScope + "GameObject Active:" + gameObject.activeInHierarchy +
                ", Type:" + Type + ", NpcID:" + NpcID + ", BraveLobbyUI.ETeamType:" + F_Type + ", ServerSortIndex:" + ServerSortIndex + 
                ", Star:" + Star + ", Grade:" + Grade + ", LV:" + LV + ", WeaponTemplateID:" + WeaponTemplateID + ", ServerCardID:" + f_ServerCardID + ", IsLock:" + IsLock);
		}
		
		if(NpcID == 0)
		{
			DefaultParameter();
			DefaultUI();
			return;
		}

		m_CardNPCTemplate = TableManager.GetCardNPCTemplate(NpcID);
		if(m_CardNPCTemplate == null)
		{
			Debug.LogError(strLogScope + "m_CardNPCTemplate is null, ID=" + NpcID);
			return;
		}
		
		m_Type = Type;
        m_IsLock = IsLock;
        m_TeamType = F_Type;
        m_ServerSortIndex = ServerSortIndex;
        m_Star = Star;
        m_LV = LV;
        m_WeaponTemplateID = WeaponTemplateID;
        m_Grade = Grade;
		m_ServerCardID = f_ServerCardID;
		
		if(!IsCheckSuccess(true))
		{
			return;
		}
		
		ReflashUI();
	}
	
	/// <summary>
	/// The click sound plays only when a long-press component exists and is disabled; with it
	/// enabled or missing, no sound comes from here.
	/// </summary>
	void OnClick()
	{
		if(m_LongPressButtonEventDelegate && !m_LongPressButtonEventDelegate.enabled)
		{
			SoundManager.GetInstance().PlaySound( QuamezoHelper.ESoundType.EST_BTN_CLICK );
		}
	}
	
	/// <summary>
	/// Requests the opposite of the current lock state: an unlocked card sends 1 and a locked one
	/// sends 0. m_IsLock changes only later, in the success callback.
	/// </summary>
	public void OnClickLockUIButton()
	{
		string strLogScope = LOG_SCOPE;

		if(m_IsShowLog)
		{
			Debug.Log(strLogScope);
		}
		
		if(!IsCheckSuccess(true))
		{
			return;
		}

        if (!m_IsLock)
        {
            OnCardProtectAPI(1);
        }
        else
        {
            OnCardProtectAPI(0);
        }
	}

	/// <summary>
	/// Builds a protect request for m_ServerCardID and hands it to the game client. The reply comes
	/// back to this GameObject through the callback names set here.
	/// </summary>
	public void OnCardProtectAPI(int ProtectFlag)
	{
        if (m_IsShowLog)
        {
			Debug.Log(LOG_SCOPE + "OnCardProtectAPI");
        }

		CardProtectWebClientRequest Req = new CardProtectWebClientRequest(m_ServerCardID, ProtectFlag);
		
		Req.TargetGameObject = this.gameObject;
		Req.SuccessCallback = CardProtectAPISuccessFunctionName;
        Req.FailCallback = CardProtectAPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest(Req);
	}
	
	/// <summary>
	/// Result 1 inverts m_IsLock and redraws the indicator, so the flag follows the request that
	/// was sent rather than a value from the response. Any other result shows the error box for
	/// that code, and the lock stays as it was.
	/// </summary>
	public void OnCardProtectAPISuccess(WebClientRequest Req)
	{
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE + "OnCardProtectAPISuccess");
        }

		CardProtectWebClientRequest Reload = (CardProtectWebClientRequest)Req;
        if (Reload.m_Result.Result == 1)
        {
            m_IsLock = !m_IsLock;
            IsLock(m_IsLock);
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, Reload.m_Result.Result);
        }
	}

    /// <summary>
    /// On a transport failure the lock state and display are left unchanged, and only the link
    /// error box is shown.
    /// </summary>
    public void OnCardProtectAPIFail(WebClientRequest Req)
    {
		Debug.LogError(LOG_SCOPE + "OnCardProtectAPIFail");
		Main.GetInstance().ShowLinkErrorMessageBox();
	}

	/// <summary>
	/// Redraws every detail from the stored fields and m_CardNPCTemplate, which must be non-null.
	/// The background starts as CardTable02 and is replaced by CardTable16 for grades S, SS and
	/// SSS.
	/// </summary>
	private void ReflashUI()
	{
		string strLogScope = LOG_SCOPE;
		
		if(m_IsShowLog)
		{
			Debug.Log(strLogScope);
		}

		m_BGUISprite.spriteName = "CardTable02";
		
		m_HalfCradBraveABAtlasRenderer.gameObject.SetActive(true);
		m_HalfCradBraveABAtlasRenderer.gameObject.transform.localScale = m_HalfCradBraveScale;
		
		// If no atlas holds the half-card sprite for this CardID, the small-card sprite for id 0
		// and its atlas are used instead.
		string HalfCardSpriteName = QuamezoHelper.GetHalfCardBraveName(m_CardNPCTemplate.CardID);
        string AtlasName = Main.GetInstance().m_ABAtlasData.GetAtlasName(HalfCardSpriteName);
        if (AtlasName == string.Empty)
        {
            HalfCardSpriteName = QuamezoHelper.GetSmallCardBraveName(0);
            AtlasName = Main.GetInstance().m_ABAtlasData.GetAtlasName(HalfCardSpriteName);
		}
		m_HalfCradBraveABAtlasRenderer.AtlasName = AtlasName;
		m_HalfCradBraveABAtlasRenderer.SpriteName = HalfCardSpriteName;

        m_BraveTypeUISprite.gameObject.SetActive(true);
		UIHelper.ChangePicAndMakePixelPerfect(m_BraveTypeUISprite,
			BraveSystem.GetInstance().GetBraveBGFrameColorPic(m_CardNPCTemplate.Type));

        // Example: m_Star = 3 with eight icons turns on indices 0 to 2 and turns off 3 to 7; any
        // m_Star of 8 or more lights all eight. In this branch m_StarLabel is not touched.
        if (m_StarUIList.Count == 8)
        {
            for (int i = 0; i < 8; ++i)
            {
                if (i < m_Star)
                {
                    m_StarUIList[i].SetActive(true);
                }
                else
                {
                    m_StarUIList[i].SetActive(false);
                }
            }
        }
        else
        {
            m_StarLabel.gameObject.SetActive(true);
            m_StarLabel.text = m_Star.ToString();
        }
        
        m_BraveLvUILabel.gameObject.SetActive(true);
        m_MaxLvUILabel.gameObject.SetActive(true);
        m_BraveLvUILabel.text = QuamezoHelper.GetCardLvString(m_ServerCardID, (int)m_LV);
        m_MaxLvUILabel.text = QuamezoHelper.GetCardMaxLvString(m_ServerCardID, (int)m_LV);
        if (m_BraveNameUILabel)
        {
            m_BraveNameUILabel.gameObject.SetActive(true);
            m_BraveNameUILabel.text = m_CardNPCTemplate.Name;
        }
        
		m_GradeABUI2DSpriteRenderer.gameObject.SetActive(true);
        m_GradeABUI2DSpriteRenderer.gameObject.transform.localScale = m_GradeScale;
		
		m_GradeUpUIBGSprite.gameObject.SetActive(true);
		m_GradeDownBGUISprite.gameObject.SetActive(true);
		// The side backing is off by default and only SSS turns it on. The up and down backings
		// start on, and only D hides them.
		m_GradeSideBGUISprite.SetActive(false);
		switch(m_Grade)
		{
			case ECardGrade.ECG_D:
			{
				m_GradeABUI2DSpriteRenderer.SpriteName = "Forging007";
				m_GradeUpUIBGSprite.gameObject.SetActive(false);
				m_GradeDownBGUISprite.gameObject.SetActive(false);
				
				break;
			}
			case ECardGrade.ECG_C:
			{
				m_GradeABUI2DSpriteRenderer.SpriteName = "Forging008";
				UIHelper.ChangePicAndMakePixelPerfect(m_GradeUpUIBGSprite, "CardTable06");
                m_GradeUpUIBGSprite.gameObject.transform.localPosition = m_GradeUpBGUISpriteSilverPos;
                UIHelper.ChangePicAndMakePixelPerfect(m_GradeDownBGUISprite, "CardTable06");
                m_GradeDownBGUISprite.gameObject.transform.localPosition = m_GradeDownBGUISpriteSilverPos;

                break;
			}
			case ECardGrade.ECG_B:
			{
				m_GradeABUI2DSpriteRenderer.SpriteName = "Forging009";
                UIHelper.ChangePicAndMakePixelPerfect(m_GradeUpUIBGSprite, "CardTable07");
                m_GradeUpUIBGSprite.gameObject.transform.localPosition = m_GradeUpBGUISpriteSilverPos;
                UIHelper.ChangePicAndMakePixelPerfect(m_GradeDownBGUISprite, "CardTable07");
                m_GradeDownBGUISprite.gameObject.transform.localPosition = m_GradeDownBGUISpriteSilverPos;
                break;
            }
			case ECardGrade.ECG_A:
			{
				m_GradeABUI2DSpriteRenderer.SpriteName = "Forging010";
                UIHelper.ChangePicAndMakePixelPerfect(m_GradeUpUIBGSprite, "CardTable08");
                m_GradeUpUIBGSprite.gameObject.transform.localPosition = m_GradeUpBGUISpriteGoldPos;
                UIHelper.ChangePicAndMakePixelPerfect(m_GradeDownBGUISprite, "CardTable08");
                m_GradeDownBGUISprite.gameObject.transform.localPosition = m_GradeDownBGUISpriteGoldPos;

                break;
			}
			case ECardGrade.ECG_S:
			{
				m_GradeABUI2DSpriteRenderer.SpriteName = "Forging011";
                UIHelper.ChangePicAndMakePixelPerfect(m_GradeUpUIBGSprite, "CardTable09");
                m_GradeUpUIBGSprite.gameObject.transform.localPosition = m_GradeUpBGUISpriteGoldPos;
                UIHelper.ChangePicAndMakePixelPerfect(m_GradeDownBGUISprite, "CardTable09");
                m_GradeDownBGUISprite.gameObject.transform.localPosition = m_GradeDownBGUISpriteGoldPos;
				m_BGUISprite.spriteName = "CardTable16";
                break;
            }
            case ECardGrade.ECG_SS:
            {
                m_GradeABUI2DSpriteRenderer.SpriteName = "CardTable14";
                UIHelper.ChangePicAndMakePixelPerfect(m_GradeUpUIBGSprite, "CardTable12");
                m_GradeUpUIBGSprite.gameObject.transform.localPosition = m_GradeUpBGUISpriteGoldPos;
                UIHelper.ChangePicAndMakePixelPerfect(m_GradeDownBGUISprite, "CardTable12");
                m_GradeDownBGUISprite.gameObject.transform.localPosition = m_GradeDownBGUISpriteGoldPos;
                m_BGUISprite.spriteName = "CardTable16";
                break;
            }
            case ECardGrade.ECG_SSS:
            {
                m_GradeABUI2DSpriteRenderer.SpriteName = "CardTable15";
                UIHelper.ChangePicAndMakePixelPerfect(m_GradeUpUIBGSprite, "CardTable11");
                m_GradeUpUIBGSprite.gameObject.transform.localPosition = m_GradeUpBGUISpriteGoldPos;
                UIHelper.ChangePicAndMakePixelPerfect(m_GradeDownBGUISprite, "CardTable11");
                m_GradeDownBGUISprite.gameObject.transform.localPosition = m_GradeDownBGUISpriteGoldPos;
				m_BGUISprite.spriteName = "CardTable16";
				m_GradeSideBGUISprite.SetActive(true);
				break;
            }
			// An unknown grade logs an error and keeps the badge and backing sprites from the
			// previous draw, with the backings active.
			default:
			{
				Debug.LogError("out of range");
				break;
			}
		}

        // In ET_CRAD_INFO mode the weapon icon is left alone, so it keeps its state from the last
        // DefaultUI or redraw. In the other modes a zero weapon id hides it.
        if (m_Type != EType.ET_CRAD_INFO)
        {
            if (m_WeaponTemplateID != 0)
            {
                EWeaponType WType = WeaponSystem.GetInstance().GetEWeaponType(m_WeaponTemplateID);

                m_WeaponIconUISprite.gameObject.SetActive(true);
                UIHelper.ChangePicAndMakePixelPerfect(m_WeaponIconUISprite, WeaponSystem.GetInstance().GetWeaponTypePic(WType));
				m_WeaponIconUISprite.gameObject.transform.localScale = m_WeaponScale;
            }
            else
            {
                m_WeaponIconUISprite.gameObject.SetActive(false);
            }
        }

        // Only card-info mode redraws the lock indicator here; in other modes it keeps whatever
        // alpha it had before.
        if (m_Type == EType.ET_CRAD_INFO)
        {
            IsLock(m_IsLock);
        }
	}

	/// <summary>
	/// Shows the lock state through button opacity only: full white when locked and half alpha when
	/// unlocked. m_LockUISprite must be assigned.
	/// </summary>
	private void IsLock(bool IsLock)
	{
		if (IsLock)
		{
            Color SpriteColor = Color.white;
            SpriteColor.a = 1;
            m_LockUISprite.defaultColor = SpriteColor;
		}
		else
		{
			Color SpriteColor = Color.white;
			SpriteColor.a = 0.5f;
			m_LockUISprite.defaultColor = SpriteColor;
		}
	}

	//CheckBox
	public bool GetCheckBoxValue()
	{
		// Returns false when no check box is assigned.
		if(m_CheckBoxUIToggle)
		{
			return m_CheckBoxUIToggle.value;
		}
		return false;
	}
	
	public void SetCheckBoxValue(bool Value)
	{
		if(m_CheckBoxUIToggle)
		{
			m_CheckBoxUIToggle.value = Value;
		}
	}
	
	public void SetCheckBoxGroup(int Group)
	{
		if(m_CheckBoxUIToggle)
		{
			m_CheckBoxUIToggle.group = Group;
		}
	}
	
	public void SetCheckBoxOptionCanBeNone(bool Value)
	{
		if(m_CheckBoxUIToggle)
		{
			m_CheckBoxUIToggle.optionCanBeNone = Value;
		}
	}
	
	/// <summary>
	/// Swaps in the template and redraws with the stored star, grade, level and weapon values.
	/// IsCheckSuccess is not run on this path.
	/// </summary>
	public void UpdateUI(CardNPCTemplate Msg)
	{
		m_CardNPCTemplate = Msg;
		ReflashUI();
	}
	
	/// <summary>
	/// Disabling clears the value first, so a disabled box never stays checked. In ET_TEAM mode the
	/// fade cover is shown exactly while the box is disabled; in other modes it is always hidden.
	/// </summary>
	public void SetEnabledCheckBoxUI(bool Enabled)
	{
		if(m_CheckBoxUIToggle)
		{
			if(!Enabled)
			{
				SetCheckBoxValue(false);
			}
			
			m_CheckBoxUIToggle.enabled = Enabled;
			if(m_Type == EType.ET_TEAM)
			{
				if(m_FadeUISprite)
				{
					m_FadeUISprite.gameObject.SetActive(!Enabled);
				}
			}
			else
			{
				if(m_FadeUISprite)
				{
					m_FadeUISprite.gameObject.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// While enabled, this component stops OnClick from playing the click sound.
	/// </summary>
	public void SetEnabledLongPressButtonEventDelegate(bool Enabled)
	{
		if(m_LongPressButtonEventDelegate != null)
		{
			m_LongPressButtonEventDelegate.enabled = Enabled;
		}
	}
}
