/*
 * Shows the detail panel for one mission path: title, intro talk, picture, total pay cost,
 * finished state and a grid with one row per sub-mission. OnShowMissionUI loads the
 * MissionPathTemplate, shows the panel and refreshes it; ReflashGridUI matches the grid's children
 * to the template's non-zero sub-mission IDs. Server calls go through GameClient.HandleRequest
 * with request objects that name this GameObject and give the success and fail methods as strings.
 * Paying redraws the panel on success. Claiming a reward sends the reward request, opens the
 * dialogue panel chained to the reward panel and hides this one; a successful reward response then
 * reloads mission info and shows the head icon UI.
 */
using UnityEngine;
using System.Collections.Generic;
using EntityLibrary;
/// <summary>
/// MissionUI
/// </summary>
public class MissionUI : QuamezoRootUI 
{
    public const string LOG_SCOPE = "MissionUI:";
    /// <summary>
    /// These constants are method names given to requests as callbacks by name; renaming one of
    /// those methods without its constant would break its callback.
    /// </summary>
    public const string ShowMissionUIFunctionName = "OnShowMissionUI";
    const string MissionRewardAPIFunctionName = "OnMissionRewardAPI";
    const string MissionRewardAPISuccessFunctionName = "OnMissionRewardAPISuccess";
    const string MissionRewardAPIFailFunctionName = "OnMissionRewardAPIFail";
    public const string MissionPayAPIFunctionName = "OnMissionPayAPI";
    public const string MissionPayAPISuccessFunctionName = "OnMissionPayAPISuccess";
    public const string MissionPayAPIFailFunctionName = "OnMissionPayAPIFail";
    const string MissionInfoAPIFunctionName = "OnMissionInfoAPI";
    const string MissionInfoAPISuccessFunctionName = "OnMissionInfoAPISuccess";
    const string MissionInfoAPIFailFunctionName = "OnMissionInfoAPIFail";

	#region Member
	MissionPathTemplate m_MissionPathTemplate;
    public UIGrid m_MissionUIGrid;
    public UILabel m_TitleUILabel;
    public UILabel m_ContentUILabel;
    public UILabel m_PayCountUILabel;
    public ABUI2DSpriteRenderer m_MissionABUI2DSpriteRenderer;
    public GameObject m_NoFinish;
    public GameObject m_Finish;
    public MissionItemTemplate m_MissionItemTemplate;
	#endregion

	#region Unity
	// Use this for initialization
	void Start () 
	{
	}
	// Update is called once per frame
	void Update () 
	{
		_HandleVirtualBackKey();
	}
	#endregion

    public override void InitByAwake()
    {
        // This panel enables the base class's background UI.
        m_IsEnableBackgroundUI = true;
    }

