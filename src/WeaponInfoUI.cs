/*
 * Shows a confirmation panel for switching the weapon on the card that LobbyStage marks as the
 * equipment target. OnShowWeaponInfoUI refuses the switch when the weapon is already equipped or
 * is not owned. Otherwise it stores the template in m_WeaponTemplate, opens the panel and fills
 * the stat labels, two attribute icons and two star grids from that template. Yes writes the
 * template ID back to LobbyStage and changes to that stage. No, or the virtual back key polled
 * every frame in Update, only hides the panel.
 */
using System;
using UnityEngine;
using EntityLibrary;

/// <summary>
/// 武器信息
/// </summary>
public class WeaponInfoUI : QuamezoRootUI
{
	public const string LOG_SCOPE = "WeaponInfoUI:";

	// 武器資料
	private WeaponTemplate m_WeaponTemplate;

	public UILabel m_AtkUILabel;
	public UILabel m_DefUILabel;
	public UILabel m_MagUILabel;
	public UILabel m_WeaponAtkUILabel;
	public UILabel m_WeaponNameUILabel;
	public ABUI2DSpriteRenderer m_WeaponIconABUI2DSpriteRenderer;
	public UISprite m_AttrUISprite01;
	public UISprite m_AttrUISprite02;
	public UILabel m_AttrNameUILabel01;
	public UILabel m_AttrNameUILabel02;
	/// <summary>
	/// Star grids for the first and second attribute; ReflashStar clears and refills them on every
	/// refresh.
	/// </summary>
	public UIGrid m_Star01;
	public UIGrid m_Star02;
	/// <summary>
	/// Source object that CreateStar clones once per star. The clone's own sprite gets the full or
	/// partial picture, and its direct child sprites take the fill amount.
	/// </summary>
	public UISprite m_StarTemplate;

	/// <summary>
	/// Gates only the trace Debug.Log calls; Debug.LogError messages are written whether it is set
	/// or not.
	/// </summary>
	private static bool m_IsShowLog = false;

	/// <summary>
	/// 初始化
	/// </summary>
	void Start()
	{
	}

	/// <summary>
	/// 視窗顯示時
	/// </summary>
	void Update()
	{
		// 虛擬物理按鍵
		this._HandleVirtualBackKey();
	}


	/// <summary>
	/// 一開始
	/// </summary>
	public override void InitByAwake()
	{
	}

