/*
 * Fills one panel with a card's combat numbers: base attack, defense and magic, the weapon's share
 * of each, the template's per-stat add values, and a type icon. The card arrives through
 * OnShowCardFightInfoItemTemplateUI, which gates on IsCheckSuccess before ReflashUI. ReflashUI
 * looks up the weapon and the NPC template and writes every label.
 */
using UnityEngine;

public class CardFightInfoItemTemplate : QuamezoItemUI {
	public const string LOG_SCOPE = "CardFightInfoItemTemplate:";

	
	/// <summary>
	/// The card being displayed; CheckData fails while it is null.
	/// </summary>
	private APIResult.CardsData m_CardsData;
	
	private static bool m_IsShowLog = false;
	
	public UILabel m_BaseAtkUILable = null;
	public UILabel m_BaseDefUILable = null;
	public UILabel m_BaseMagUILable = null;
	
	public UILabel m_WeaponAtkUILable = null;
	public UILabel m_WeaponDefUILable = null;
	public UILabel m_WeaponMagUILable = null;
	
	public UILabel m_AtkAddUILable = null;
	public UILabel m_DefAddUILable = null;
	public UILabel m_MagAddUILable = null;
	
	public UISprite m_NPCTypeUISprite = null;
	
	
	// Use this for initialization
	void Start () {
		
	}
	

	public override void InitByAwake()
	{
		
	}
	
	public override bool CheckGameObject()
	{
		string LogStr = LOG_SCOPE;
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		if (!m_BaseAtkUILable || !m_BaseDefUILable || !m_BaseMagUILable
		    || !m_WeaponAtkUILable || !m_WeaponDefUILable || !m_WeaponMagUILable
		    || !m_AtkAddUILable || !m_DefAddUILable || !m_MagAddUILable
		    || !m_NPCTypeUISprite)
		{
			Debug.LogError(LogStr + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		return true;
	}
	
	public override bool CheckData()
	{
		string LogStr = LOG_SCOPE;
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		if (m_CardsData == null)
		{
			Debug.LogError(LogStr + "Data == null");
			return false;
		}
		
		return true;
	}
	
	public override void DefaultUI()
	{
		string LogStr = LOG_SCOPE;
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		if (!CheckGameObject())
		{
			return;
		}
		
		m_BaseAtkUILable.text = string.Empty;
		m_BaseDefUILable.text = string.Empty;
		m_BaseMagUILable.text = string.Empty;
		
		m_WeaponAtkUILable.text = string.Empty;
		m_WeaponDefUILable.text = string.Empty;
		m_WeaponMagUILable.text = string.Empty;
		
		m_AtkAddUILable.text = string.Empty;
		m_DefAddUILable.text = string.Empty;
		m_MagAddUILable.text = string.Empty;
		
		// The type icon starts hidden along with the emptied labels.
		m_NPCTypeUISprite.gameObject.SetActive(false);

	}
	
	public override void DefaultParameter()
	{
		
	}
	
		
	/**  @顯示CardFightInfoItemUI **/
	public void OnShowCardFightInfoItemTemplateUI(APIResult.CardsData F_CardsData) {
		
		string LogStr = "CardFightInfoItemTemplate:OnShowCardFightInfoItemTemplateUI, ";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		// Stored before the parameterless overload runs, so any data check made by IsCheckSuccess
		// sees the new card.
		m_CardsData = F_CardsData;
		OnShowCardFightInfoItemTemplateUI();
	}

	/**  @顯示CardFightInfoItemUI **/
	public void OnShowCardFightInfoItemTemplateUI() {
		
		string LogStr = "CardFightInfoItemTemplate:OnShowCardFightInfoItemTemplateUI, ";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		if (!IsCheckSuccess())
		{
			return;
		}

		ReflashUI();
	}
	
	private void ReflashUI() {
		string LogStr = "CardFightInfoItemTemplate:ReflashUI:";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		uint WeaponID = 0;
		// WeaponID stays 0 when the card has no weapon. It feeds the base stat lookup and decides
		// whether weapon stats are fetched.
		GameClient.GetGameClient().GetWeaponData(m_CardsData, out WeaponID);
				
		// The NPC template supplies the add values and the type. Without it the refresh stops and
		// the labels keep their earlier text.
		EntityLibrary.CardNPCTemplate _CardNPCTemplate = EntityLibrary.TableManager.GetCardNPCTemplate((uint)m_CardsData.CardId);
		if (_CardNPCTemplate == null) {
			Debug.LogError(LogStr + "_CardNPCTemplate is null, ID=" + m_CardsData.CardId);
			return;
		}
		
		int BaseAtk = 0;
		int BaseDef = 0;
		int BaseMag = 0;
		// Base values depend on the card ID, level type, level and weapon ID together.
		QuamezoHelper.GetCardFightInfo((uint)m_CardsData.CardId, m_CardsData.LvType, m_CardsData.CardLv, WeaponID, out BaseAtk, out BaseDef, out BaseMag);
		
		int WeaponAtk = 0;
		int WeaponDef = 0;
		int WeaponMag = 0;
		// With no weapon, the three weapon labels show 0 rather than staying empty.
		if (WeaponID != 0)
		{
			QuamezoHelper.GetCardWeaponEffectInfo((uint)m_CardsData.CardId, m_CardsData.LvType, m_CardsData.CardLv, WeaponID, out WeaponAtk, out WeaponDef, out WeaponMag);
		}
		
		
		
		m_BaseAtkUILable.text = BaseAtk.ToString();
		m_BaseDefUILable.text = BaseDef.ToString();
		m_BaseMagUILable.text = BaseMag.ToString();
			
		m_WeaponAtkUILable.text = WeaponAtk.ToString();
		m_WeaponDefUILable.text = WeaponDef.ToString();
		m_WeaponMagUILable.text = WeaponMag.ToString();
			
		
		m_AtkAddUILable.text = _CardNPCTemplate.AtkAdd.ToString();
		m_DefAddUILable.text = _CardNPCTemplate.DefAdd.ToString();
		m_MagAddUILable.text = _CardNPCTemplate.MagAdd.ToString();
		
		string NPCTypeSpriteName = string.Empty;
		// Each of the four known types picks its icon sprite; any other type leaves the name empty
		// before it is applied.
		switch ((EBraveType)_CardNPCTemplate.Type)
		{
		case EBraveType.EBT_ADVENTURE:
			NPCTypeSpriteName = "Card49";
			break;
				
		case EBraveType.EBT_LEGEND:
			NPCTypeSpriteName = "Card51";
			break;
				
		case EBraveType.EBT_RARE:
			NPCTypeSpriteName = "Card50";
			break;
				
		case EBraveType.EBT_MONSTER:
			NPCTypeSpriteName = "Card52";
			break;
		default:
			break;
		}
		
		UIHelper.ChangePicAndMakePixelPerfect(m_NPCTypeUISprite, NPCTypeSpriteName);

	}
}