    static bool m_IsShowLog = false;
    public override bool CheckGameObject()
    {
        string strMsg = LOG_SCOPE;
        if (m_IsShowLog) Debug.Log(strMsg);
        if (!m_MissionUIGrid || !m_MissionItemTemplate || !m_TitleUILabel || !m_ContentUILabel || !m_PayCountUILabel
            || !m_NoFinish || !m_Finish)
        {
            Debug.LogError(strMsg + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }
        return true;
    }
    public override bool CheckData()
    {
        string strMsg = LOG_SCOPE;
        if (m_IsShowLog) Debug.Log(strMsg);
        if (m_MissionPathTemplate == null)
        {
            Debug.LogError(strMsg + "Data == null");
            return false;
        }
        return true;
    }
    public override void DefaultUI()
    {
        string strMsg = LOG_SCOPE;
        if (m_IsShowLog) Debug.Log(strMsg);
        if (!CheckGameObject())
            return;

        // Destroys every row; the next ReflashGridUI finds an empty grid and creates all rows
        // again.
        UIHelper.DestoryChilds(m_MissionUIGrid.gameObject);
        m_TitleUILabel.text = string.Empty;
        m_ContentUILabel.text = string.Empty;
        m_PayCountUILabel.text = string.Empty;

        m_MissionABUI2DSpriteRenderer.gameObject.SetActive(false);
        m_NoFinish.SetActive(false);
        m_Finish.SetActive(false);
    }
    public override void DefaultParameter()
    {
        // Clearing the template makes CheckData fail until the next OnShowMissionUI.
        m_MissionPathTemplate = null;
    }

    public void OnShowMissionUI(int MissDataID)
    {
        string strMsg = "MissionUI:OnShowMissionUI, ";
        if (m_IsShowLog) Debug.Log(strMsg + ",MData:" + MissDataID);
        // A table miss leaves the template null, so the check below stops before the panel is
        // shown.
        m_MissionPathTemplate = TableManager.GetMissionPathTemplate((uint)MissDataID);
        if (!IsCheckSuccess(true)) return;
        ShowHideUI(true);
        ReflashUI();
    }

    public void OnHideMissionUI()
    {
        string strMsg = "MissionUI:OnHideMissionUI, ";
        if (m_IsShowLog) Debug.Log(strMsg);
        ShowHideUI(false);
    }

    public void OnClickCloseWindowUIButton()
    {
        string strMsg = "MissionUI:OnClickCloseWindowUIButton, ";
        if (m_IsShowLog) Debug.Log(strMsg);
        if (!IsCheckSuccess(true)) return;
        OnHideMissionUI();
        // After hiding, the town stage refreshes its own UI.
        TownStage.GetInstance().RefreshUI();
    }

    public void OnClickPayUIButton()
    {
        string strMsg = "MissionUI:OnClickPayUIButton, ";
        if (m_IsShowLog) Debug.Log(strMsg);
        if (!IsCheckSuccess(true)) return;
        // Pays with the ESMPT_ALL type, the same type ReflashUI uses for the pay-count label.
        OnMissionPayAPI((int)m_MissionPathTemplate.ID, GameClient.ESubMissionPayType.ESMPT_ALL);
    }

    public void OnClickGetRwardUIButton()
    {
        string strMsg = "MissionUI:OnClickGetRwardUIButton, ";
        if (m_IsShowLog) Debug.Log(strMsg);
        if (!IsCheckSuccess(true)) return;

        // Reads the template again by the same ID.
        MissionPathTemplate MissionPathTemplate = TableManager.GetMissionPathTemplate(m_MissionPathTemplate.ID);
        // Only sends the request; its response arrives later at OnMissionRewardAPISuccess or
        // OnMissionRewardAPIFail.
        OnMissionRewardAPI((int)MissionPathTemplate.ID);

        // The dialogue calls OnShowRewardUIByMission on the reward UI and passes a
        // MissionRewardUIRequest for this mission as its message.
        MissionDialogueUIRequest MDUIRequest = new MissionDialogueUIRequest(MissionPathTemplate.ID, MissionPathTemplate.FinishTalk);
        MDUIRequest.CallBackGameObject = Main.GetInstance().m_RewardUI.gameObject;
        MDUIRequest.CallbackFunctionName = "OnShowRewardUIByMission";
        MDUIRequest.Msg = new MissionRewardUIRequest(MissionPathTemplate.ID);
        TownStage.GetInstance().m_MissionDialogueUI.OnShowMissionDialogueUI(MDUIRequest);
        OnHideMissionUI();
    }

    #region Mission
    public void OnMissionRewardAPI(int MissionPathTemplateID)
    {
        if (m_IsShowLog) Debug.Log("MissionUI:OnMissionRewardAPI");
        MissionRewardWebClientRequest reqMissionRewardWebClientRequest = new MissionRewardWebClientRequest(MissionPathTemplateID);
        reqMissionRewardWebClientRequest.TargetGameObject = gameObject;
        reqMissionRewardWebClientRequest.SuccessCallback = MissionRewardAPISuccessFunctionName;
        reqMissionRewardWebClientRequest.FailCallback = MissionRewardAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(reqMissionRewardWebClientRequest);
    }

    public void OnMissionRewardAPISuccess(WebClientRequest Req)
    {
        if (m_IsShowLog) Debug.Log("MissionUI:OnMissionRewardAPISuccess");
        MissionRewardWebClientRequest reqMissionReward = (MissionRewardWebClientRequest)Req;
        // A Result of 1 means success; any other code goes to the error message box together with
        // the request.
        if (reqMissionReward.m_Result.Result == 1)
        {
            OnMissionInfoAPI();
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, reqMissionReward.m_Result.Result);
        }
    }

    public void OnMissionRewardAPIFail(WebClientRequest Req)
    {
        Debug.LogError("MissionUI:OnMissionRewardAPIFail");
        Main.GetInstance().ShowLinkErrorMessageBox();
    }

    public void OnMissionPayAPI(int MissionPathTemplateID, GameClient.ESubMissionPayType SubMissionPayType)
    {
        if (m_IsShowLog) Debug.Log("MissionUI:OnMissionPayAPI");
        // The cost is worked out first; only when the helper returns true for item 2u and this
        // count is the request built and sent.
        int NeedItemCount = GameClient.GetGameClient().GetMissionPayCount(MissionPathTemplateID, SubMissionPayType);
        if (QuamezoHelper.CheckItemIsEnoughAndShowErrorMsg(2u, NeedItemCount))
        {
            MissionPayWebClientRequest reqMissionPayWebClientRequest = new MissionPayWebClientRequest(MissionPathTemplateID, SubMissionPayType, NeedItemCount);
            reqMissionPayWebClientRequest.TargetGameObject = gameObject;
            reqMissionPayWebClientRequest.SuccessCallback = MissionPayAPISuccessFunctionName;
            reqMissionPayWebClientRequest.FailCallback = MissionPayAPIFailFunctionName;
            GameClient.GetGameClient().HandleRequest(reqMissionPayWebClientRequest);
        }
    }

