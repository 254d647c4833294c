/*
 * Downloads a Facebook user's profile picture by user ID and puts it on this object's UITexture or
 * GUITexture. StartDownload launches a coroutine that finds and caches the target component,
 * clears its texture, waits for the web request and then assigns the downloaded texture. The
 * private flag m_bUseGUITexture picks the target and is never changed here, so the UITexture path
 * is the one taken.
 */
using UnityEngine;
using System.Collections;

public class DownoadFBHeadIcon : MonoBehaviour
{
    private bool m_IsShowLog = false;
	private bool m_bUseGUITexture = false;

    private GUITexture m_IconGUITexture = null;

	private UITexture m_IconUITexture = null;

    private string LOG_SCOPE = "DownoadFBHeadIcon:";

    void Start()
    {
		
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Chooses which component to cache from m_bUseGUITexture; SetTexture makes the same choice, so
    /// both read the same flag value.
    /// </summary>
    private void InitTexture()
    {
		if(m_bUseGUITexture)
		{
			InitGUITexture ();
		}
		else
		{
			InitUITexture();
		}
    }

    private GUITexture InitGUITexture()
    {
        string _LOG_SCOPE = LOG_SCOPE + "GetGUITexture:";
        if (m_IsShowLog) { Debug.Log(_LOG_SCOPE); }

        // The component is cached on first success; InitTexture ignores the return value and
        // relies on the cached field.
        if (m_IconGUITexture != null) { return m_IconGUITexture; }

        m_IconGUITexture = gameObject.GetComponent<GUITexture>();
        if (m_IconGUITexture != null) { return m_IconGUITexture; }
        Debug.Log(_LOG_SCOPE + "!m_IconGUITexture");

        return null;
    }
	
	private UITexture InitUITexture()
	{
		string _LOG_SCOPE = LOG_SCOPE + "GetUITexture:";
		if (m_IsShowLog) { Debug.Log(_LOG_SCOPE); }
		
		if (m_IconUITexture != null) { return m_IconUITexture; }
		
		m_IconUITexture = gameObject.GetComponent<UITexture>();
		if (m_IconUITexture != null) { return m_IconUITexture; }
		Debug.Log(_LOG_SCOPE + "!m_IconUITexture");
		
		return null;
	}

    public void StartDownload(string sUserUID)
    {
        string _LOG_SCOPE = LOG_SCOPE + "StartDownload:";
        if (m_IsShowLog) { Debug.Log(_LOG_SCOPE + "uid=" + sUserUID); }

        // The coroutine is started by method name, which also lets it be stopped by the same name
        // through StopCoroutine.
        StartCoroutine("DownloadIcon", sUserUID);
    }

    private IEnumerator DownloadIcon(string sUserUID)
    {
        string _LOG_SCOPE = LOG_SCOPE + "DownloadIcon:";
        if (m_IsShowLog) { Debug.Log(_LOG_SCOPE); }

        string _sUrl = "http://graph.facebook.com/" + sUserUID + "/picture";
        if (m_IsShowLog) { Debug.Log(_LOG_SCOPE + "DownloadIcon _sUrl=" + _sUrl); }

        InitTexture();
        // Clearing first means the old picture is not shown while the request runs.
        SetTexture(null);
        WWW www = new WWW(_sUrl);
        yield return www;

        if (m_IsShowLog) { Debug.Log(_LOG_SCOPE + "DownloadIcon get, www.text=" + www.text); }

        SetTexture(www.texture);
    }
	
	private void SetTexture(Texture2D TextureObj)
	{
		if(m_bUseGUITexture)
		{
			SetGUITexture(TextureObj);	
		}
		else
		{
			SetUITexture(TextureObj);
		}
	}
	
	private void SetGUITexture(Texture2D TextureObj)
	{
		string _LOG_SCOPE = LOG_SCOPE + "SetGUITexture:";
		if (m_IsShowLog) { Debug.Log(_LOG_SCOPE); }
		
		m_IconGUITexture.texture = TextureObj;
	}
	
	private void SetUITexture(Texture2D TextureObj)
	{
		string _LOG_SCOPE = LOG_SCOPE + "SetGUITexture:";
		if (m_IsShowLog) { Debug.Log(_LOG_SCOPE); }
		
		m_IconUITexture.mainTexture = TextureObj;
	}
}
