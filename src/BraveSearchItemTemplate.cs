/*
 * Shows one searchable NPC in a list and lets the player start a search for it. A caller passes a
 * request with the NPC template and a level gap; the item stores it, runs the base checks, then
 * draws either the unlocked entry or a locked placeholder. The use button checks the player's
 * count of item 6 against the NPC's search HP, then opens a yes/no box whose confirm calls
 * OnAddSearchAPI on this object by name. That method sends the search request, and the reply comes
 * back by name to the success or fail handler.
 */
using System;
using UnityEngine;

public class BraveSearchItemTemplateRequest
{
	/// <summary>
	/// How many levels above the player's own level an NPC may be and still show unlocked.
	/// </summary>
	public int Gap;
	public EntityLibrary.NPCTemplate NPC;
	public BraveSearchItemTemplateRequest(EntityLibrary.NPCTemplate F_NPC, int F_Gap) { NPC = F_NPC; Gap = F_Gap; }
}

public class BraveSearchItemTemplate : QuamezoItemUI
{
	public const string LOG_SCOPE = "BraveSearchItemTemplate:";

	/// <summary>
	/// Set only by the one-argument OnShowBraveSearchItemTemplateUI; CheckData reports failure
	/// while it is null.
	/// </summary>
	private BraveSearchItemTemplateRequest m_BraveSearchItemTemplateRequest;

	public UISprite m_BraveTypeUISprite;
	public UILabel m_BraveNameUILabel;
	public UILabel m_BraveLevelUILabel;
	public UILabel m_HPCountUILabel;
	public ABAtlasRenderer m_ABAtlasRenderer;
	public GameObject m_Lock;
	public GameObject m_Unlock;

	private static bool m_IsShowLog = false;

	void Start()
	{

	}

	public override void InitByAwake()
	{

	}

