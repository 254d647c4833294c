/*
 * Lists the packets the player can still buy today, with one MarketActiveItemTemplate per packet
 * in a scrollable grid. OnShowMarketActiveUI stores the server's packet buy info, shows the
 * window, and rebuilds the grid by matching every packet table row against that info. The arrow
 * buttons scroll the view found in Start. The close button, or the virtual back key polled each
 * frame, hides the window.
 */
using UnityEngine;
using System.Collections.Generic;
using Peldevio;
using EntityLibrary;

/// <summary>
/// Carries the server's packet buy info into OnShowMarketActiveUI; CheckData reports failure while
/// no request has been stored.
/// </summary>
public class MarketActiveUIRequest
{
	public APIResult.PacketBuyInfo m_PacketBuyInfo = null;
	
	public MarketActiveUIRequest(APIResult.PacketBuyInfo F_PacketBuyInfo)
	{
		m_PacketBuyInfo = F_PacketBuyInfo;
	}
}

public class MarketActiveUI : QuamezoRootUI
{
	public const string LOG_SCOPE = "MarketActiveUI:";

	private MarketActiveUIRequest m_MarketActiveUIRequest = null;
	
	public MarketActiveItemTemplate m_MarketActiveItemTemplate;
	
	public UIGrid m_MarketActiveUIGrid;
	/// <summary>
	/// Found on the grid's parent in Start; it is null if that parent has no UIScrollView.
	/// </summary>
	private UIScrollView m_MarketActiveUIScrollView = null;
	
	private static bool m_IsShowLog = false;
	
	private void Start()
	{
		m_MarketActiveUIScrollView = m_MarketActiveUIGrid.transform.parent.GetComponent<UIScrollView>();
	}
	
	private void Update()
	{
		_HandleVirtualBackKey();
	}

	public override void InitByAwake()
	{		
	}
	
