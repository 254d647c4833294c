// Stand-in for the Facebook SDK for Unity 6 (FB, FBResult, the three callback delegates,
// Facebook.HttpMethod). Nobody is signed in here: initialising completes, logging in reports not
// logged in, a feed dialog reports cancelled, and a Graph API call answers with an error.
using System.Collections.Generic;

public delegate void InitDelegate();

public delegate void HideUnityDelegate(bool isUnityShown);

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
    public FBResult(string text, string error = null)
    {
        Text = text;
        Error = error;
    }

    /// <summary>The response body.</summary>
    public string Text { get; private set; }

    /// <summary>Null when the call succeeded.</summary>
    public string Error { get; private set; }
}

public sealed class FB
{
    public static bool IsLoggedIn
    {
        get { return false; }
    }

    public static string UserId
    {
        get { return ""; }
    }

    public static string AccessToken
    {
        get { return ""; }
    }

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
    {
        if (onInitComplete != null) onInitComplete();
    }

    /// <summary>The sign-in dialog is closed without signing in: no error, and still not logged in.</summary>
    public static void Login(string scope = "", FacebookDelegate callback = null)
    {
        if (callback != null) callback(new FBResult("{\"is_logged_in\":false,\"user_id\":\"\",\"access_token\":\"\",\"cancelled\":true}"));
    }

    /// <summary>Nobody is signed in, so there is nothing to sign out.</summary>
    public static void Logout()
    {
    }

    /// <summary>The feed dialog is closed without posting.</summary>
    public static void Feed(
        string toId = "",
        string link = "",
        string linkName = "",
        string linkCaption = "",
        string linkDescription = "",
        string picture = "",
        string mediaSource = "",
        string actionName = "",
        string actionLink = "",
        string reference = "",
        Dictionary<string, string[]> properties = null,
        FacebookDelegate callback = null)
    {
        if (callback != null) callback(new FBResult("{\"cancelled\":true}"));
    }

    /// <summary>Without a signed-in user the Graph API refuses every query.</summary>
    public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
    {
        const string body = "{\"error\":{\"message\":\"An active access token must be used to query information about the current user.\",\"type\":\"OAuthException\",\"code\":2500}}";
        if (callback != null) callback(new FBResult(body, "400 Bad Request"));
    }
}

namespace Facebook
{
    public enum HttpMethod
    {
        GET,
    }
}
