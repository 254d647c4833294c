/*
 * Shows a mission story dialogue one paragraph at a time and reports back when it ends.
 * OnShowMissionDialogueUI stores the request, and ReflashUI splits its Content on the "<p>" marker
 * into rows, shows the first row and sets the portrait from the mission path template. Each
 * OnClick shows the next row. Once every row has been shown, the next click goes to FinishDialog,
 * which sends the request's callback message and hides the UI. When the client has dialogue
 * display turned off, the request goes straight to FinishDialog, so the caller's callback still
 * fires.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class MissionDialogueUI : QuamezoRootUI {

	#region |=.=.=.=.=.=.=.= 宣告區 =.=.=.=.=.=.=.=|
	public const string LOG_SCOPE =				"MissionDialogueUI:";
    /// <summary>
    /// Static, so one switch covers every instance; when false only the Debug.Log traces are
    /// skipped, while errors and warnings are still logged.
    /// </summary>
    static bool m_IsShowLog = false;
	#endregion
	#region |=.=.=.=.=.=.=.= 變數區 =.=.=.=.=.=.=.=|
    private MissionDialogueUIRequest    m_MissionDialogueRequest;
    /// <summary>
    /// Paragraphs of the current Content in display order, rebuilt by CreateOrderTalkRowList for
    /// each request.
    /// </summary>
    private List<string>                m_OrderTalkRowList = new List<string>();
    /// <summary>
    /// Index of the next row to show, not the one on screen: after the first row appears it is 1.
    /// It runs from 0 up to the row count and never past it, because it only grows after a row at a
    /// smaller index is displayed.
    /// </summary>
    private int                         m_NowOrderTalkRow;
	#endregion
	#region |=.=.=.=.=.=.=.= 公共變數區 =.=.=.=.=.=.=.=|
    public UILabel                      m_DialogueContentUILabel;
    public ABUI2DSpriteRenderer             m_ImgABUI2DSpriteRenderer;
	#endregion

	//##############################################
	//##### 實作的 function
	//##############################################
	#region |=.=.=.=.=.=.=.= 初始化 =.=.=.=.=.=.=.=|
	/// <summary>
	/// UI 的初始化相關動作
	/// </summary>
	public override void InitByAwake()
	{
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
        if (m_DialogueContentUILabel == null || m_ImgABUI2DSpriteRenderer == null)
		{
			Debug.LogError(szScopeName+"GameObject UIButton Or UISprite Or UILabel is null");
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
        
		//資料確認
        if (m_MissionDialogueRequest == null)
        {
            Debug.LogError(szScopeName+"Data == null");
            return false;
        }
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

		// Blanks the label; rows only appear once ReflashUI runs.
		ConversationContent(string.Empty);
	}

	/// <summary>
	/// 一些預設值
	/// </summary>
	public override void DefaultParameter()
	{
        //重置對話資料
        ClearTalkData();

        //清空View Data
		m_MissionDialogueRequest = null;
	}
	#endregion
    


	//=====================================================
	//                      對外函式
	//=====================================================
    #region |=.=.=.=.=.=.=.= 對外函式部分 =.=.=.=.=.=.=.=|
	/// <summary>
	/// 外部開啟 function
	/// </summary>
    /// <param name="Msg"> 劇情對話資料 </param>
	public void	OnShowMissionDialogueUI( MissionDialogueUIRequest Msg )
	{
        string szScopeName = "MissionDialogueUI:OnShowMissionDialogueUI, ";
        if (m_IsShowLog == true)
            Debug.Log(szScopeName);

        // Stored before IsCheckSuccess runs, and kept in the field even when that check fails.
        m_MissionDialogueRequest = Msg;

        //確認資料
		if (IsCheckSuccess(true) == false)
			return;

        //跳過
        if (GameClient.GetGameClient().IsShowDialogue == false)
        {
            // With dialogue turned off the UI is never shown, but FinishDialog still delivers the
            // callback and hides, so the caller continues as if every row had been read.
            FinishDialog();
            return;
        }
        
        //正常
        ShowHideUI(true);
        ReflashUI();
	}

	/// <summary>
	/// 外部關閉 function
	/// </summary>
	public void	OnHideMissionDialogueUI( )
	{
        string szScopeName = "MissionDialogueUI:OnHideMissionDialogueUI, ";
        if (m_IsShowLog == true)
            Debug.Log(szScopeName);
        
        //正常
        ShowHideUI(false);
	}

    /// <summary>
    /// 點選時
    /// </summary>
    public void OnClick()
    {
        string szScopeName = "MissionDialogueUI:OnClick, ";
        if(m_IsShowLog == true)
            Debug.Log(szScopeName);

        //確認物件
        if(IsCheckSuccess(true) == false)
            return;

        //判斷是否為最後一行對話
        if(IsConversationOver() == true)
        {
            FinishDialog();
        }
    }

    private void FinishDialog()
    {
        if (m_MissionDialogueRequest != null)
        {
            // The callback is sent only when both a target object and a non-empty method name are
            // set; SendMessage calls that named method on the object with Msg as its argument. The
            // UI is hidden either way.
            if (m_MissionDialogueRequest.CallBackGameObject != null && m_MissionDialogueRequest.CallbackFunctionName != string.Empty)
            {
                m_MissionDialogueRequest.CallBackGameObject.SendMessage(m_MissionDialogueRequest.CallbackFunctionName, m_MissionDialogueRequest.Msg);
            }
        }

        //關閉視窗
        OnHideMissionDialogueUI();
    }

    #endregion

	//=====================================================
	//                      內部函式
	//=====================================================
	#region |=.=.=.=.=.=.=.= 內部函式部分 Start =.=.=.=.=.=.=.=|
	/// <summary>
	/// 資料本體
	/// UI 按照資料顯示動作
	/// </summary>
	void ReflashUI()
	{
		string szScopeName = LOG_SCOPE;
		if (m_IsShowLog == true)
			Debug.Log(szScopeName);

        //劇情文
        CreateOrderTalkRowList(m_MissionDialogueRequest.Content);
        // Shows row 0 at once and moves the index to 1, so the first click reveals row 1.
        ChangeConversationContent();

        //大頭照
        CreateImgMissionUnit(m_MissionDialogueRequest.MissionPathID);
	}

    /// <summary>
    /// 更換大頭照
    /// </summary>
    private void CreateImgMissionUnit(uint MissionPathID)
    {
        if(m_IsShowLog == true)
            Debug.Log("CreateImgMissionUnit");

        EntityLibrary.MissionPathTemplate MissionPath = EntityLibrary.TableManager.GetMissionPathTemplate(MissionPathID);
        // Pic is the portrait sprite name for the request's MissionPathID.
        m_ImgABUI2DSpriteRenderer.SpriteName = MissionPath.Pic;
    }


    /// <summary>
    /// 清除暫存對話資料
    /// </summary>
    private void ClearTalkData()
    {
        if(m_IsShowLog == true)
            Debug.Log("MissionDialogueUI:ClearTalkData");
        
        m_OrderTalkRowList.Clear();
        m_NowOrderTalkRow = 0;
    }

    /// <summary>
    /// 製作劇情對話列
    /// </summary>
    private void CreateOrderTalkRowList(string Text)
    {
        if(m_IsShowLog == true)
            Debug.Log("MissionDialogueUI:CreateOrderTalkRowList Text:" + Text);
        
        //清除舊資料
        ClearTalkData();

        //將字串分割成劇情清單
        Regex Regexx = new Regex("<p>");
        // Regex.Split always returns at least one element: text without the marker gives one row,
        // an empty Content gives a single empty row, and "A<p>B" gives "A" and "B".
        string[] Rows = Regexx.Split(Text);
        for(int i = 0; i < Rows.Length; i++)
        {
            m_OrderTalkRowList.Add(Rows[i]);
        }
    }

    /// <summary>
    /// 確認劇情是否結束
    /// </summary>
    private bool IsConversationOver()
    {
        if(m_IsShowLog == true)
            Debug.Log("MissionDialogueUI:IsConversationOver");

        // ChangeConversationContent both advances and reports; true means a new row went up.
        // Example with rows A and B: showing displays A (index 1), the first click shows B (index
        // 2), and the second click finds the index equal to the count of 2 and ends the dialogue.
        if(ChangeConversationContent() == true)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 更換劇情對話
    /// </summary>
    private bool ChangeConversationContent()
    {
        string szScopeName = "MissionDialogueUI:ChangeConversationContent, ";
        if (m_IsShowLog == true)
            Debug.Log(szScopeName);

        // An empty list, as left by DefaultParameter, makes IsConversationOver report the end.
        if (m_OrderTalkRowList == null || m_OrderTalkRowList.Count <= 0)
        {
            if (m_OrderTalkRowList == null)
                Debug.LogWarning(szScopeName + "m_OrderTalkRowList == null");
            if (m_OrderTalkRowList != null && m_OrderTalkRowList.Count <= 0)
                Debug.LogWarning(szScopeName + "m_OrderTalkRowList.Count <= 0");
            
            return false;
        }

        //判斷是否為最後一行
        if (m_NowOrderTalkRow == m_OrderTalkRowList.Count)
        {
            // Every row has been shown; the index stays at the count, so later calls keep
            // returning false.
            return false;
        }

        ConversationContent(m_OrderTalkRowList[m_NowOrderTalkRow]);
        m_NowOrderTalkRow++;
        return true;
    }

	/// <summary>
	/// 對話文字對話
	/// </summary>
    private void ConversationContent(string Text)
	{
		string szScopeName = "MissionDialogueUI:ConversationContent, ";
		if (m_IsShowLog == true)
			Debug.Log(szScopeName+"Text:"+Text);

		if (m_DialogueContentUILabel == null)
		{
			Debug.LogError(szScopeName+"m_UILabel == null");
			return;
		}

        m_DialogueContentUILabel.text = Text;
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