	public override bool CheckGameObject()
	{
		string log = LOG_SCOPE;
		if(m_IsShowLog)
			Debug.Log(log);
		// All seven references must be assigned in the scene; if any is missing, DefaultUI returns
		// without clearing anything.
		if (null == m_Unlock
			|| null == m_Lock
			|| null == m_BraveTypeUISprite
			|| null == m_BraveNameUILabel
			|| null == m_BraveLevelUILabel
			|| null == m_HPCountUILabel
			|| null == m_ABAtlasRenderer)
		{
			Debug.LogError(log + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		return true;
	}

	public override bool CheckData()
	{
		string log = LOG_SCOPE;
		if(m_IsShowLog)
			Debug.Log(log);
		if (null == m_BraveSearchItemTemplateRequest)
		{
			Debug.LogError(log + "Data == null");
			return false;
		}
		return true;
	}

	public override void DefaultUI()
	{
		string log = LOG_SCOPE;
		if(m_IsShowLog)
			Debug.Log(log);
		if (false == CheckGameObject())
		{
			return;
		}
		// Hides the type icon and blanks the text and portrait but leaves the lock and unlock
		// objects as they are.
		m_BraveTypeUISprite.gameObject.SetActive(false);
		m_BraveNameUILabel.text = string.Empty;
		m_BraveLevelUILabel.text = string.Empty;
		m_HPCountUILabel.text = string.Empty;
		m_ABAtlasRenderer.SpriteName = string.Empty;
	}

	public override void DefaultParameter()
	{

	}

	public void OnShowBraveSearchItemTemplateUI(BraveSearchItemTemplateRequest Msg)
	{
		string log = LOG_SCOPE + "OnShowBraveSearchItemTemplateUI, ";

		if(m_IsShowLog)
			Debug.Log(log);

		// Stored before the refresh so that ReflashUI reads the new NPC and gap.
		m_BraveSearchItemTemplateRequest = Msg;
		OnShowBraveSearchItemTemplateUI();
	}

	public void OnShowBraveSearchItemTemplateUI()
	{
		string log = LOG_SCOPE + "OnShowBraveSearchItemTemplateUI, ";

		if(m_IsShowLog)
			Debug.Log(log);

		if( false == IsCheckSuccess(true) )
		{
			return;
		}
		ReflashUI();
	}

	public void OnClickUseHPUIButton()
	{
		string log = LOG_SCOPE + "OnClickUseHPUIButton, ";

		if(m_IsShowLog)
			Debug.Log(log);

		if (false == IsCheckSuccess(true))
		{
			return;
		}

		// The confirmation box opens only when the player holds at least SearchHP of item 6.
		if (QuamezoHelper.CheckItemIsEnoughAndShowErrorMsg(6, (int)m_BraveSearchItemTemplateRequest.NPC.SearchHP))
		{
			MessageBoxYesNoUIRequest messageBoxYesNoUIRequest = new MessageBoxYesNoUIRequest();
			
			messageBoxYesNoUIRequest.YesCallBackGameObject = gameObject;
			// The confirm callback is a method name string, so renaming OnAddSearchAPI breaks the
			// confirm without a compile error.
			messageBoxYesNoUIRequest.YesCallbackFunctionName = BraveSearchAPIFunctionName;
			messageBoxYesNoUIRequest.Content = StringTranslator.GetText("NPC_SEARCH_HPSEARCH" ,
				m_BraveSearchItemTemplateRequest.NPC.SearchHP.ToString());

			Main.GetInstance().m_MessageBoxYesNoUI.OnShowMessageBoxYesNoUI(messageBoxYesNoUIRequest);
		}
	}
	public void OnAddSearchAPI()
	{

		if(m_IsShowLog)
			Debug.Log("BraveSearchItemTemplate:OnAddSearchAPI");

		AddSearchWebClientRequest webClientRequest = new AddSearchWebClientRequest((int)m_BraveSearchItemTemplateRequest.NPC.ID);
		webClientRequest.TargetGameObject = gameObject;
		webClientRequest.SuccessCallback = BraveSearchAPISuccessFunctionName;
		webClientRequest.FailCallback = BraveSearchAPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest(webClientRequest);
	}

	public void OnAddSearchAPISuccess(WebClientRequest Req)
	{

		if(m_IsShowLog)
			Debug.Log("BraveSearchItemTemplate:OnAddSearchAPISuccess");

		AddSearchWebClientRequest req = (AddSearchWebClientRequest)Req;
		// A result of 1 sends the player to the town stage; any other value goes to the error box
		// along with the request.
		if (1 == req.m_Result.Result)
		{
			Main.GetInstance().ChangeStage(TownStage.GetInstance());
		}
		else
		{
			Main.GetInstance().ShowErrorMessageBox(Req, req.m_Result.Result);
		}
	}

	public void OnAddSearchAPIFail(WebClientRequest Req)
	{		
		Debug.LogError("BraveSearchItemTemplate:OnAddSearchAPIFail");
		Main.GetInstance().ShowLinkErrorMessageBox();
	}

	private void ReflashUI()
	{
		string log = LOG_SCOPE;
		if(m_IsShowLog)
			Debug.Log(log);

		// Example: NPC Lv 12, player Lv 10 and Gap 2 gives 12 <= 12, so the entry is unlocked;
		// with Gap 1 it is locked.
		if((uint)m_BraveSearchItemTemplateRequest.NPC.Lv <= m_PlayerInfo.Lv + m_BraveSearchItemTemplateRequest.Gap)
		{
			m_Lock.SetActive(false);
			m_Unlock.SetActive(true);
			switch((EBraveType)m_BraveSearchItemTemplateRequest.NPC.Type)
			{
			case EBraveType.EBT_ADVENTURE:
				UIHelper.ChangePicAndMakePixelPerfect(m_BraveTypeUISprite , "Search020" , true);
				break;
			case EBraveType.EBT_LEGEND:
				UIHelper.ChangePicAndMakePixelPerfect(m_BraveTypeUISprite , "Search021" , true);
				break;
			case EBraveType.EBT_RARE:
				UIHelper.ChangePicAndMakePixelPerfect(m_BraveTypeUISprite , "Search022" , true);
				break;
			// An unknown type only logs an error; the name, portrait and HP are still filled, and
			// the icon keeps its previous picture.
			default:
				Debug.LogError(log + "BraveType out of Range, NPCID:" + m_BraveSearchItemTemplateRequest.NPC.ID);
				break;
			}
			string name = QuamezoHelper.GetCardBraveName(m_BraveSearchItemTemplateRequest.NPC.ID);
			string atlasName = Main.GetInstance().m_ABAtlasData.GetAtlasName(name);
			m_ABAtlasRenderer.AtlasName = atlasName;
			m_ABAtlasRenderer.SpriteName = name;
			m_BraveNameUILabel.text = m_BraveSearchItemTemplateRequest.NPC.Name;
			m_HPCountUILabel.text = m_BraveSearchItemTemplateRequest.NPC.SearchHP.ToString();
		}
		else
		{
			// The locked branch shows the placeholder card from a fixed atlas and leaves the name
			// and HP labels with their previous text.
			m_ABAtlasRenderer.AtlasName = "CardBraveAtlas_001";
			m_ABAtlasRenderer.SpriteName = QuamezoHelper.GetCardBraveName(0);
			m_Lock.SetActive(true);
			m_Unlock.SetActive(false);
		}

		// The level label is set in both branches, so it also shows on locked entries.
		m_BraveLevelUILabel.text = QuamezoHelper.GetBraveLvStringII(m_BraveSearchItemTemplateRequest.NPC.Lv);
	}
	
	/// <summary>
	/// These strings must match the handler method names exactly, because the callbacks are looked
	/// up by name on this object.
	/// </summary>
	private const string BraveSearchAPIFunctionName = "OnAddSearchAPI";
	private const string BraveSearchAPISuccessFunctionName = "OnAddSearchAPISuccess";
	private const string BraveSearchAPIFailFunctionName = "OnAddSearchAPIFail";
}
