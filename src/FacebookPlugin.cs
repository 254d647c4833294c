/*
 * Wraps the Facebook SDK's static FB calls for init, login, logout, feed posting and Graph
 * queries, and reports outcomes through delegates on the FacebookPlugin component of the "Main"
 * object. FBInit has to run first, because its completion callback is what sets the init flag. The
 * SDK callbacks are static but dispatch through Instance, so a listener assigns
 * m_SendFacebookLoginResult or m_SendFacebookFeedResult on that component. Feed calls share the
 * static Feed* fields, so values that are not passed in, such as FeedToId, carry over from their
 * last assignment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class FacebookPlugin : MonoBehaviour 
{
    public enum EFacebookLoginResult
	{
		EFLR_SUCCESS = 0,
		EFLR_PLAYER_CANCEL,
		EFLR_FAIL,
		EFLR_MAX
	};

    public enum EFacebookFeedResult
	{
		EFFR_SUCCESS = 0,
		EFFR_PLAYER_CANCEL,
		EFFR_FAIL,
		EFFR_MAX
	};
	
	private const string LOG_SCOPE = "FacebookPlugin:";
	private const string ATTACH_OBJECT = "Main";
	
	public delegate void SendFacebookLoginResult (EFacebookLoginResult eResult, string sFBMessage, string sUserId, string sLoginToken);
	public SendFacebookLoginResult m_SendFacebookLoginResult;
	
	public delegate void SendFacebookFeedResult (EFacebookFeedResult eResult);
	public SendFacebookFeedResult m_SendFacebookFeedResult;
	
	/// <summary>
	/// Every feed call hands these to FB.Feed. The Feed overloads overwrite only the link, name,
	/// caption, description and picture fields.
	/// </summary>
	public static string FeedToId = string.Empty;
    public static string FeedLink = string.Empty;
    public static string FeedLinkName = string.Empty;
    public static string FeedLinkCaption = string.Empty;
    public static string FeedLinkDescription = string.Empty;
    public static string FeedPicture = string.Empty;
    public static string FeedMediaSource = string.Empty;
    public static string FeedActionName = string.Empty;
    public static string FeedActionLink = string.Empty;
    public static string FeedReference = string.Empty;
    /// <summary>
    /// When this is true, both Feed overloads pass FeedProperties to FB.Feed; otherwise they pass
    /// null for properties.
    /// </summary>
    public static bool IncludeFeedProperties = false;
	static Dictionary<string, string[]> FeedProperties = new Dictionary<string, string[]>();
	
	private static bool m_IsShowLog = false;
	static FacebookPlugin m_Instance = null;
	/// <summary>
	/// Searches for the ATTACH_OBJECT GameObject and caches its FacebookPlugin component once one
	/// is found. While either is missing it returns null and searches again on the next access.
	/// </summary>
	public static FacebookPlugin Instance
	{
		get
		{
			if (m_Instance != null)	return m_Instance;
			
			GameObject ga = GameObject.Find(ATTACH_OBJECT);
			if (ga == null)	return null;
			
			m_Instance = ga.GetComponent<FacebookPlugin> ();
			if (m_Instance == null)	return null;
			
			return m_Instance;
		}
	}
	
	private static bool m_bIsFBInit = false;
	public static bool IsFBInit
	{
		get
		{
			return m_bIsFBInit;
		}
	}
	
	private static bool m_bIsFBlogin = false;
	public static bool IsFBlogin
	{
		get
		{
			return m_bIsFBlogin;
		}
	}
	
	/// <summary>
	/// Both flags are cleared before FB.Init, so IsFBInit stays false until OnInitComplete runs,
	/// and IsFBlogin stays false until Login succeeds again.
	/// </summary>
	public static void FBInit()
	{
		Debug.Log("FBInit");
		m_bIsFBInit = false;
		m_bIsFBlogin = false;
		FB.Init (OnInitComplete, OnHideUnity);
	}

    private static void OnInitComplete()
    {
        Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
		m_bIsFBInit = true;
    }

    private static void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Is game showing? " + isGameShown);
    }

    //Make the user log in to Facebook
	//EX: FacebookPlugin.FBInit();
	//EX: FacebookPlugin.Login();
	public static void Login()
	{
		string sLog = string.Format("{0}Login:", LOG_SCOPE);
		if (m_IsShowLog)	Debug.Log(sLog);
		
		// An empty permission scope string is passed, and the result arrives later in
		// FacebookLoginCallback.
		FB.Login(string.Empty, FacebookLoginCallback);
	}

    /// <summary>
    /// Checks the result in order. An error reports EFLR_FAIL with the error text. No session after
    /// no error reports EFLR_PLAYER_CANCEL. Otherwise it sets the login flag and reports
    /// EFLR_SUCCESS with the user id and access token. Each branch notifies only when a listener is
    /// assigned.
    /// </summary>
    private static void FacebookLoginCallback(FBResult result)
    {
		string sLog = string.Format("{0}FacebookLoginCallback:", LOG_SCOPE);
		if (m_IsShowLog)	Debug.Log(sLog);
		
		if (result.Error != null)
		{
			Debug.LogError(sLog + "Error Response:\n" + result.Error);
			if (Instance.m_SendFacebookLoginResult != null)
			{
				Instance.m_SendFacebookLoginResult(EFacebookLoginResult.EFLR_FAIL, result.Error, "", "");
			}
			return;
		}

		if (!FB.IsLoggedIn)
		{
			if (m_IsShowLog)	Debug.Log(sLog + "Login cancelled by Player");
			
			if (Instance.m_SendFacebookLoginResult != null)
			{
				Instance.m_SendFacebookLoginResult(EFacebookLoginResult.EFLR_PLAYER_CANCEL, "", "", "");
			}
			return;
		}
		
		m_bIsFBlogin = true;
		
		if (m_IsShowLog)	Debug.Log(sLog + "AccessToken=<hidden>");
		if (m_IsShowLog)	Debug.Log(sLog + "UserId="+FB.UserId);
		
		if (Instance.m_SendFacebookLoginResult != null)
		{
			Instance.m_SendFacebookLoginResult(EFacebookLoginResult.EFLR_SUCCESS, "", FB.UserId, FB.AccessToken);
		}
	}

    //Log the user out
	//EX: FacebookPlugin.Logout();
	public static void Logout()
	{
		if (m_IsShowLog)	Debug.Log("FacebookPlugin:Logout");
		// The flag is cleared at once, before FB.Logout is called.
		m_bIsFBlogin = false;
		FB.Logout();
		
	}

    //Show Feed dialog
	//do not use nomally. use Feed(string sLink, string sLinkName, string sLinkCaption, string sLinkDescription, string sPicture).
    private static void Feed(string sTitle, string sContent)
	{
		if (m_IsShowLog)	Debug.Log("FacebookPlugin:Feed: sTitle="+sTitle+", sContent="+sContent);
		
		Dictionary<string, string[]> feedProperties = null;
        if (IncludeFeedProperties)
		{
			feedProperties = FeedProperties;
		}
		
        FeedLink = string.Empty;
        FeedLinkName = sTitle;
        FeedLinkCaption = sContent;
		
        FeedLinkDescription = "圖片說明";
        FeedPicture = "http://bbs.nyasama.com/static/image/common/n.png";

        FB.Feed(
            toId: FeedToId,
            link: FeedLink,
            linkName: FeedLinkName,
            linkCaption: FeedLinkCaption,
            linkDescription: FeedLinkDescription,
            picture: FeedPicture,
            mediaSource: FeedMediaSource,
            actionName: FeedActionName,
            actionLink: FeedActionLink,
            reference: FeedReference,
            properties: feedProperties,
            callback: FeedCallback
        );
	}
	
	public int FeedID
	{
		get
		{
			return m_nFeedID;
		}
		set
		{
			m_nFeedID = value;
		}
	}
	
	public static void Feed(string sLink, string sLinkName, string sLinkCaption, string sLinkDescription, string sPicture)
	{
		if (m_IsShowLog)	Debug.Log("FacebookPlugin:Feed: sLink="+sLink+", sLinkName="+sLinkName+", sLinkCaption="+sLinkCaption+", sLinkDescription="+sLinkDescription+", sPicture="+sPicture);
		// The waiting overlay stays visible until FeedCallback hides it.
		Main.GetInstance().m_WaitingUI.ShowUI(true);
		
		Dictionary<string, string[]> feedProperties = null;
        if (IncludeFeedProperties)
		{
			feedProperties = FeedProperties;
		}
				
        FeedLink = sLink;
        FeedLinkName = sLinkName;
        FeedLinkCaption = sLinkCaption;

        FeedLinkDescription = sLinkDescription;
        FeedPicture = sPicture;
       
        FB.Feed(
            toId: FeedToId,
            link: FeedLink,
            linkName: FeedLinkName,
            linkCaption: FeedLinkCaption,
            linkDescription: FeedLinkDescription,
            picture: FeedPicture,
            mediaSource: FeedMediaSource,
            actionName: FeedActionName,
            actionLink: FeedActionLink,
            reference: FeedReference,
            properties: feedProperties,
            callback: FeedCallback
        );
	}

    /// <summary>
    /// Hides the waiting UI first, then checks in order. Any error gives EFFR_FAIL. Response text
    /// containing "cancelled":true gives EFFR_PLAYER_CANCEL. Anything else counts as EFFR_SUCCESS.
    /// </summary>
    private static void FeedCallback(FBResult result)
    {
		Debug.Log("FacebookPlugin:FeedCallback: err="+result.Error+", text="+result.Text);
		Main.GetInstance().m_WaitingUI.ShowUI(false);

		if (result.Error != null)
		{
			Debug.LogError("FacebookPlugin:FeedCallback: _sLastResponse=="+result.Error);
			if (Instance.m_SendFacebookFeedResult != null)
			{
				Instance.m_SendFacebookFeedResult(EFacebookFeedResult.EFFR_FAIL);
			}
			return;
		}

		// This is a plain substring match, so the text must contain exactly "cancelled":true, with
		// no space after the colon.
		if (result.Text.Contains("\"cancelled\":true"))
		{
			Debug.Log("FacebookPlugin:FeedCallback: cancelled");
			
			if (Instance.m_SendFacebookFeedResult != null)
			{
				Instance.m_SendFacebookFeedResult(EFacebookFeedResult.EFFR_PLAYER_CANCEL);
			}
			return;
		}
		
		Debug.Log("FacebookPlugin:FeedCallback: Success Response");
		
		if (Instance.m_SendFacebookFeedResult != null)
		{
			Instance.m_SendFacebookFeedResult(EFacebookFeedResult.EFFR_SUCCESS);
		}
    }
    
    /// <summary>
    /// Requests only the current user's name field, and ReceiveGetFBUserName handles the reply.
    /// </summary>
    void GetFBUserName()
    {
    	FB.API("me?fields=name", Facebook.HttpMethod.GET, ReceiveGetFBUserName);
    }
    
    void ReceiveGetFBUserName(FBResult result)
    {
    	string sResult;
		if (result.Error != null)
		{
			sResult = result.Text;
		}
		else
		{
			sResult = result.Text;
		}
    	
        // Expects a JSON object with a "name" entry. MiniJSON returns a dictionary keyed by field
        // name, and the string form of that entry is stored.
        IDictionary dict = Facebook.MiniJSON.Json.Deserialize(sResult) as IDictionary;
        m_sFBUserName = dict["name"].ToString();
		Debug.Log("FacebookPlugin:m_sFBUserName="+m_sFBUserName);
    }
    
    /// <summary>
    /// Uses the same request-and-parse pattern as GetFBUserName, but asks for the "email" field and
    /// stores it.
    /// </summary>
    void GetFBEmail()
    {
    	FB.API("me?fields=email", Facebook.HttpMethod.GET, ReceiveGetFBEmail);
    }
    
    void ReceiveGetFBEmail(FBResult result)
    {
    	string sResult;
		if (result.Error != null)
		{
			sResult = result.Text;
		}
		else
		{
			sResult = result.Text;
		}
    	
        IDictionary dict = Facebook.MiniJSON.Json.Deserialize(sResult) as IDictionary;
        m_sFBEmail = dict["email"].ToString();
		Debug.Log("FacebookPlugin:m_sFBEmail="+m_sFBEmail);
    }
	
	int m_nFeedID;
	string m_sFBUserName;
	string m_sFBEmail;
}