    public void OnMissionPayAPISuccess(WebClientRequest Req)
    {
        if (m_IsShowLog) Debug.Log("MissionUI:OnMissionPayAPISuccess");
        MissionPayWebClientRequest reqMissionPay = (MissionPayWebClientRequest)Req;
        if (reqMissionPay.m_Result.Result == 1)
        {
            // Redraws the grid, pay cost and finished state from the client data after payment.
            ReflashUI();
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, reqMissionPay.m_Result.Result);
        }
    }

    public void OnMissionPayAPIFail(WebClientRequest Req)
    {
        Debug.LogError("MissionUI:OnMissionPayAPIFail");
        Main.GetInstance().ShowLinkErrorMessageBox();
    }

    public void OnMissionInfoAPI()
    {
        if (m_IsShowLog) Debug.Log("MissionUI:OnMissionInfoAPI");
        MissionInfoWebClientRequest reqMissionInfoWebClientRequest = new MissionInfoWebClientRequest();
        reqMissionInfoWebClientRequest.TargetGameObject = gameObject;
        reqMissionInfoWebClientRequest.SuccessCallback = MissionInfoAPISuccessFunctionName;
        reqMissionInfoWebClientRequest.FailCallback = MissionInfoAPIFailFunctionName;
        // Only this request in the file turns m_FullScreenAnimat off; the other requests leave it
        // at its default.
        reqMissionInfoWebClientRequest.m_FullScreenAnimat = false;
        GameClient.GetGameClient().HandleRequest(reqMissionInfoWebClientRequest);
    }
    public void OnMissionInfoAPISuccess(WebClientRequest Req)
    {
        if (m_IsShowLog) Debug.Log("MissionUI:OnMissionInfoAPISuccess");
        MissionInfoWebClientRequest reqMissionInfo = (MissionInfoWebClientRequest)Req;
        if (reqMissionInfo.m_Result.Result == 1)
        {
            // Hides this panel and hands over to the head icon UI once mission info has been
            // reloaded.
            ShowHideUI(false);
            TownStage.GetInstance().m_MissionHeadIconUI.OnShowMissionHeadIconUI();
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, reqMissionInfo.m_Result.Result);
        }
    }
    public void OnMissionInfoAPIFail(WebClientRequest Req)
    {
        Debug.LogError("MissionUI:OnMissionInfoAPIFail");
        Main.GetInstance().ShowLinkErrorMessageBox();
    }
    #endregion

    void ReflashUI()
    {
        string strMsg = LOG_SCOPE;
        if (m_IsShowLog) Debug.Log(strMsg);
        ReflashGridUI();

        // The finished and unfinished markers are always set as opposites.
        if (GameClient.GetGameClient().IsMissionFinish((int)m_MissionPathTemplate.ID))
        {
            m_Finish.SetActive(true);
            m_NoFinish.SetActive(false);
        }
        else
        {
            m_Finish.SetActive(false);
            m_NoFinish.SetActive(true);
        }
        
        m_TitleUILabel.text = m_MissionPathTemplate.Name;
        m_ContentUILabel.text = m_MissionPathTemplate.AcessTalk;
        // Shows the total cost for the ESMPT_ALL type, even when the mission is finished.
        m_PayCountUILabel.text = GameClient.GetGameClient().GetMissionPayCount((int)m_MissionPathTemplate.ID, GameClient.ESubMissionPayType.ESMPT_ALL).ToString();
        
        m_MissionABUI2DSpriteRenderer.gameObject.SetActive(true);
        m_MissionABUI2DSpriteRenderer.SpriteName = m_MissionPathTemplate.Pic;
    }

    void ReflashGridUI()
    {
        string strMsg = "MissionUI:ReflashGridUI, ";
        if (m_IsShowLog) Debug.Log(strMsg);
        UIGrid UIGrid = m_MissionUIGrid;
        List<uint> ListSubMission = new List<uint>();
        // A zero ID marks an empty slot, and the list keeps slot order: if Idx1 is 101, Idx2 is 0
        // and Idx3 is 103, the list is [101, 103], so 103 gets index 1, which becomes
        // SubMission[1] and ESMPT_2 in its row.
        if (m_MissionPathTemplate.MissionIdx1 != 0)
            ListSubMission.Add(m_MissionPathTemplate.MissionIdx1);
        if (m_MissionPathTemplate.MissionIdx2 != 0)
            ListSubMission.Add(m_MissionPathTemplate.MissionIdx2);
        if (m_MissionPathTemplate.MissionIdx3 != 0)
            ListSubMission.Add(m_MissionPathTemplate.MissionIdx3);
        if (m_MissionPathTemplate.MissionIdx4 != 0)
            ListSubMission.Add(m_MissionPathTemplate.MissionIdx4);
        MissionItemTemplate _Item = m_MissionItemTemplate;

        if (m_IsShowLog) Debug.Log(strMsg + "原本UIGrid數量:" + UIGrid.transform.childCount + ", 新的UIGrid要的數量:" + ListSubMission.Count);

        List<MissionItemTemplate> DestroyList = new List<MissionItemTemplate>();
        // First pass: marks any row whose sub-mission ID or mission ID is not in the wanted set.
        for (int i = 0; i < UIGrid.transform.childCount; ++i)
        {
            MissionItemTemplate _HaveItem = UIGrid.transform.GetChild(i).gameObject.GetComponent<MissionItemTemplate>();

            if (_HaveItem == null)
            {
                Debug.LogError(strMsg + "_Item == null, Name:" + UIGrid.transform.GetChild(i).gameObject.name);
                DestroyList.Add(_HaveItem);
                return;
            }

            uint SubID = (uint)_HaveItem.m_SubMissionID;
            bool isDestory = true;
            for (int j = 0; j < ListSubMission.Count; ++j)
            {
                uint id = ListSubMission[j];
                if (SubID == id && _HaveItem.m_MissionDataID == (int)m_MissionPathTemplate.ID)
                {
                    isDestory = false;
                    break;
                }
            }
            if (isDestory)
                DestroyList.Add(_HaveItem);
        }
        for (int i = 0; i < DestroyList.Count; ++i)
        {
            if (m_IsShowLog) Debug.Log(strMsg + "刪除ID:" +  DestroyList[i].m_MissionDataID);
            NGUITools.Destroy(DestroyList[i].gameObject);
        }

        // Second pass: each key is a sub-mission ID and each value is its list index; the same ID
        // in two slots makes Dictionary.Add throw.
        Dictionary<uint, int> CreateList = new Dictionary<uint, int>();
        for (int i = 0; i < ListSubMission.Count; ++i)
        {
            uint CreateID = ListSubMission[i];
            bool isCreate = true;
            // Each row that does not match this ID is redrawn here, so rows can be redrawn several
            // times; the final loop redraws every row once more.
            for (int j = 0; j < UIGrid.transform.childCount; ++j)
            {
                MissionItemTemplate _HaveItem = UIGrid.transform.GetChild(j).gameObject.GetComponent<MissionItemTemplate>();
                uint SubID = (uint)_HaveItem.m_SubMissionID;
                if (SubID == CreateID && _HaveItem.m_MissionDataID == (int)m_MissionPathTemplate.ID)
                {
                    isCreate = false;
                }
                else
                    _HaveItem.UpdateUI();
            }
            if (isCreate == true)
                CreateList.Add(CreateID, i);
        }

        foreach (KeyValuePair<uint, int> pair in CreateList)
        {
            // Clones the template row as a grid child and names it after its sub-mission ID.
            GameObject gameObject = NGUITools.AddChild(UIGrid.gameObject, _Item.gameObject);
            MissionItemTemplate script = gameObject.GetComponent<MissionItemTemplate>();
            script.OnShowMissionItemTemplateUI((int)m_MissionPathTemplate.ID, pair.Value, (int)pair.Key);
            gameObject.name = pair.Key.ToString();
            if (m_IsShowLog) Debug.Log(strMsg + "新增ID:" + script.m_MissionDataID);
        }
        // Redraws every row so kept rows also show data updated by a payment.
        for (int i = 0; i < UIGrid.transform.childCount; ++i)
        {
            MissionItemTemplate _HaveItem = UIGrid.transform.GetChild(i).gameObject.GetComponent<MissionItemTemplate>();
            _HaveItem.UpdateUI();
        }
        // Lays the grid out again after rows have been added or removed.
        UIHelper.UIGridRePosition(UIGrid);
    }

    private void _HandleVirtualBackKey()
    {
        string strMsg = "MissionUI:_HandleVirtualBackKey:";
        // The helper decides whether this panel should take the back press this frame.
        if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
        {
            return;
        }
        if (m_IsShowLog)
        {
            Debug.Log(strMsg + "press");
        }

        OnClickCloseWindowUIButton();
    }
}