	public override bool CheckGameObject()
	{
		string strMessage = LOG_SCOPE;
		if(m_IsShowLog)
		{
			Debug.Log(strMessage);
		}
		
		if(m_MarketActiveItemTemplate == null || m_MarketActiveUIGrid == null)
		{
			Debug.LogError(strMessage + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		
		return true;
	}
	
	public override bool CheckData()
	{
		string strMessage = LOG_SCOPE;
		if(m_IsShowLog)
		{
			Debug.Log(strMessage);
		}
		
		if(m_MarketActiveUIRequest == null)
		{
			Debug.LogError(strMessage + "Data == null");
			return false;
		}
		
		return true;
	}
	
	public override void DefaultUI()
	{
		string strMessage = LOG_SCOPE;
		if(m_IsShowLog)
		{
			Debug.Log(strMessage);
		}
		
		if(!CheckGameObject())
		{
			return;
		}
		
		UIHelper.DestoryChilds(m_MarketActiveUIGrid.gameObject);
	}
	
	public override void DefaultParameter()
	{
		
	}
	
	/// <summary>
	/// The request is stored before IsCheckSuccess runs; the window is shown and the grid rebuilt
	/// only if the check passes.
	/// </summary>
	public void OnShowMarketActiveUI(MarketActiveUIRequest Msg)
	{
		string strMessage = "MarketActiveUI:OnShowMarketActiveUI, ";
		if(m_IsShowLog)
		{
			Debug.Log(strMessage);
		}
		
		m_MarketActiveUIRequest = Msg;
		
		if(!IsCheckSuccess())
		{
			return;
		}
		
		ShowHideUI(true);
		ReflashUI();
	}
	
	public void OnHideMarketActiveUI()
	{
		string strMessage = "MarketActiveUI:OnHideMarketActiveUI, ";
		if(m_IsShowLog)
		{
			Debug.Log(strMessage);
		}

		ShowHideUI(false);
	}
	
	public void OnClickCloseWindowUIButton()
	{
		string strMessage = "MarketActiveUI:OnClickCloseWindowUIButton, ";
		if(m_IsShowLog)
		{
			Debug.Log(strMessage);
		}
		
		if(!IsCheckSuccess())
		{
			return;
		}
		
		OnHideMarketActiveUI();
	}
	
	public void OnClickRightArrowUIButton()
	{
		if(!IsCheckSuccess())
		{
			return;
		}
		
		// The right arrow passes +2 and the left arrow −2 to the same scroll helper; only the sign
		// differs.
		float Amount = 2f;
		UIHelper.UIScrollViewScroll(m_MarketActiveUIScrollView, Amount);
	}
	
	public void OnClickLeftArrowUIButton()
	{
		if(!IsCheckSuccess())
		{
			return;
		}
		float Amount = -2f;
		UIHelper.UIScrollViewScroll(m_MarketActiveUIScrollView, Amount);
	}
	
	/// <summary>
	/// Runs every frame from Update. When the helper reports that this UI accepts the back button,
	/// it goes through OnClickCloseWindowUIButton, so the same checks apply as for a tap.
	/// </summary>
	private void _HandleVirtualBackKey()
	{
		string strMessage = "MarketActiveUI:_HandleVirtualBackKey:";
		if(QuamezoHelper.IsUIAcceptVirtualBackBtn(this) == false)
		{
			return;
		}
		
		if(m_IsShowLog)
		{
			Debug.Log(strMessage + "press");
		}
		OnClickCloseWindowUIButton();
	}
	
	private void ReflashUI()
	{
		string strMessage = LOG_SCOPE;
		if(m_IsShowLog)
		{
			Debug.Log(strMessage);
		}
		
		ReflashGridUI();
	}
	
	/// <summary>
	/// Clears the old children, then for every packet table row looks for a server entry with the
	/// same ID whose buy count is below the daily limit. A row with DailyBuy 3 shows at BuyCount 2
	/// but not at 3, and a row with no server entry never shows. The inner loop stops at the first
	/// match, so each row adds at most one item.
	/// </summary>
	private void ReflashGridUI()
	{
		string strMessage = "MarketActiveUI:ReflashGridUI, ";
		if(m_IsShowLog)
		{
			Debug.Log(strMessage + "PacketInfo.Length:" + m_MarketActiveUIRequest.m_PacketBuyInfo.PacketInfo.Length);
		}
		
		UIHelper.DestoryChilds(m_MarketActiveUIGrid.gameObject);
		foreach(KeyValuePair<TableKey, PacketShopTemplate> pair in TableManager.GetPacketShopTemplateTable().m_Container)
		{
			PacketShopTemplate Data = pair.Value;
			
			for(int i=0; i<m_MarketActiveUIRequest.m_PacketBuyInfo.PacketInfo.Length; ++i)
			{
				APIResult.PacketInfo pPacketInfo = m_MarketActiveUIRequest.m_PacketBuyInfo.PacketInfo[i];
				if(Data.ID == pPacketInfo.ItemId && pPacketInfo.BuyCount < Data.DailyBuy)
				{
					AddItemUI(pair.Value, pPacketInfo);
					break;
				}
			}			
		}
		
		// Repositioned once, after all items have been added.
		UIHelper.UIGridRePosition(m_MarketActiveUIGrid);
	}
	
	/// <summary>
	/// Clones the item prefab under the grid and names it by the row's Sort value zero-padded to
	/// three digits (Sort 7 becomes "007"). It then passes the row and its buy info to the new
	/// item.
	/// </summary>
	private void AddItemUI(PacketShopTemplate Data, APIResult.PacketInfo F_PacketInfo)
	{
		GameObject pGameObjectTemplate = m_MarketActiveItemTemplate.gameObject;
		GameObject pGameObject = NGUITools.AddChild(m_MarketActiveUIGrid.gameObject, pGameObjectTemplate.gameObject);
		pGameObject.name = Data.Sort.ToString("D3");
		
		MarketActiveItemTemplate pScriptTemplate = pGameObject.GetComponent<MarketActiveItemTemplate>();
		pScriptTemplate.OnShowMarketActiveItemTemplateUI(Data, F_PacketInfo);
	}
}
