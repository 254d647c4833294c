/*
 * Displays a text tip at a world position with an extra local offset, closing it through a button.
 * TipUIRequest carries the content, position and offset; OnShowTipUI stores it, runs the base
 * checks, shows the root and then copies the values onto the label and transform.
 */
using UnityEngine;

public class TipUIRequest
{
	/// <summary>
	/// Text written into the content label.
	/// </summary>
	public string F_Content = string.Empty;
	public Vector3 F_Position = Vector3.zero;
	/// <summary>
	/// Added to local position after F_Position is applied, so it is in the parent's local units.
	/// </summary>
	public Vector3 F_Offset = Vector3.zero;
}

public class TipUI : QuamezoRootUI
{
    public const string LOG_SCOPE = "TipUI:";
	private static bool m_IsShowLog = false;
	private TipUIRequest m_TipUIRequest = null;

    public UILabel m_ContentUILabel = null;

    private void Start()
    {

    }

    public override void InitByAwake()
    {
    }

    public override bool CheckGameObject()
    {
        string Tag = LOG_SCOPE;
        if ( m_IsShowLog ) { Debug.Log(Tag); }
        // The content label is the only required widget, since ReflashUI writes only its text.
        if( !m_ContentUILabel )
        {
            Debug.LogError(Tag+ "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }
        return true;
    }

    public override bool CheckData()
    {
        string Tag = LOG_SCOPE;
        if( m_IsShowLog ) { Debug.Log(Tag); }
        if( m_TipUIRequest == null )
        {
            Debug.LogError(Tag +"Data == null");
            return false;
        }
        return true;
    }

    public override void DefaultUI()
    {
        string Tag = LOG_SCOPE;
        if( m_IsShowLog ) { Debug.Log(Tag); }
        if(!CheckGameObject()) { return; }

    }

    public override void DefaultParameter()
    {
        m_TipUIRequest = null;
    }

    public void OnShowTipUI(TipUIRequest Msg)
    {
        string Tag = "TipUI:OnShowTipUI, ";
        if ( m_IsShowLog ) { Debug.Log(Tag);}

        m_TipUIRequest = Msg;
        // Stored before the checks, whose result decides whether the tip shows.
        if (!IsCheckSuccess(true)) { return; }
        ShowHideUI(true);
        ReflashUI();
    }

    public void OnHideTipUI()
    {
        string Tag = "TipUI:OnHideTipUI, ";
        if ( m_IsShowLog ) { Debug.Log(Tag);}
        ShowHideUI(false);
    }

    public void OnClickUIButton()
    {
        string Tag = "TipUI:OnClickUIButton, ";
        if ( m_IsShowLog ) { Debug.Log(Tag);}
        // The tip hides only when IsCheckSuccess passes.
        if (!IsCheckSuccess(true)) { return; }
        OnHideTipUI();
    }

    private void ReflashUI()
    {
        string Tag = LOG_SCOPE;
        if(m_IsShowLog){ Debug.Log(Tag);}

        m_ContentUILabel.text = m_TipUIRequest.F_Content;
        // World position must be set before the offset is added; setting position rewrites
        // localPosition, which would discard an offset added first.
        m_RootGameObject.transform.position = m_TipUIRequest.F_Position;
        m_RootGameObject.transform.localPosition += m_TipUIRequest.F_Offset;
    }
}
