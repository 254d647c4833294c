/*
 * Drives one row of the weapon collection screen: a reward template describes a set of up to five
 * weapons, each shown in a star slot, plus an attribute badge and a reward button.
 * OnShowWeaponCollectionItemTemplateUI stores the request and redraws the row through ReflashUI.
 * ReflashUI decides visibility, fills the slots, then draws the reward, which depends on flags and
 * counters the slot pass writes. Clicking a slot opens the sell or info panel for that weapon.
 * Clicking the reward opens the reward panel, whose callback sends the collect request and reports
 * the server result by the method names held in the constants.
 */
using UnityEngine;
using System.Collections.Generic;
using EntityLibrary;

//===================================================================================================
//  intro		:	軍火庫獎勵項目UI界面
//===================================================================================================
public class WeaponCollectionItemTemplate : QuamezoItemUI
{
	public const string LOG_SCOPE = "WeaponCollectionItemTemplate:";
	/// <summary>
	/// These strings match the names of the three reward callback methods below, so renaming a
	/// method without its constant breaks the callback chain.
	/// </summary>
	private const string CollectRewardAPIFunctionName = "OnCollectRewardAPI";
	private const string CollectRewardAPISuccessFunctionName = "OnCollectRewardAPISuccess";
	private const string CollectRewardAPIFailFunctionName = "OnCollectRewardAPIFail";
	
	//一開始ShowUI的Constructor Data
    WeaponCollectionItemTemplateRequest m_Request;
	
	[HideInInspector]
	public bool IsFirst;
	[HideInInspector]
	public bool IsFinal;
	
	/// <summary>
	/// Weapon IDs shown in slots 1 to 5, filled in WeaponMap order by ChangeTitleStarUISprite; 0
	/// means the slot is empty. OnClickTitleStarUIButton reads them.
	/// </summary>
	private uint m_TitleStar01WeaponID;
	private uint m_TitleStar02WeaponID;
	private uint m_TitleStar03WeaponID;
	private uint m_TitleStar04WeaponID;
	private uint m_TitleStar05WeaponID;
	/// <summary>
	/// Set only when the reward is drawn as visible, and read by OnClickRewardUIButton to look the
	/// reward template up again.
	/// </summary>
	private uint m_RewardWeaponCollecRewardID;
	[HideInInspector]
	public bool m_IsShowAttrUI;
	/// <summary>
	/// True unless CheckVisibleUI finds a weapon the player does not own.
	/// </summary>
	private bool m_IsShowRewardUI = true;
	/// <summary>
	/// Cleared by ChangeItem when any slot is missing or short of its needed count;
	/// ChangeRewardUISprite then greys out the reward.
	/// </summary>
	private bool m_IsFullRewardUI = true;
	[HideInInspector]
	public int m_NeedWeaponTypeCount;
	[HideInInspector]
	public int m_HaveWeaponTypeCount;
	[HideInInspector]
	public int m_FullWeaponTypeCount;
	
	public UISprite m_AttrUISprite;
	public UISprite m_AttrNameUISprite;
	public UISprite m_TubeTopUISprite;
	public UISprite m_TubeMiddleUISprite;
	public UISprite m_TubeBelowUISprite;
	public UISprite m_RewardBGUISprite;
	public UISprite m_RewardUISprite;
	public UILabel  m_RewardUILabel;
	public UISprite m_TitleStarBG01UISprite;
	public UISprite m_TitleStarBG02UISprite;
	public UISprite m_TitleStarBG03UISprite;
	public UISprite m_TitleStarBG04UISprite;
	public UISprite m_TitleStarBG05UISprite;
	public UISprite m_TitleStar01UISprite;
	public UISprite m_TitleStar02UISprite;
	public UISprite m_TitleStar03UISprite;
	public UISprite m_TitleStar04UISprite;
	public UISprite m_TitleStar05UISprite;
	
