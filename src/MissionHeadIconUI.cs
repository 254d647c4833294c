/*
 * Drives four town head icons, one per slot of the client's MissionDataList, each showing an
 * accepted mission's portrait and a new or complete badge. ReflashUI rebuilds the icon-to-mission
 * map and the per-type states and shows accepted missions. When asked, it also picks a mission for
 * each empty slot (a random daily one, the successor of the last passed one, or the type's first)
 * and asks the server to accept it. A successful accept fetches mission info again, and
 * m_nInfoAfterMissionGetCount makes that refresh send no further accepts. Clicking an icon opens
 * the mission UI, playing the story first for unread missions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MissionHeadIconUI : QuamezoRootUI
{
    #region |=.=.=.=.=.=.=.= 宣告區 =.=.=.=.=.=.=.=|
    public const string LOG_SCOPE = "MissionHeadIconUI:";
    static bool m_IsShowLog = false;

    /// <summary>
    /// The Success and Fail strings are handed to requests as callback names on this object and
    /// match the public methods below, so they must be kept in step if those methods are renamed.
    /// </summary>
    const string    MissionInfoAPIFunctionName =       "OnMissionInfoAPI";
    const string    MissionInfoAPISuccessFunctionName = "OnMissionInfoAPISuccess";
    const string    MissionInfoAPIFailFunctionName =    "OnMissionInfoAPIFail";
    const string    MissionGetAPIFunctionName =         "OnMissionGetAPI";
    const string    MissionGetAPISuccessFunctionName =  "OnMissionGetAPISuccess";
    const string    MissionGetAPIFailFunctionName =     "OnMissionGetAPIFail";
    #endregion
	#region |=.=.=.=.=.=.=.= 變數區 =.=.=.=.=.=.=.=|
    /// <summary>
    /// IDs of every template whose Type is the daily type; empty daily slots draw from this pool.
    /// </summary>
    List<uint> m_RandomMissionList = new List<uint>();
    /// <summary>
    /// Maps each icon GameObject to the MissionId in its slot, so a click can find its mission from
    /// the touched object; cleared and refilled on every ReflashUI.
    /// </summary>
    Dictionary<GameObject, int> m_HeadToIDMap = new Dictionary<GameObject, int>();

    /// <summary>
    /// False from the moment an info request is sent until one returns result 1; a failed reply
    /// leaves it false.
    /// </summary>
    [HideInInspector]
    public bool m_MissionInfoAPI = true;

    /// <summary>
    /// Count of mission info requests sent after a successful accept and not yet answered.
    /// </summary>
    int m_nInfoAfterMissionGetCount = 0;

    /// <summary>
    /// State per mission type from the latest refresh. Only slots with an accepted mission whose
    /// template was found add an entry, and _UpdateStateSprite reads it to choose the town badge.
    /// </summary>
    Dictionary<EMissionType, EMissionState> m_StateMap = new Dictionary<EMissionType, EMissionState>();
    #endregion
    #region |=.=.=.=.=.=.=.= 公共變數區 =.=.=.=.=.=.=.=|
    public ABUI2DSpriteRenderer m_MissionIcon01UIButton;
    public ABUI2DSpriteRenderer m_MissionIcon02UIButton;
    public ABUI2DSpriteRenderer m_MissionIcon03UIButton;
    public ABUI2DSpriteRenderer m_MissionIcon04UIButton;

    public UISprite m_MissionState01UISprite;
    public UISprite m_MissionState02UISprite;
    public UISprite m_MissionState03UISprite;
    public UISprite m_MissionState04UISprite;

    public UIGrid m_MissionIconGrid;
    #endregion

    //=====================================================
    //                      功能
    //=====================================================
    #region |=.=.=.=.=.=.=.= 初始化 =.=.=.=.=.=.=.=|
     /// <summary>
     /// UI 的初始化相關動作
     /// </summary>
     public override void InitByAwake()
     {
         // Builds the daily pool from the template table; nothing else in this class rebuilds it.
         _InitRandomMissionList();
     }
    #endregion
    #region |=.=.=.=.=.=.=.= Check =.=.=.=.=.=.=.=|
    /// <summary>
    /// 確認 GameObject 
    /// </summary>
    /// <returns>true:成功  false:失敗</returns>
    public override bool CheckGameObject()
    {
        string szScopeName = LOG_SCOPE;
        if (m_IsShowLog == true)
            Debug.Log(szScopeName);
        
        //確認物件
        if (m_MissionIcon01UIButton == null || m_MissionIcon02UIButton == null || m_MissionIcon03UIButton == null || m_MissionIcon04UIButton == null || m_MissionIconGrid == null)
        {
            Debug.LogError(szScopeName + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }
        return true;
    }

    /// <summary>
    /// 確認 UI GetData DataVar
    /// </summary>
    /// <returns>true:成功  false:失敗</returns>
    public override bool CheckData()
    {
        string szScopeName = LOG_SCOPE;
        if (m_IsShowLog == true)
            Debug.Log(szScopeName);
        
        // No data is held to check, since the icons read the client's mission list directly.
        return true;
    }

    /// <summary>
    /// UI.Data to Game.Show
    /// </summary>
    public override void DefaultUI()
    {
        string szScopeName = LOG_SCOPE;
        if (m_IsShowLog == true)
            Debug.Log(szScopeName);
        
        //確認物件
        if (CheckGameObject() == false)
            return;

        
        //隱藏按鈕
        m_MissionIcon01UIButton.gameObject.SetActive(false);
        m_MissionIcon02UIButton.gameObject.SetActive(false);
        m_MissionIcon03UIButton.gameObject.SetActive(false);
        m_MissionIcon04UIButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// 一些預設值
    /// </summary>
    public override void DefaultParameter()
    {
    }
    #endregion


	//=====================================================
	//                      對外函式
	//=====================================================
    #region |=.=.=.=.=.=.=.= 對外函式部分 =.=.=.=.=.=.=.=|
	/// <summary>
    /// 外部開啟
	/// </summary>
    public void	OnShowMissionHeadIconUI( )
	{
        string szScopeName = "MissionHeadIconUI:OnShowMissionHeadIconUI, ";
        if (m_IsShowLog == true)
            Debug.Log(szScopeName);
        
        //確認資料
        if (IsCheckSuccess(true) == false)
            return;

        //顯示
        ShowHideUI(true);

        //刷新UI
        ReflashUI(true);
	}

    /// <summary>
    /// 外部更新
    /// </summary>
    private void HandleUpdateAfterMissionGet()
    {
        // Refreshes with bSendAPI false, so slots still empty after an accept stay hidden and no
        // further accept request goes out.
        string szScopeName = "MissionHeadIconUI:HandleUpdateAfterMissionGet, ";
        if (m_IsShowLog == true)
            Debug.Log(szScopeName);

        //刷新UI
        ReflashUI(false);
    }

    /// <summary>
    /// 外部關閉
    /// </summary>
    public void	OnHideMissionHeadIconUI()
	{
        string szScopeName = "MissionHeadIconUI:OnHideMissionHeadIconUI, ";
        if (m_IsShowLog == true)
            Debug.Log(szScopeName);
        
        //顯示
        ShowHideUI(false);
	}

    /// <summary>
    /// 點米古ICON鈕時
    /// </summary>
    public void			OnClickMissionHeadIconUIButton()
    {
        string szScopeName = "MissionHeadIconUI:OnClickMissionHeadIconUIButton, ";
        if (m_IsShowLog == true)
            Debug.Log(szScopeName);
        
        if (IsCheckSuccess (true) == false) {
			return;
		}
      // The clicked object is the one NGUI reports for the current touch, and it must be one of
      // the four icons registered in m_HeadToIDMap.
      ClickMissionNPC(UICamera.currentTouch.current, false);
    }

    /// <summary>
    /// 依據不同情況點選 米古
    /// </summary>
    /// <param name="bForceShow">忽略讀取過強制顯示劇情</param>
    public void ClickMissionNPCByTrain(bool bForceShow)
    {
        // Always targets the first icon, with bForceShow deciding whether the story plays even
        // when already read.
        ClickMissionNPC(m_MissionIcon01UIButton.gameObject, bForceShow);
    }
    
    /// <summary>
    /// 依據不同情況點選 米古
    /// </summary>
    private void ClickMissionNPC(GameObject TouchObject, bool bForceShow)
    {
        string szScopeName = "MissionHeadIconUI:ClickMissionNPC:";

        GameObject Obj = TouchObject;
        int nID = 0;
        // Only ReflashUI fills this map, so before the first refresh any click lands in the error
        // branch below.
        if (m_HeadToIDMap.TryGetValue(Obj, out nID))
        {
            //確認是否要強制顯示劇情或是顯示接任務
            bool IsShowTalk = false;
            // The story plays when forced or when this mission ID is not yet in the read list;
            // otherwise the mission UI opens directly.
            if (bForceShow == true || GameClient.GetGameClient().ReadMissionIDList.Contains(nID) == false)
            {
                IsShowTalk = true;
            }

            //讀取過
            if (IsShowTalk == false)
            {
                //開啟任務UI
                TownStage.GetInstance().m_MissionUI.OnShowMissionUI(nID);
            }
            else  //顯示劇情
            
            {
                // Marks the mission read and saves at once, so the story is not replayed after a
                // restart and the next refresh no longer gives it the new badge.
                GameClient.GetGameClient().ReadMissionIDList.Add(nID);
                //儲存
                SaveMissionPlayerPrefs();

                //開啟 分歧劇情UI
                EntityLibrary.MissionPathTemplate MissionPath = EntityLibrary.TableManager.GetMissionPathTemplate((uint)nID);
                MissionDialogueUIRequest NewMsg = new MissionDialogueUIRequest(MissionPath.ID, MissionPath.BeginTalk);
                // When the dialogue finishes, or is skipped, it sends OnShowMissionUI with nID to
                // the mission UI object, so the player reaches the same mission UI a read mission
                // opens, only after the story.
                NewMsg.CallBackGameObject = TownStage.GetInstance().m_MissionUI.gameObject;
                NewMsg.CallbackFunctionName = "OnShowMissionUI";
                NewMsg.Msg = nID;
                TownStage.GetInstance().m_MissionDialogueUI.OnShowMissionDialogueUI(NewMsg);
            }
        }
        else
        {
            Debug.LogError(szScopeName + "TryGetValue is null");
        }
    }
    #endregion

	//=====================================================
	//                      內部函式
	//=====================================================
	#region |=.=.=.=.=.=.=.= 內部函式部分 Start =.=.=.=.=.=.=.=|
    //===== API =====

    /// <summary>
    /// 取得任務資訊
    /// </summary>
    public void OnMissionInfoAPI()
    {
        if (m_IsShowLog == true)
            Debug.Log("MissionHeadIconUI:OnMissionInfoAPI");
        
        m_MissionInfoAPI = false;

        //建立連線資料
        MissionInfoWebClientRequest Req = new MissionInfoWebClientRequest();
        Req.TargetGameObject = this.gameObject;
        Req.SuccessCallback = MissionInfoAPISuccessFunctionName;
        Req.FailCallback = MissionInfoAPIFailFunctionName;
        
        //關閉全螢幕轉圈
        Req.m_FullScreenAnimat = false;

        
        //送出連線
        GameClient.GetGameClient().HandleRequest(Req);
    }
    /// <summary>
    /// 取得任務資訊成功
    /// </summary>
    public void OnMissionInfoAPISuccess(WebClientRequest Req)
    {
        if (m_IsShowLog == true)
            Debug.Log("MissionHeadIconUI:OnMissionInfoAPISuccess");
        
        //解析要求資料
        MissionInfoWebClientRequest MissionInfoReq = (MissionInfoWebClientRequest)Req;
        // A result of 1 means success. A refresh that follows an accept sends no accept requests;
        // any other refresh passes true, so any slot still empty triggers an accept request.
        bool bAfterMissionGet = m_nInfoAfterMissionGetCount > 0;
        // The count is consumed whatever the result, so a failed reply cannot leave a later
        // refresh without accept requests.
        if (bAfterMissionGet == true)
            m_nInfoAfterMissionGetCount--;
        if (MissionInfoReq.m_Result.Result == 1)
		{
            //資訊
			m_MissionInfoAPI = true;

            //更新資料
            if (bAfterMissionGet == true)
                HandleUpdateAfterMissionGet();
            else
                ReflashUI(true);
		}
		else
		{
            //不行
			m_MissionInfoAPI = false;
			// Only the error for the returned code is shown; the icons are not refreshed.
			Main.GetInstance().ShowErrorMessageBox(Req, MissionInfoReq.m_Result.Result);
		}
    }
    /// <summary>
    /// 取得任務資訊失敗
    /// </summary>
    public void OnMissionInfoAPIFail(WebClientRequest Req)
    {
        Debug.LogError("MissionHeadIconUI:OnMissionInfoAPIFail");
        // Consumes the pending count on a transport failure too, keeping it equal to the info
        // replies still expected.
        if (m_nInfoAfterMissionGetCount > 0)
            m_nInfoAfterMissionGetCount--;
        
        //通訊錯誤
        m_MissionInfoAPI = false;
        Main.GetInstance().ShowLinkErrorMessageBox();
    }

    /// <summary>
    /// 交旨條件連線
    /// </summary>
    public void OnMissionGetAPI(uint MissionPathTemplateID)
    {
        if (m_IsShowLog == true)
            Debug.Log("MissionHeadIconUI:OnMissionGetAPI");

        //建立連線資料
        MissionGetWebClientRequest Req = new MissionGetWebClientRequest(MissionPathTemplateID);
        Req.TargetGameObject = this.gameObject;
        Req.SuccessCallback = MissionGetAPISuccessFunctionName;
        Req.FailCallback = MissionGetAPIFailFunctionName;


        //送出連線
        GameClient.GetGameClient().HandleRequest(Req);
    }
    /// <summary>
    /// 交旨條件連線
    /// </summary>
    public void OnMissionGetAPISuccess(WebClientRequest Req)
    {
        if (m_IsShowLog == true)
            Debug.Log("MissionHeadIconUI:OnMissionGetAPISuccess");
        
        //解析要求資料
        MissionGetWebClientRequest MissionReq = (MissionGetWebClientRequest)Req;
        if (MissionReq.m_Result.Result == 1)
        {
            // After a successful accept, mission info is fetched again; that refresh then shows
            // the new mission without sending further accept requests.
            m_nInfoAfterMissionGetCount++;
            OnMissionInfoAPI();
        }
        else
        {
            //不行
            Main.GetInstance().ShowErrorMessageBox(Req, MissionReq.m_Result.Result);
        }
    }

    /// <summary>
    /// 交旨條件連線
    /// </summary>
    public void OnMissionGetAPIFail(WebClientRequest Req)
    {
        Debug.LogError("MissionHeadIconUI:OnMissionGetAPIFail");
        // A transport failure leaves the slot as it was, and no new request is sent from here.
        Main.GetInstance().ShowLinkErrorMessageBox();
    }


    /// <summary>
    /// 初始化隨機任務資料
    /// </summary>
    void _InitRandomMissionList()
    {
        string szScopeName = "MissionHeadIconUI:_InitRandomMissionList:";

        //清除
        m_RandomMissionList.Clear();

        //準備資料
       foreach (KeyValuePair<Peldevio.TableKey, EntityLibrary.MissionPathTemplate> Data in EntityLibrary.TableManager.GetMissionPathTemplateTable().m_Container)
       {
           // Type is compared with the daily enum value cast to uint; other types never enter the
           // pool.
           EntityLibrary.MissionPathTemplate Row = Data.Value;
           //加入隨機列表
           if (Row.Type == (uint)EMissionType.ECG_DAILY)
           {
                m_RandomMissionList.Add(Row.ID);
           }
       }

       if (m_IsShowLog == true)
       {
           Debug.Log(szScopeName + "count:" + m_RandomMissionList);
       }
    }

    /// <summary>
    /// 刷新UI
    /// </summary>
    /// <param name="bSendAPI">是否需要發送API</param>
    void ReflashUI(bool bSendAPI)
	{
        string szScopeName = "MissionHeadIconUI:ReflashUI:";

        if(m_IsShowLog == true)
            Debug.Log(szScopeName+"MissionDataList.Count:"+GameClient.GetGameClient().MissionDataList.Count);

        m_StateMap.Clear();
        m_HeadToIDMap.Clear();
        // Positions 0 to 3 are read directly, so MissionDataList must hold at least four entries
        // or the List indexer throws; icons 01 to 04 take the IDs at positions 0 to 3.
        m_HeadToIDMap.Add(m_MissionIcon01UIButton.gameObject, GameClient.GetGameClient().MissionDataList[0].MissionId);
        m_HeadToIDMap.Add(m_MissionIcon02UIButton.gameObject, GameClient.GetGameClient().MissionDataList[1].MissionId);
        m_HeadToIDMap.Add(m_MissionIcon03UIButton.gameObject, GameClient.GetGameClient().MissionDataList[2].MissionId);
        m_HeadToIDMap.Add(m_MissionIcon04UIButton.gameObject, GameClient.GetGameClient().MissionDataList[3].MissionId);
        //遍歷顯示任務
        for (int i = 0; i < GameClient.GetGameClient().MissionDataList.Count; i++)
        {
            APIResult.MissionData Mission = GameClient.GetGameClient().MissionDataList[i];
            // The mission type is the list position plus one; the switch sends each type to its
            // own icon and badge, and a type with no case only logs an error.
            EMissionType eType = (EMissionType)(i + 1);
            switch ((EMissionType)eType)
            {
                case EMissionType.EMT_GUILD:
                    _UpdateHeadSprite(bSendAPI, Mission, m_MissionIcon01UIButton, eType, m_MissionState01UISprite);
                    break;
                case EMissionType.ECG_DAILY:
                    _UpdateHeadSprite(bSendAPI, Mission, m_MissionIcon02UIButton, eType, m_MissionState02UISprite);
                    break;
                case EMissionType.ECG_KINGDOM:
                    _UpdateHeadSprite(bSendAPI, Mission, m_MissionIcon03UIButton, eType, m_MissionState03UISprite);
                    break;
                case EMissionType.ECG_APPRENTICE:
                    _UpdateHeadSprite(bSendAPI, Mission, m_MissionIcon04UIButton, eType, m_MissionState04UISprite);
                    break;
                default:
                    Debug.LogError(szScopeName + "out of range, eType=" + eType);
                    break;
            }
        } //end:遍歷顯示任務
        
		//reposition
		m_MissionIconGrid.Reposition();

        //任務狀態
        _UpdateStateSprite();
	}

    /// <summary>
    /// 更新任務頭像
    /// </summary>
    void _UpdateHeadSprite(bool bSendAPI, APIResult.MissionData Mission, ABUI2DSpriteRenderer HeadSprite, EMissionType eType, UISprite StateSprite)
    {
        string szScopeName = "MissionHeadIconUI:_UpdateHeadSprite:";

        if (m_IsShowLog == true)
            Debug.Log(szScopeName + "MissionId:" + Mission.MissionId + ", bSendAPI=" + bSendAPI);

        //三態
        HeadSprite.gameObject.SetActive(false);
        // The icon was just hidden, so only an accepted mission with a template becomes visible;
        // an empty slot stays hidden and, with bSendAPI false, nothing else happens.
        if (Mission.MissionId != 0) //已接任務
        {
            _UpdateOldHeadSprite(Mission, HeadSprite, eType, StateSprite);
        }
        else if (bSendAPI == true) //尚未接任務
        {
            // A mission accepted from here appears only after the server accepts it and the
            // follow-up info refresh runs.
            _UpdateNewHeadSprite(Mission, eType);
        }
    }

    /// <summary>
    /// 刷新已接任務
    /// </summary>
    void _UpdateOldHeadSprite(APIResult.MissionData Mission, ABUI2DSpriteRenderer HeadSprite, EMissionType eType, UISprite StateSprite)
    {
        string szScopeName = "MissionHeadIconUI:_UpdateOldHeadSprite:";

        if (m_IsShowLog == true)
            Debug.Log(szScopeName + "MissionId:" + Mission.MissionId);

        //判斷狀態
        EMissionState eState = _GetMissionState(Mission.MissionId);
        // The badge is set before the template lookup, so it shows the state even if the lookup
        // below fails and the icon stays hidden.
        _SetStateSprite(eState, StateSprite);

        if (eType == EMissionType.ECG_DAILY)  //隨機
        {
            //ID
            uint nID = (uint)Mission.MissionId;

            EntityLibrary.MissionPathTemplate Table = EntityLibrary.TableManager.GetMissionPathTemplate(nID);
            // A missing template returns before the state is recorded, so this type does not
            // affect the town badge.
            if (Table == null)
            {
                Debug.LogError(szScopeName + "_Table not found, id=" + nID);
                return;
            }

            //ChangePic          
            HeadSprite.gameObject.SetActive(true);
            HeadSprite.SpriteName = Table.LittlePic;
        }
        else  //一般
        {
            //ID
            uint nID = (uint)Mission.MissionId;

            //GetTable
            EntityLibrary.MissionPathTemplate Table = EntityLibrary.TableManager.GetMissionPathTemplate(nID);
            if (Table == null)
            {
                Debug.LogError(szScopeName + "_Table not found, id=" + nID);
                return;
            }

            //ChangePic
            HeadSprite.gameObject.SetActive(true);
            HeadSprite.SpriteName = Table.LittlePic;
        }

        //============================

        //判斷顯示狀態
        if (HeadSprite.gameObject.activeSelf == false)
        {
            eState = EMissionState.EMS_NONE;
        }

        //記錄狀態
        if (m_StateMap.ContainsKey(eType) == false)
        {
            // The map is cleared each refresh, so each type ends up with one entry.
            m_StateMap.Add(eType, eState);
        }
        else
        {
            m_StateMap[eType] = eState;
        }
    }

    /// <summary>
    /// 刷新尚未接任務
    /// </summary>
    void _UpdateNewHeadSprite(APIResult.MissionData Mission, EMissionType eType)
    {
        string szScopeName = "MissionHeadIconUI:_UpdateNewHeadSprite:";

        if (m_IsShowLog == true)
            Debug.Log(szScopeName + "MissionId:" + Mission.MissionId);

        // Daily slots always draw from the random pool, even when PassMission is set; other types
        // follow the chain from the last passed mission or start at the type's first mission.
        if (eType == EMissionType.ECG_DAILY)  //隨機
        {
            _UpdateNewHeadSpriteByDaily(Mission, eType);
        }
        else if (Mission.PassMission != 0)  //有PassMission, 依照Pass的MissionID的NextMissionID
        {
            _UpdateNewHeadSpriteByPass(Mission, eType);
        }
        else  //無PassMission, 表示是一開始, 依據對應的類別, 讀取StartMissionTypeX的欄位, 記錄起始ID, 再發送接任務的API
        {
            _UpdateNewHeadSpriteByFirst(Mission, eType);
        }
    }

    void _UpdateNewHeadSpriteByDaily(APIResult.MissionData Mission, EMissionType eType)
    {
        string szScopeName = "MissionHeadIconUI:_UpdateNewHeadSpriteByDaily:";

        if (m_IsShowLog == true)
            Debug.Log(szScopeName + "MissionId:" + Mission.MissionId);

        //是否到12點了
        if (_CheckDailyMissionAcceptTime() == false)
        {
            // Once a daily mission has been accepted on the current server date, an empty daily
            // slot sends nothing.
            if (m_IsShowLog == true)
                Debug.Log(szScopeName + "skip by time");
            return;
        }

        //比對清單
        List<int> _RandomList = new List<int>();
        // Keeps only pool missions inside the daily level window of _CheckDailyMissionAcceptLv.
        for (int i = 0; i < m_RandomMissionList.Count; i++ )
        {
            uint nMissionID = m_RandomMissionList[i];
            if (_CheckDailyMissionAcceptLv(nMissionID) == true)
            {
                if (m_IsShowLog == true)
                    Debug.Log(szScopeName + "_RandomList.Add:" + nMissionID);
                _RandomList.Add((int)nMissionID);
            }
        }

        //檢查清單可用的
        if (_RandomList.Count <= 0)
        {
            // No mission fits the player's level, so the slot stays empty and no request is sent.
            Debug.LogError(szScopeName + "_RandomList empty");
            return;
        }

        //隨機取值
        int _nRandom = _DecideAcceptRandomMissionIndex(_RandomList.Count - 1);


        // Checks the index from either the random or the test path before it is used.
        if (_nRandom < 0 || _nRandom >= _RandomList.Count)
        {
            Debug.LogError(szScopeName + "out of range, _nRandom=" + _nRandom);
            return;
        }


        uint nAcceptMissionID = (uint)_RandomList[_nRandom];

        OnMissionGetAPI(nAcceptMissionID);
    }

    /// <summary>
    /// 取得隨機任務INDEX
    /// </summary>
    int _DecideAcceptRandomMissionIndex(int nMax)
    {
        //亂數值
        int nRandom = 0;

        // With ENABLE_TEST_RANDOM_MISSION set, indices cycle in turn. Otherwise Random.Range with
        // int bounds excludes its maximum, so nMax + 1 gives 0 to nMax inclusive. Example: 5
        // candidates give nMax 4, and Range(0, 5) returns 0 to 4.
        if (Main.ENABLE_TEST_RANDOM_MISSION == true)
        {
            nRandom = _GetDebugRandomMissionIndex(nMax);
        }
        else
        {
            nRandom = UnityEngine.Random.Range(0, nMax + 1);
        }
        
        return nRandom;
    }

    /// <summary>
    /// 取得隨機任務Index, debug用
    /// </summary>
    int _GetDebugRandomMissionIndex(int nMax)
    {
        // Increments before returning, so the first index is 1 unless nMax is 0. Example with nMax
        // 2: 1, 2, 0, 1, 2, 0.
        m_nDebugRandomMissionIndex++;
        if (m_nDebugRandomMissionIndex > nMax)
        {
            m_nDebugRandomMissionIndex = 0;
        }

        return m_nDebugRandomMissionIndex;
    }
    /// <summary>
    /// Static, so the cycling position is shared by all instances and carries across refreshes.
    /// </summary>
    static int m_nDebugRandomMissionIndex = 0;

    /// <summary>
    /// 檢查是否可接任務, by 等級
    /// </summary>
    bool _CheckNormalMissionAcceptLv(uint unMissionID)
    {
        // Accepts any mission whose required level is at or below the player's level; a missing
        // template refuses.
        string szScopeName = "MissionHeadIconUI:_CheckNormalMissionAcceptLv:";

        //查表
        EntityLibrary.MissionPathTemplate Table = EntityLibrary.TableManager.GetMissionPathTemplate(unMissionID);
        if (Table == null)
        {
            Debug.LogError(szScopeName + "_Table null, id=" + unMissionID);
            return false;
        }
        
        //比對
        if (Table.RequireLv <= GameClient.GetGameClient().PlayerInfoData.Lv)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// 檢查是否可接任務, by 等級
    /// </summary>
    bool _CheckDailyMissionAcceptLv(uint unMissionID)
    {
        string szScopeName = "MissionHeadIconUI:_CheckDailyMissionAcceptLv:";

        int nOwnLv = GameClient.GetGameClient().PlayerInfoData.Lv;
        // A daily mission fits when its required level lies between the player's level minus
        // MissionLvOffsetType2 and the player's level. Example: level 30 with offset 5 accepts
        // required levels 25 to 30.
        int nMissionLvOffset = EntityLibrary.TableManager.GetParameterData().MissionLvOffsetType2;

        //查表
        EntityLibrary.MissionPathTemplate Table = EntityLibrary.TableManager.GetMissionPathTemplate(unMissionID);
        if (Table == null)
        {
            Debug.LogError(szScopeName + "_Table null, id=" + unMissionID);
            return false;
        }

        //米乾等級
        int nRequireLv = (int)Table.RequireLv;

        //比對
        if (nRequireLv <= nOwnLv && nRequireLv >= nOwnLv - nMissionLvOffset  )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 檢查是否可接任務, by 時間
    /// </summary>
    bool _CheckDailyMissionAcceptTime()
    {
        //GM
        if (Main.ENABLE_TEST_RANDOM_MISSION == true)
        {
            // The test flag lifts the once-a-day limit.
            return true;
        }

        //上回接每日任務時間
        int nDailyMissionAcceptTime = GetDailyMissionAcceptTime();

        //沒有上次時間, 可以接
        if (nDailyMissionAcceptTime == 0)
        {
            // A Time of 0 means no daily accept is recorded.
            return true;
        }

        //上次時間
        DateTime recordTime = QuamezoHelper.GetDateTime(nDailyMissionAcceptTime.ToString());
        //這次時間
        DateTime newTime = GameClient.GetGameClient().GetServerNow();


        //不同天
        if (recordTime.Date != newTime.Date)
        {
            // Only calendar dates are compared, so an accept recorded late yesterday allows a new
            // one as soon as the server's date has changed, while one from earlier today blocks
            // it.
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// 刷新尚未接任務 by PassMission
    /// </summary>
    void _UpdateNewHeadSpriteByPass(APIResult.MissionData Mission, EMissionType eType)
    {
        string szScopeName = "MissionHeadIconUI:_UpdateNewHeadSpriteByPass:";

        if (m_IsShowLog == true)
            Debug.Log(szScopeName + "MissionId:" + Mission.MissionId);
        
        //由PassMisiionID 看 NexTMissionID
        uint nMissionID = (uint)Mission.PassMission;
        //查表
        EntityLibrary.MissionPathTemplate Table = EntityLibrary.TableManager.GetMissionPathTemplate(nMissionID);
        if (Table == null)
        {
            Debug.LogError(szScopeName + "_PassTable not found, id=" + nMissionID);
            return;
        }

        //上一個任務的NextMissionID
        nMissionID = Table.NextMission;
        
        //無效
        if (nMissionID == 0)
        {
            // NextMission 0 ends the chain, and nothing more is accepted for this type.
            return;
        }

        //等級檢查
        if (_CheckNormalMissionAcceptLv(nMissionID) == true)
        {
            //發送任務接取
            OnMissionGetAPI(nMissionID);
        }
    }

    /// <summary>
    /// 刷新尚未接任務 by firset,依據任務類別
    /// </summary>
    void _UpdateNewHeadSpriteByFirst(APIResult.MissionData Mission, EMissionType eType)
    {
        string szScopeName = "MissionHeadIconUI:_UpdateNewHeadSpriteByFirst:";

        if (m_IsShowLog == true)
            Debug.Log(szScopeName + "MissionId:" + Mission.MissionId);
        
        //記錄起始ID
        uint nMissionID = 0;

        //依類別
        switch (eType)
        {
            case EMissionType.EMT_GUILD:
                nMissionID = (uint)EntityLibrary.TableManager.GetParameterData().StartMissionType1;
                break;
            case EMissionType.ECG_KINGDOM :
                nMissionID = (uint)EntityLibrary.TableManager.GetParameterData().StartMissionType3;
                break;
            case EMissionType.ECG_APPRENTICE:
                nMissionID = (uint)EntityLibrary.TableManager.GetParameterData().StartMissionType4;
                break;
            // A type without a start entry, the daily type included, logs an error and leaves the
            // ID at 0 for the level check below.
            default:
                Debug.LogError(szScopeName + "out of range, eType:" + eType);
                break;
        }

        if (m_IsShowLog == true)
            Debug.Log(szScopeName + "start id:" + nMissionID);
        
        //等級檢查
        if (_CheckNormalMissionAcceptLv(nMissionID) == true)
        {
            //發送任務接取
            OnMissionGetAPI(nMissionID);
        }
    }
    


    /// <summary>
    /// 任務 有檢查是否已讀過
    /// </summary>
    public static void LoadMissionPlayerPrefs()
    {
        string szScopeName = "MissionHeadIconUI:LoadMissionPlayerPrefs:";

        // Read IDs are stored as one string under this key, and loading splits it on '|'.
        if (PlayerPrefs.HasKey("MISSION_READ_LIST" ))
        {
            //取出字串
            string szResult = PlayerPrefs.GetString("MISSION_READ_LIST");

            //拆分
            GameClient.GetGameClient().ReadMissionIDList = QuamezoHelper.GetTempList<int>(szResult, '|');

            //Log
            if (m_IsShowLog == true)
            {
                Debug.Log(szScopeName + "Value=" + szResult);
            }
        }
        else
        {
            //new
            GameClient.GetGameClient().ReadMissionIDList = new List<int>();

            //Log
            if (m_IsShowLog == true)
            {
                Debug.Log(szScopeName + "new");
            }
        }
    }

    /// <summary>
    /// 任務存檔是否已讀
    /// </summary>
    public static void SaveMissionPlayerPrefs()
    {
        string szScopeName = "MissionHeadIconUI:SaveMissionPlayerPrefs:";

        // Nothing is written while the list is null; otherwise each call rewrites the whole list
        // and flushes it with PlayerPrefs.Save.
        if (GameClient.GetGameClient().ReadMissionIDList != null)
        {
            //壓縮字串
            string szResult = QuamezoHelper.GetTempString<int>(GameClient.GetGameClient().ReadMissionIDList);

            PlayerPrefs.SetString("MISSION_READ_LIST", szResult);
            PlayerPrefs.Save();

            //Log
            if (m_IsShowLog == true)
            {
                Debug.Log(szScopeName + "Value:" + szResult);
            }
        }
    }

    /// <summary>
    /// 讀取 每日任務, 接取 時間
    /// </summary>
    int GetDailyMissionAcceptTime()
    {
        string szScopeName = "MissionHeadIconUI:GetDailyMissionAcceptTime:";

        //索引
        int _nDailyMissionIndex = 1;
        
        //陣列
        APIResult.MissionData Mission = GameClient.GetGameClient().MissionDataList[_nDailyMissionIndex];
        // The entry at position 1 supplies the last daily accept time; a null entry returns 0,
        // which _CheckDailyMissionAcceptTime treats as no accept recorded.
        if (Mission == null)
        {
            Debug.LogError(szScopeName + "_Mission null");
            return 0;
        }

        //回傳值
        return Mission.Time;
    }

    /// <summary>
    /// 取得任務狀態
    /// </summary>
    EMissionState _GetMissionState(int nMissionID)
    {
        EMissionState eState = EMissionState.EMS_NONE;

        // Completion outranks unread: a finished mission gets the complete badge even if never
        // read, and a read, unfinished mission gets none.
        if (GameClient.GetGameClient().IsMissionFinish(nMissionID) == true)
        {
            eState = EMissionState.EMS_COMPLETE;
        }
        else if (GameClient.GetGameClient().ReadMissionIDList.Contains(nMissionID) == false)
        {
            eState = EMissionState.EMS_NEW;
        }

        return eState;
    }

    void _SetStateSprite(EMissionState eState, UISprite Target)
    {
        switch (eState)
        {
            case EMissionState.EMS_NONE:
                Target.gameObject.SetActive(false);
                break;
            case EMissionState.EMS_NEW:
                Target.gameObject.SetActive(true);
                // Each visible state swaps in its own sprite and resizes it to pixel-perfect.
                UIHelper.ChangePicAndMakePixelPerfect(Target, "menu042", true);
                break;
            case EMissionState.EMS_COMPLETE:
                Target.gameObject.SetActive(true);
                UIHelper.ChangePicAndMakePixelPerfect(Target, "menu043", true);
                break;
            default:
                Debug.LogError("out of range, State=" + eState);
                break;
        }
    }

    void _UpdateStateSprite()
    {
        //任務完成
        EMissionState eState = EMissionState.EMS_COMPLETE;
        // Town badge priority: any complete mission wins, then any unread one, otherwise none.
        if (m_StateMap.ContainsValue(eState) == true)
        {
            TownStage.GetInstance().m_TownUI.SetMissionStateUISprite(eState);
            return;
        }

        //尚有未讀任務
        eState = EMissionState.EMS_NEW;
        if (m_StateMap.ContainsValue(eState) == true)
        {
            TownStage.GetInstance().m_TownUI.SetMissionStateUISprite(eState);
            return;
        }

        //顯示更換
        TownStage.GetInstance().m_TownUI.SetMissionStateUISprite(EMissionState.EMS_NONE);
    }
    #endregion
	#region |=.=.=.=.=.=.=.= 內部函式部分 End =.=.=.=.=.=.=.=|
	#endregion

    #region |=.=.=.=.=.=.=.= Mono 函式部分 Start =.=.=.=.=.=.=.=|
    void Start()
    {
    }
	#endregion
	#region |=.=.=.=.=.=.=.= Mono 函式部分 End =.=.=.=.=.=.=.=|
	#endregion
	#region |=.=.=.=.=.=.=.= Callback 函式部分 Start =.=.=.=.=.=.=.=|

	#endregion
	#region |=.=.=.=.=.=.=.= Callback 函式部分 End =.=.=.=.=.=.=.=|
	#endregion
}