	/// <summary>
	/// 檢查遊戲物件
	/// </summary>
	public override bool CheckGameObject()
	{
		string _ErrorMessage = "WeaponInfoUI:CheckGameObject:";

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage);
		}

		// A single null among these references logs one error and makes the whole check return
		// false.
		if (null == m_AtkUILabel ||
			null == m_DefUILabel ||
			null == m_MagUILabel ||
			null == m_WeaponAtkUILabel ||
			null == m_WeaponNameUILabel ||
			null == m_WeaponIconABUI2DSpriteRenderer ||
			null == m_AttrUISprite01 ||
			null == m_AttrUISprite02 ||
			null == m_Star01 ||
			null == m_Star02 ||
			null == m_StarTemplate)
		{
			Debug.LogError(_ErrorMessage + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}

		return true;
	}

	/// <summary>
	/// 檢查資料
	/// </summary>
	public override bool CheckData()
	{
		string _ErrorMessage = "WeaponInfoUI:CheckData:";

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage);
		}

		return true;
	}

	/// <summary>
	/// 讓ＵＩ回到預設狀態
	/// </summary>
	public override void DefaultUI()
	{
		string _ErrorMessage = "WeaponInfoUI:DefaultUI:";

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage);
		}

		// Only validates references; nothing is reset here.
		if (this.CheckGameObject() == false)
		{
			return;
		}
	}

	/// <summary>
	/// 讓參數回到預設
	/// </summary>
	public override void DefaultParameter()
	{
	}

	/// <summary>
	/// 顯示
	/// </summary>
	public void OnShowWeaponInfoUI(uint F_NowWeaponTemplateID)
	{
		string _ErrorMessage = "WeaponInfoUI:OnShowWeaponInfoUIUI, ";

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage);
		}

		// The card whose weapon is being replaced is the one LobbyStage holds as the equipment
		// target. When it can't be found, the panel stays closed.
		APIResult.CardsData _CardsData = GameClient.GetGameClient().FindCardsData(LobbyStage.GetInstance().m_EquipmentServerCardID);

		if (_CardsData == null)
		{
			Debug.LogError("_CardsData == null, m_EquipmentServerCardID:" + LobbyStage.GetInstance().m_EquipmentServerCardID);
			return;
		}

		uint _NowWeaponTemplateID = 0;
		// Reads the template ID currently equipped on that card, so the same weapon can be refused
		// just below.
		GameClient.GetGameClient().GetWeaponData(_CardsData, out _NowWeaponTemplateID);

		if (_NowWeaponTemplateID == F_NowWeaponTemplateID)
		{
			Main.GetInstance().ShowStringTableMessageBox("WARNING_EQUIPMENT_SAME_WEAPON");
			return;
		}

		// Num counts owned copies in the weapon collection; zero or less means the player has
		// nothing to equip.
		if (GameClient.GetGameClient().FindArmCollectByList(F_NowWeaponTemplateID).Num <= 0)
		{
			Main.GetInstance().ShowStringTableMessageBox("WARNING_EQUIPMENT_NOWEAPON");
			return;
		}

		// Stored before the checks and the display, so ReflashUI and the Yes button read this
		// template. A null lookup leaves the panel closed, but the field stays null.
		m_WeaponTemplate = TableManager.GetWeaponTemplate(F_NowWeaponTemplateID);

		if (m_WeaponTemplate == null)
		{
			Debug.LogError(_ErrorMessage + "m_WeaponTemplate == null");
			return;
		}

		if (this.IsCheckSuccess(true) == false)
		{
			return;
		}

		// The panel is made visible before ReflashUI fills it.
		this.ShowHideUI(true);
		this.ReflashUI();
	}

	/// <summary>
	/// 隱藏
	/// </summary>
	public void OnHideWeaponInfoUI()
	{
		string _ErrorMessage = "WeaponInfoUI:OnHideWeaponInfoUI, ";

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage);
		}

		if (this.IsCheckSuccess(true) == false)
		{
			return;
		}

		// Deactivates the root object directly through HideUI rather than through
		// ShowHideUI(false).
		this.HideUI();
	}
	/// <summary>
	/// UI顯示
	/// </summary>
	private void ShowUI()
	{
		if (m_RootGameObject)
		{
			m_RootGameObject.SetActive(true);
		}
	}

	/// <summary>
	/// UI隱藏
	/// </summary>
	private void HideUI()
	{
		if (m_RootGameObject)
		{
			m_RootGameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 按下是
	/// </summary>
	public void OnClickYesUIButton()
	{
		string _ErrorMessage = "WeaponInfoUI:OnClickYesUIButton, ";

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage);
		}

		if (this.IsCheckSuccess(true) == false)
		{
			return;
		}

		// Hands the chosen weapon ID to LobbyStage, then switches to that stage. This needs
		// m_WeaponTemplate from an earlier OnShowWeaponInfoUI, because it is read here without a
		// null check.
		LobbyStage.GetInstance().m_NewWeaponID = m_WeaponTemplate.ID;
		Main.GetInstance().ChangeStage(LobbyStage.GetInstance());
	}

	/// <summary>
	/// 按下否
	/// </summary>
	public void OnClickNoUIButton()
	{
		string _ErrorMessage = "WeaponInfoUI:OnClickNoUIButton, ";

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage);
		}

		if (this.IsCheckSuccess(true) == false)
		{
			return;
		}

		this.OnHideWeaponInfoUI();
	}

	private void _HandleVirtualBackKey()
	{
		string _ErrorMessage = "WeaponInfoUI:_HandleVirtualBackKey:";

		// Runs every frame from Update. It returns unless the helper accepts the back button for
		// this panel, and then it acts like pressing No.
		if (false == QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
		{
			return;
		}

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage + "press");
		}

		OnClickNoUIButton();
	}

	/// <summary>
	/// 更新介面
	/// </summary>
	private void ReflashUI()
	{
		string _ErrorMessage = "WeaponInfoUI:ReflashUI:";

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage);
		}

		// Stats are cast to int before formatting; Atk, Def and Mag go through GetPaString, while
		// WeaponAtk goes through GetNumString.
		m_AtkUILabel.text = QuamezoHelper.GetPaString((int)m_WeaponTemplate.Atk);
		m_DefUILabel.text = QuamezoHelper.GetPaString((int)m_WeaponTemplate.Def);
		m_MagUILabel.text = QuamezoHelper.GetPaString((int)m_WeaponTemplate.Mag);
		m_WeaponAtkUILabel.text = QuamezoHelper.GetNumString((int)m_WeaponTemplate.WeaponAtk);
		m_WeaponNameUILabel.text = m_WeaponTemplate.Name;

		m_WeaponIconABUI2DSpriteRenderer.SpriteName = m_WeaponTemplate.ArmPic;

		string _SpriteName = string.Empty;
		string _WeaponAttrNameStringTableKey = string.Empty;

		// 屬性一
		QuamezoHelper.GetWeaponAttrPic((EWeaponAttrType)m_WeaponTemplate.ArmAttr, out _SpriteName, out _WeaponAttrNameStringTableKey);
		// Overwrites the name key that GetWeaponAttrPic wrote, so the label's key comes from this
		// call and the sprite name from the call before it.
		QuamezoHelper.GetWeaponAttrStringTableKey((EWeaponAttrType)m_WeaponTemplate.ArmAttr, out _WeaponAttrNameStringTableKey);
		UIHelper.ChangePicAndMakePixelPerfect(m_AttrUISprite01, _SpriteName,false);
		m_AttrNameUILabel01.text = StringTranslator.GetText(_WeaponAttrNameStringTableKey);
		// The first attribute pairs ArmAttr with ArmStar; the second, below, pairs TitleAttr with
		// TitleStar.
		this.ReflashStar(m_Star01, m_WeaponTemplate.ArmStar);

		// 屬性二
		QuamezoHelper.GetWeaponAttrPic((EWeaponAttrType)m_WeaponTemplate.TitleAttr, out _SpriteName, out _WeaponAttrNameStringTableKey);
		QuamezoHelper.GetWeaponAttrStringTableKey((EWeaponAttrType)m_WeaponTemplate.TitleAttr, out _WeaponAttrNameStringTableKey);
		UIHelper.ChangePicAndMakePixelPerfect(m_AttrUISprite02, _SpriteName, true);
		// An empty name key for the second attribute blanks its label instead of passing an empty
		// key to the translator.
		if (_WeaponAttrNameStringTableKey == string.Empty)
		{
			m_AttrNameUILabel02.text = string.Empty;
		}
		else
		{
			m_AttrNameUILabel02.text = StringTranslator.GetText(_WeaponAttrNameStringTableKey);
		}
		this.ReflashStar(m_Star02, m_WeaponTemplate.TitleStar);
	}

	private void ReflashStar(UIGrid F_UIGrid,uint Star)
	{
		// Old stars are destroyed first so repeated refreshes don't stack. For 0 the grid stays
		// empty; for any value above 11 it also stays empty and an error is logged.
		UIHelper.DestoryChilds(F_UIGrid.gameObject);

		// Star values run from 0 to 11. A value of 1 gives a quarter first star, 2 a half star and
		// 3 a full one; after that each step adds half a star at the next index. Example: 6 gives
		// stars 1 and 2 full and star 3 at 0.5, and 11 gives five full stars.
		switch (Star)
		{
			case 0:
				break;
			case 1:
				this.CreateStar(F_UIGrid, 1, 0.25f);
				break;
			case 2:
				this.CreateStar(F_UIGrid, 1, 0.50f);
				break;
			case 3:
				this.CreateStar(F_UIGrid, 1, 1f);
				break;
			case 4:
				this.CreateStar(F_UIGrid, 1, 1f);
				this.CreateStar(F_UIGrid, 2, 0.50f);
				break;
			case 5:
				this.CreateStar(F_UIGrid, 1, 1f);
				this.CreateStar(F_UIGrid, 2, 1.00f);
				break;
			case 6:
				this.CreateStar(F_UIGrid, 1, 1f);
				this.CreateStar(F_UIGrid, 2, 1f);
				this.CreateStar(F_UIGrid, 3, 0.50f);
				break;
			case 7:
				this.CreateStar(F_UIGrid, 1, 1f);
				this.CreateStar(F_UIGrid, 2, 1f);
				this.CreateStar(F_UIGrid, 3, 1f);
				break;
			case 8:
				this.CreateStar(F_UIGrid, 1, 1f);
				this.CreateStar(F_UIGrid, 2, 1f);
				this.CreateStar(F_UIGrid, 3, 1f);
				this.CreateStar(F_UIGrid, 4, 0.50f);
				break;
			case 9:
				this.CreateStar(F_UIGrid, 1, 1f);
				this.CreateStar(F_UIGrid, 2, 1f);
				this.CreateStar(F_UIGrid, 3, 1f);
				this.CreateStar(F_UIGrid, 4, 1f);
				break;
			case 10:
				this.CreateStar(F_UIGrid, 1, 1f);
				this.CreateStar(F_UIGrid, 2, 1f);
				this.CreateStar(F_UIGrid, 3, 1f);
				this.CreateStar(F_UIGrid, 4, 1f);
				this.CreateStar(F_UIGrid, 5, 0.50f);
				break;
			case 11:
				this.CreateStar(F_UIGrid, 1, 1f);
				this.CreateStar(F_UIGrid, 2, 1f);
				this.CreateStar(F_UIGrid, 3, 1f);
				this.CreateStar(F_UIGrid, 4, 1f);
				this.CreateStar(F_UIGrid, 5, 1f);
				break;
			default:
				Debug.LogError("out of range");
				break;
		}
	}

	private void CreateStar(UIGrid F_UIGrid,int Index,float FillAmount)
	{
		// Clones the star template under the grid and names the clone by its 1-based index, e.g.
		// "3".
		GameObject _GameObject = NGUITools.AddChild(F_UIGrid.gameObject, m_StarTemplate.gameObject);
		_GameObject.name = Index.ToString();

		UISprite[] _UISprites = _GameObject.GetComponentsInChildren<UISprite>();

		for (int i = 0; i < _UISprites.Length; i++)
		{
			// Only sprites whose parent is the clone take the fill amount; the clone's own sprite
			// and any deeper descendants keep theirs.
			if (_UISprites[i].gameObject.transform.parent.gameObject == _GameObject)
			{
				_UISprites[i].fillAmount = FillAmount;
			}
		}

		UISprite _UISprite = _GameObject.GetComponent<UISprite>();

		// Fills above 0.6, which in ReflashStar means only the full value 1, get Forge019; the
		// 0.25 and 0.5 partial stars get Forge029.
		if (FillAmount > 0.6f)
		{
			UIHelper.ChangePicAndMakePixelPerfect(_UISprite, "Forge019", true);
		}
		else
		{
			UIHelper.ChangePicAndMakePixelPerfect(_UISprite, "Forge029",true);
		}
	}
}