	public UISprite m_TitleStarSaleState01UISprite;
	public UISprite m_TitleStarSaleState02UISprite;
	public UISprite m_TitleStarSaleState03UISprite;
	public UISprite m_TitleStarSaleState04UISprite;
	public UISprite m_TitleStarSaleState05UISprite;
	
	public UILabel  m_TitleStar01UILabel;
	public UILabel  m_TitleStar02UILabel;
	public UILabel  m_TitleStar03UILabel;
	public UILabel  m_TitleStar04UILabel;
	public UILabel  m_TitleStar05UILabel;
	
    //=========================================================
    //	Mono
    //=========================================================
	//[Debug View Static Value]
	private static bool m_IsShowLog = false;
	
    // Use this for initialization
    void Start ()
	{
	
	}

	public override void InitByAwake()
	{
		
	}
	
	/// <summary>
	/// Returns false if any of the 28 serialized sprite and label references is unset; Unity's
	/// implicit bool also treats destroyed objects as missing.
	/// </summary>
	public override bool CheckGameObject()
	{
		string Sc = LOG_SCOPE + "CheckGameObject:";
		if(m_IsShowLog)
		{
			Debug.Log( Sc );
		}
		
		if( !m_AttrUISprite 
			|| !m_AttrNameUISprite 
			|| !m_TubeTopUISprite 
			|| !m_TubeMiddleUISprite 
			|| !m_TubeBelowUISprite 
			|| !m_RewardUISprite 
			|| !m_RewardBGUISprite 
			|| !m_RewardUILabel
			|| !m_TitleStarBG01UISprite 
			|| !m_TitleStarBG02UISprite 
			|| !m_TitleStarBG03UISprite 
			|| !m_TitleStarBG04UISprite 
			|| !m_TitleStarBG05UISprite 
			|| !m_TitleStar01UISprite 
			|| !m_TitleStar02UISprite 
			|| !m_TitleStar03UISprite 
			|| !m_TitleStar04UISprite 
			|| !m_TitleStar05UISprite 
			|| !m_TitleStarSaleState01UISprite
			|| !m_TitleStarSaleState02UISprite
			|| !m_TitleStarSaleState03UISprite
			|| !m_TitleStarSaleState04UISprite
			|| !m_TitleStarSaleState05UISprite
			|| !m_TitleStar01UILabel 
			|| !m_TitleStar02UILabel 
			|| !m_TitleStar03UILabel 
			|| !m_TitleStar04UILabel 
			|| !m_TitleStar05UILabel )
		{
			Debug.LogError( Sc + "GameObject UIButton Or UISprite Or UILabel is null" );
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// The only data rule is that a request has been supplied.
	/// </summary>
	public override bool CheckData()
	{
		string Sc = LOG_SCOPE + "CheckData:";
		if(m_IsShowLog)
		{
			Debug.Log( Sc );
		}
		
		if( m_Request == null )
		{
			Debug.LogError( Sc + "Data == null" );
			return false;
		}
		return true;
	}
	
	public override void DefaultUI()
	{
		string Sc = LOG_SCOPE + "DefaultUI:";
		if(m_IsShowLog)
		{
			Debug.Log( Sc );
		}
		
		if( !CheckGameObject() )
		{
			return;
		}
	}

	/// <summary>
	/// Returns the row to its blank state, including the visibility flags and the three counters,
	/// which no other method resets.
	/// </summary>
	public override void DefaultParameter()
	{
        m_Request = null;
		IsFirst = false;
		IsFinal = false;
		
		m_TitleStar01WeaponID = 0;
		m_TitleStar02WeaponID = 0;
		m_TitleStar03WeaponID = 0;
		m_TitleStar04WeaponID = 0;
		m_TitleStar05WeaponID = 0;
		m_RewardWeaponCollecRewardID = 0;
		
		m_IsShowAttrUI = false;
		m_IsShowRewardUI = true;
		m_IsFullRewardUI = true;
		
		m_HaveWeaponTypeCount = 0;
		m_FullWeaponTypeCount = 0;
		m_NeedWeaponTypeCount = 0;
	}
	
	//一開始透過此界面顯示Data()
	public void OnShowWeaponCollectionItemTemplateUI( WeaponCollectionItemTemplateRequest Request )
	{		
		string Sc = LOG_SCOPE + "OnShowWeaponCollectionItemTemplateUI:";
		if(m_IsShowLog)
		{
			Debug.Log( Sc );
		}
        // Assigned before the check runs, so CheckData, which tests this field, can only pass once
        // the request is set.
        m_Request = Request;

		//安全性 確認
		if( !IsCheckSuccess( true ) )
		{
			return;
		}

		ReflashUI();       
	}

	/// <summary>
	/// Order matters: CheckVisibleUI must run before the attribute and reward calls that read its
	/// flags, and ChangeTitleStarUISprite must run before ChangeRewardUISprite because ChangeItem
	/// clears m_IsFullRewardUI.
	/// </summary>
	private void ReflashUI()
	{
		string Sc = LOG_SCOPE + "ReflashUI:";
		if(m_IsShowLog)
		{
			Debug.Log( Sc );
		}
		
		ChangeTubeUISprite();
		CheckVisibleUI();
		ChangeAttrUISprite( m_Request.m_WeaponCollectRewardTemplate , m_IsShowAttrUI );
		ChangeTitleStarUISprite( m_Request.m_WeaponCollectRewardTemplate );
		ChangeRewardUISprite( m_Request.m_WeaponCollectRewardTemplate , m_IsShowRewardUI );
	}
	
	/// <summary>
	/// In training mode both the attribute and the reward are forced on. Otherwise the attribute
	/// shows if at least one weapon in the set is owned, and the reward only if every one is. With
	/// an empty map the flags keep their previous values.
	/// </summary>
	private void CheckVisibleUI()
	{
		if( TrainManager.Instance.ShowCollectTrain1 )
		{
			m_IsShowAttrUI = true;
			m_IsShowRewardUI = true;
			return;
		}
		
	    Dictionary<uint, WeaponTemplate> WeaponMap = WeaponSystem.GetInstance().GetWeaponTitleAttrMap( m_Request.m_WeaponCollectRewardTemplate.Type, m_Request.m_WeaponCollectRewardTemplate.ArmAttr, m_Request.m_WeaponCollectRewardTemplate.ArmStar, m_Request.m_WeaponCollectRewardTemplate.TitleAttr );
		
		m_NeedWeaponTypeCount = WeaponMap.Count;
	    foreach (KeyValuePair<uint, WeaponTemplate> v in WeaponMap) 
	    {
			// A null result means the player does not own that weapon. For example, owning 2 of 3
			// weapons sets m_IsShowAttrUI true and m_IsShowRewardUI false.
			APIResult.ArmCollect Result = GameClient.GetGameClient().FindArmCollectByList( v.Value.ID );
			if( Result != null )
			{
				m_IsShowAttrUI = true;
			}
			else
			{
				m_IsShowRewardUI = false;
			}
        }
	}
	
	/// <summary>
	/// IsFirst is tested before IsFinal, so a row with both flags shows only the top tube piece.
	/// </summary>
	private void ChangeTubeUISprite()
	{
		m_TubeTopUISprite.gameObject.SetActive( false );
		m_TubeBelowUISprite.gameObject.SetActive( false );
		m_TubeMiddleUISprite.gameObject.SetActive( false );
		
		if( IsFirst )
		{
			m_TubeTopUISprite.gameObject.SetActive( true );
		}
		else if( IsFinal )
		{
			m_TubeBelowUISprite.gameObject.SetActive( true );
		}
		else
		{
			m_TubeMiddleUISprite.gameObject.SetActive( true );
		}
	}
	
	private void ChangeAttrUISprite( WeaponCollectRewardTemplate Temp, bool IsShow )
	{
		string Sc = LOG_SCOPE + "ChangeAttrUISprite:";
		if(m_IsShowLog)
		{
			Debug.Log( Sc );
		}
		
		if( IsShow )
		{
			string PicByAttrType = string.Empty;
			string PicByAttrNameType = string.Empty;
			// TitleAttr is cast straight to EWeaponAttrType to choose the badge and the name
			// picture.
			QuamezoHelper.GetWeaponAttrPic( (EWeaponAttrType)Temp.TitleAttr, out PicByAttrType, out PicByAttrNameType );
			
			UIHelper.ChangePicAndMakePixelPerfect( m_AttrUISprite, PicByAttrType, true );
			UIHelper.ChangePicAndMakePixelPerfect( m_AttrNameUISprite, PicByAttrNameType, true );
			
			if(m_IsShowLog)
			{
				Debug.Log( Sc + "AttrUISprite:" + m_AttrUISprite.spriteName + ", AttrNameUISprite:" + m_AttrNameUISprite.spriteName );
			}
		}
		else
		{
			// The placeholder badge is shown and the name sprite is cleared when no weapon in the
			// set is owned.
			UIHelper.ChangePicAndMakePixelPerfect( m_AttrUISprite, "CollectPropertyBig0", true );
			UIHelper.ChangePicAndMakePixelPerfect( m_AttrNameUISprite, string.Empty, true );
		}
	}
	
	private void ChangeRewardUISprite( WeaponCollectRewardTemplate Temp, bool IsShow )
	{
		string Sc = LOG_SCOPE + "ChangeRewardUISprite:";
		if(m_IsShowLog)
		{
			Debug.Log( Sc );
		}
		
		if( IsShow )
		{
			m_RewardWeaponCollecRewardID = Temp.ID;
			
			m_RewardUILabel.text = Temp.RewardNum.ToString();
			// The reward's item template supplies the icon, and the label shows the reward
			// quantity.
			ItemTemplate rewardItemTemplate = TableManager.GetItemTemplate( Temp.RewardIdx );
			UIHelper.ChangePicAndMakePixelPerfect( m_RewardUISprite, rewardItemTemplate.Pic, true );
			UIHelper.ChangePicAndMakePixelPerfect( m_RewardBGUISprite, "Collect022", true );

			// m_IsFullRewardUI is false when any slot is unowned or below its needed count, and
			// the reward button is then disabled and greyed.
			if( !m_IsFullRewardUI )
			{
				UIHelper.EnableUIButtonAndColor( m_RewardBGUISprite.gameObject, false );
				UIHelper.ChangeColor( m_RewardUISprite.gameObject, false );
				UIHelper.ChangeColor( m_RewardUILabel.gameObject, false );
			}
			
			if(m_IsShowLog)
			{
				Debug.Log( Sc + "RewardUILabel:" + m_RewardUILabel.text + ", RewardUISprite:" + m_RewardUISprite.spriteName );
			}
		}
		else
		{
			// The "none" background is set with its last argument false, its button is disabled
			// and the count label is cleared, so the hidden reward cannot be clicked.
			UIHelper.ChangePicAndMakePixelPerfect( m_RewardBGUISprite, "CollectNone00", false );
			UIHelper.EnableUIButton( m_RewardBGUISprite.gameObject, false );
			m_RewardUILabel.text = string.Empty;
		}
	}
	
	private void ChangeTitleStarUISprite( WeaponCollectRewardTemplate Temp )
	{
		string Sc = LOG_SCOPE + "ChangeTitleStarUISprite:";
		if(m_IsShowLog)
		{
			Debug.Log( Sc );
		}
		
		Dictionary<uint, WeaponTemplate> WeaponMap = WeaponSystem.GetInstance().GetWeaponTitleAttrMap( Temp.Type, Temp.ArmAttr, Temp.ArmStar, Temp.TitleAttr );
		
		// All five slots are cleared first so a set with fewer weapons leaves no leftovers from a
		// previous draw; slots past the map's size stay hidden.
		m_TitleStarBG01UISprite.gameObject.SetActive( false );
		m_TitleStarBG02UISprite.gameObject.SetActive( false );
		m_TitleStarBG03UISprite.gameObject.SetActive( false );
		m_TitleStarBG04UISprite.gameObject.SetActive( false );
		m_TitleStarBG05UISprite.gameObject.SetActive( false );
		
		m_TitleStar01UILabel.text = string.Empty;
		m_TitleStar02UILabel.text = string.Empty;
		m_TitleStar03UILabel.text = string.Empty;
		m_TitleStar04UILabel.text = string.Empty;
		m_TitleStar05UILabel.text = string.Empty;
		
		m_TitleStar01WeaponID = 0;
		m_TitleStar02WeaponID = 0;
		m_TitleStar03WeaponID = 0;
		m_TitleStar04WeaponID = 0;
		m_TitleStar05WeaponID = 0;
		
		// length is a 1-based slot counter that walks the dictionary order. A sixth or later
		// weapon falls to the default case, which logs an error, and that weapon gets no slot.
		int length = 1;
	    foreach (KeyValuePair<uint, WeaponTemplate> v in WeaponMap) 
	    {
			if(m_IsShowLog)
			{
				string str = string.Format( "GameObject:{0}, Count:{1}, Name:{2}, TitlePic:{3}, ColTitlePic:{4}", gameObject.name, WeaponMap.Count, v.Value.Name, v.Value.TitlePic, v.Value.ColTitlePic );
				Debug.Log( Sc + str );
			}
			
		    switch( length ){
		    case 1:
				m_TitleStar01WeaponID = v.Value.ID;
				ChangeItem( v.Value, m_TitleStar01UISprite, m_TitleStarBG01UISprite, m_TitleStar01UILabel, m_TitleStarSaleState01UISprite );
		        break;
		    case 2:
				m_TitleStar02WeaponID = v.Value.ID;
				ChangeItem( v.Value, m_TitleStar02UISprite, m_TitleStarBG02UISprite, m_TitleStar02UILabel, m_TitleStarSaleState02UISprite );
		        break;
		    case 3:
				m_TitleStar03WeaponID = v.Value.ID;
				ChangeItem( v.Value, m_TitleStar03UISprite, m_TitleStarBG03UISprite, m_TitleStar03UILabel, m_TitleStarSaleState03UISprite );
				break;
		    case 4:
				m_TitleStar04WeaponID = v.Value.ID;
				ChangeItem( v.Value, m_TitleStar04UISprite, m_TitleStarBG04UISprite, m_TitleStar04UILabel, m_TitleStarSaleState04UISprite );
				break;
			case 5:
				m_TitleStar05WeaponID = v.Value.ID;
				ChangeItem( v.Value, m_TitleStar05UISprite, m_TitleStarBG05UISprite, m_TitleStar05UILabel, m_TitleStarSaleState05UISprite );
				break;
		    default:
		        Debug.LogError( Sc + "ChangeStrUIUISprite, Out of range");
		        break;
		    }

			length++;
		}
	}
	
	/// <summary>
	/// Draws one slot and adds to the row's counters. In training mode the whole slot is drawn as
	/// fully collected.
	/// </summary>
	private void ChangeItem( WeaponTemplate WeaponTemp, UISprite TitleStarUISprite, UISprite TitleStarBGUISprite, UILabel TitleStarUILabel, UISprite TitleStarSaleStateUISprite )
	{
		string Sc = LOG_SCOPE + "ChangeItem:";
		if(m_IsShowLog)
		{
			Debug.Log( Sc );
		}
		
		if( TrainManager.Instance.ShowCollectTrain1 )
		{
			ChangeItemByTrain( WeaponTemp, TitleStarUISprite, TitleStarBGUISprite, TitleStarUILabel, TitleStarSaleStateUISprite );
			return;
		}

		//沒有該武器的情況
		if( GameClient.GetGameClient().FindArmCollectByList( WeaponTemp.ID ) == null )
		{
			// Unowned weapon: only the locked background shows, its button is disabled, and the
			// row can no longer be fully rewarded.
			TitleStarUISprite.gameObject.SetActive( false );
			TitleStarBGUISprite.gameObject.SetActive( true );
			TitleStarUILabel.gameObject.SetActive( false );
			TitleStarSaleStateUISprite.gameObject.SetActive( false );
			UIHelper.ChangePicAndMakePixelPerfect( TitleStarBGUISprite, "CollectPropertyBig0", false );
			UIHelper.EnableUIButton( TitleStarBGUISprite.gameObject, false );
			m_IsFullRewardUI = false;
		}
		//有該武器
		else
		{
			TitleStarUISprite.gameObject.SetActive( true );
			TitleStarBGUISprite.gameObject.SetActive( true );
			TitleStarUILabel.gameObject.SetActive( true );
			TitleStarSaleStateUISprite.gameObject.SetActive(true);
			UIHelper.ChangePicAndMakePixelPerfect( TitleStarBGUISprite, WeaponTemp.ColTitlePic, true );
			UIHelper.ChangePicAndMakePixelPerfect( TitleStarUISprite, WeaponTemp.ColArmPic, true );
			
			if(m_IsShowLog)
			{
				Debug.Log( WeaponTemp.ID + "," + WeaponTemp.TitleStar + ", WeaponTemp:" + WeaponTemp.Name );
			}

			// Owned but below the needed count clears the full flag; otherwise the weapon counts
			// as fully collected. Owned weapons always add to m_HaveWeaponTypeCount.
			if( GameClient.GetGameClient().FindArmCollectByList( WeaponTemp.ID ).Num < WeaponSystem.GetInstance().GetWeaponNeedCount(WeaponTemp) )
			{
				m_IsFullRewardUI = false;
			}
			else
			{
				m_FullWeaponTypeCount++;
			}
			m_HaveWeaponTypeCount++;
			
			if(m_IsShowLog)
			{
				Debug.Log( WeaponTemp.ID + "," + WeaponTemp.TitleStar + ", WeaponTemp:" + WeaponTemp.Name );
			}

			// Shows owned versus needed, for example 3 owned of 5 needed gives "3/5".
			TitleStarUILabel.text = GameClient.GetGameClient().FindArmCollectByList( WeaponTemp.ID ).Num + "/" + WeaponSystem.GetInstance().GetWeaponNeedCount(WeaponTemp);
			
			APIResult.HangSellArm kHangSellArmResult = GameClient.GetGameClient().FindHangSellArmByList( WeaponTemp.ID );
			// A sale listing with Num 0 gets one marker and any other Num gets another; with no
			// listing the marker is hidden.
			if( kHangSellArmResult != null )
			{
				if( kHangSellArmResult.Num == 0 )
				{
					UIHelper.ChangePicAndMakePixelPerfect( TitleStarSaleStateUISprite, "Collect021", true );
				}
				else
				{
					UIHelper.ChangePicAndMakePixelPerfect( TitleStarSaleStateUISprite, "Collect020", true );
				}
			}
			else
			{
				TitleStarSaleStateUISprite.gameObject.SetActive(false);
			}
			
			// A pending verified order for a new weapon matching this slot overrides the sale
			// marker set above.
			if( WeaponCollectionStage.GetInstance().m_VerifyOrderWebClientRequest != null 
				&& WeaponCollectionStage.GetInstance().m_VerifyOrderWebClientRequest.m_IsNewWeapon 
				&& WeaponTemp.ID == WeaponCollectionStage.GetInstance().m_VerifyOrderWebClientRequest.m_WeaponID )
			{
				TitleStarSaleStateUISprite.gameObject.SetActive(true);
				UIHelper.ChangePicAndMakePixelPerfect( TitleStarSaleStateUISprite, "Collect019", true );
			}	
		}
	}
	
	/// <summary>
	/// Training display: every slot counts as both owned and full, the label reads need over need
	/// (for example "5/5"), and the sale marker is hidden.
	/// </summary>
	private void ChangeItemByTrain( WeaponTemplate WeaponTemp, UISprite TitleStarUISprite, UISprite TitleStarBGUISprite, UILabel TitleStarUILabel, UISprite TitleStarSaleStateUISprite )
	{
		TitleStarUISprite.gameObject.SetActive( true );
		TitleStarBGUISprite.gameObject.SetActive( true );
		TitleStarUILabel.gameObject.SetActive( true );
		TitleStarSaleStateUISprite.gameObject.SetActive( true );
		UIHelper.ChangePicAndMakePixelPerfect( TitleStarBGUISprite, WeaponTemp.ColTitlePic, true );
		UIHelper.ChangePicAndMakePixelPerfect( TitleStarUISprite, WeaponTemp.ColArmPic, true );
		
		m_FullWeaponTypeCount++;
		m_HaveWeaponTypeCount++;
		
		TitleStarUILabel.text = WeaponSystem.GetInstance().GetWeaponNeedCount(WeaponTemp) + "/" + WeaponSystem.GetInstance().GetWeaponNeedCount(WeaponTemp);
		TitleStarSaleStateUISprite.gameObject.SetActive( false );
	}
	
    public void OnClickTitleStarUIButton()
	{
		string Sc = LOG_SCOPE + "OnClicTitleStarUIButton:";
		if(m_IsShowLog)
		{
			Debug.Log( Sc );
		}
		
		if( !m_IsCheckGameObjectSuccess )
		{
			return;
		}
		
		uint WeaponID = 0;
		bool kIsInHangSell = false;
		
		// The slot is chosen by the touched object's name containing "01" to "05", tested in that
		// order with the first match winning. If none matches, WeaponID stays 0.
		if( UICamera.currentTouch.current.name.Contains( "01" ) )
		{
			WeaponID = m_TitleStar01WeaponID;
		}
		else if( UICamera.currentTouch.current.name.Contains( "02" ) )
		{
			WeaponID = m_TitleStar02WeaponID;
		}
		else if( UICamera.currentTouch.current.name.Contains( "03" ) )
		{
			WeaponID = m_TitleStar03WeaponID;
		}
		else if( UICamera.currentTouch.current.name.Contains( "04" ) )
		{
			WeaponID = m_TitleStar04WeaponID;
		}
		else if( UICamera.currentTouch.current.name.Contains( "05" ) )
		{
			WeaponID = m_TitleStar05WeaponID;
		}
		
		// In training mode the click does nothing after the slot is resolved.
		if( TrainManager.Instance.ShowCollectTrain1 )
		{
			return;
		}
		
		APIResult.ArmCollect kArmCollectResult = GameClient.GetGameClient().FindArmCollectByList( WeaponID );
		// A weapon the player does not own opens the sell panel as a new-weapon request with
		// quantity 1.
		if( kArmCollectResult == null )
		{
			//new weapon
			WeaponSellUIRequest Request0 = new WeaponSellUIRequest( false, 1, WeaponID );
			WeaponCollectionStage.GetInstance().m_WeaponSellUI.OnShowWeaponSellUI( Request0 );
		}
		//選擇武器模式
		else if( WeaponCollectionStage.GetInstance().m_Mode == WeaponCollectionStage.EMode.EM_SELECT_WEAPON )
		{
			WeaponCollectionStage.GetInstance().m_WeaponInfoUI.OnShowWeaponInfoUI( WeaponID );
		}
		else
		{
			APIResult.HangSellArm kHangSellArmResult = GameClient.GetGameClient().FindHangSellArmByList( WeaponID );
			if( kHangSellArmResult != null )
			{
				kIsInHangSell = true;
			}

			// An owned weapon that is already listed for sale opens nothing; otherwise the sell
			// panel opens with the owned quantity and the collection entry's Id.
			if( !kIsInHangSell )
			{
				WeaponSellUIRequest Request = new WeaponSellUIRequest( kIsInHangSell, kArmCollectResult.Num, (uint)kArmCollectResult.Id );
				WeaponCollectionStage.GetInstance().m_WeaponSellUI.OnShowWeaponSellUI( Request );
			}
		}
	}
	
    public void OnClickRewardUIButton()
	{
		string Sc = LOG_SCOPE + "OnClickRewardUIButton:";
		if(m_IsShowLog)
		{
			Debug.Log( Sc );
		}
		
		if( !m_IsCheckGameObjectSuccess )
		{
			return;
		}
		
		// Looks the reward up again by the ID stored in ChangeRewardUISprite. The button is
		// disabled whenever that ID is not set.
		WeaponCollectRewardTemplate kWeaponCollectRewardTemplate = TableManager.GetWeaponCollectRewardTemplate( m_RewardWeaponCollecRewardID );
		ItemTemplate rewardItemTemplate = TableManager.GetItemTemplate( kWeaponCollectRewardTemplate.RewardIdx );
		int Count = (int)kWeaponCollectRewardTemplate.RewardNum;
		string DisplayText = rewardItemTemplate.Name;
		string SpriteName = rewardItemTemplate.Pic;
		
		CollectRewardWebClientRequest Msg = new CollectRewardWebClientRequest( (int)m_RewardWeaponCollecRewardID );
		
		WeaponRewardUIRequest Request = new WeaponRewardUIRequest( WeaponRewardUIRequest.Type.ET_ITEM, DisplayText, SpriteName, Count );
		// The reward panel is given this object and the OnCollectRewardAPI name as its callback,
		// so the collect request is sent from there rather than here.
		Request.CallBackGameObject = gameObject;
		Request.CallbackFunctionName = CollectRewardAPIFunctionName;
		Request.Msg = Msg;
		WeaponCollectionStage.GetInstance().m_WeaponRewardUI.OnShowWeaponRewardUI( Request );
	}
	
	public void OnCollectRewardAPI( CollectRewardWebClientRequest Request )
	{
		string Sc = LOG_SCOPE + "OnCollectRewardAPI:";
		if(m_IsShowLog)
		{
			Debug.Log( Sc );
		}
		
		// Success and fail are routed back to this object by method name before
		// GameClient.HandleRequest sends the request.
		Request.TargetGameObject = gameObject;
		Request.SuccessCallback = CollectRewardAPISuccessFunctionName;
		Request.FailCallback = CollectRewardAPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest( Request );
	}
	
	public void OnCollectRewardAPISuccess( WebClientRequest Req )
	{
		string Sc = LOG_SCOPE + "OnCollectRewardAPISuccess:";
		if(m_IsShowLog)
		{
			Debug.Log( Sc );
		}
		
		CollectRewardWebClientRequest Request = (CollectRewardWebClientRequest)Req;
		
		// A result code of 1 redraws the whole collection screen, and with it this row. Any other
		// code is passed to the shared error box.
		if( Request.m_Result.Result == 1 )
		{
			WeaponCollectionStage.GetInstance().m_WeaponCollectionUI.OnShowWeaponCollectionUI();
		}
		else
		{
			Main.GetInstance().ShowErrorMessageBox( Req, Request.m_Result.Result );
		}
    }
	
	/// <summary>
	/// Transport failure: logs an error and shows the translated link-failure message instead of
	/// the server result.
	/// </summary>
	public void OnCollectRewardAPIFail( WebClientRequest Req )
	{
		string Sc = LOG_SCOPE + "OnCollectRewardAPIFail:";
		Debug.LogError( Sc );
		
		MessageBoxUIRequest Request = new MessageBoxUIRequest ();
		Request.Content = StringTranslator.GetText( "WARNING_LINK_FAIL" );
		
		Main.GetInstance().m_MessageBoxUI.OnShowMessageBoxUI( Request );
	}
}
