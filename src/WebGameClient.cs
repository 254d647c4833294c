/*
 * Sends HTTP requests described by ClientRequest objects through Unity coroutines and reports the
 * results back on the request. WebRequestCoroutine shows a processing UI, sends a GET or a form
 * POST, waits for the WWW, and then calls the request's success or failure methods and callbacks.
 * The request object carries state across steps: IsProcessing is true while waiting, and Retry and
 * HandleRetry control a retry that restarts the coroutine on the GameClient instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.Security.Cryptography;
using LitJson;

public class WebGameClient : MonoBehaviour
{
	public static bool m_IsShowLog = false;

	/// <summary>
	/// Each hash byte becomes two lowercase hex digits, so 0x0A gives "0a" and the 16 bytes give 32
	/// characters.
	/// </summary>
	public static string MD5(string StringToEncrypt)
	{
		UTF8Encoding ue = new UTF8Encoding();

		byte[] bytes = ue.GetBytes(StringToEncrypt);
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] hashBytes = md5.ComputeHash(bytes);

		string hashString = string.Empty;

		for (int i = 0; i < hashBytes.Length; i++)
		{
			hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}

		return hashString.PadLeft(32, '0');
	}

	private string m_APIAddress = "http://192.168.168.90:8080";
	
	public void SetAPIAddress(string sIP)
	{
		m_APIAddress = sIP;
		UnityEngine.Debug.Log("SetAPIAddress: IP = " + m_APIAddress);
	}

	protected ClientRequestHandler m_RequestHandler = new WebRequestHandler();
	public void HandleRequest(ClientRequest Req)
	{
		if (m_RequestHandler != null)
		{
			m_RequestHandler.HandleRequest(Req);
		}
		else
		{
			Debug.LogError("GameClient.HandleRequest fail, m_RequestHandler is null!");
		}
	}
	
	public void CreateWebRequestCoroutine(ClientRequest Req)
	{
		// A request without a target defaults to this component's GameObject.
		if (Req.TargetGameObject == null)
		{
			Req.TargetGameObject = gameObject;
		}
		StartCoroutine (WebRequestCoroutine (Req));
	}
	
	private IEnumerator WebRequestCoroutine(ClientRequest Req)
	{
        float _BeginTime = Time.time;

		if (!Req.HideProcessingUI)
		{
			WebRequestProcessingUI _ProcessingUI = WebRequestProcessingUI.GetInstance();
			WebRequestProcessingUI.GetObject().SetActive(true);
			_ProcessingUI.SetRequest( Req ); 
		}
		
		Req.IsProcessing = true;
		
		// A retried request is restarted as a new coroutine with Retry still set, so each retry
		// waits one second before it is sent again.
		if ( Req.Retry )
			yield return new WaitForSeconds( 1.0f ); //delay a second for retry
		
		string _Url = string.Empty;

		if (Req.m_bIsRedirectIosServerIPAPI)
        {
            _Url = "http://api.redirect-host.example/iosRedirect/v1.013.4/index.php";
			Debug.Log( "WebRequestCoroutine: RedirectIosServerIP, _Url=" + _Url );
		}
		else
			_Url = Req.GetUrl (m_APIAddress);
		
		WWW _WWW = null;
		
		// Any parameter makes this a form POST. With no parameters it is a plain GET.
		if(Req.Parameters.Count != 0)
		{
			WWWForm _Form = new WWWForm();
			
			StringBuilder _PostText = null;
			if( m_IsShowLog )
			{
				_PostText = new StringBuilder();
				_PostText.AppendLine( "==========Post Data ==========" );
			}
			foreach( KeyValuePair< string, string > KVPair in Req.Parameters )
			{
				//key有[]結尾, 表示是陣列參數, 需將字串分解塞成陣列
				//
				//範例
				//if key = "leader_ztation", value = "1,3,4,5,6"
				//逗點分開的數字需轉成陣列 leader_ztation[0]=1, leader_ztation[1]=3, leader_ztation[2]=4, ...
				if( KVPair.Key.EndsWith( "[]" ) )   
				{
					if( m_IsShowLog )
					{
						_PostText.AppendLine( KVPair.Key + " = " + KVPair.Value + " =>IsArray!" );
					}
					// Each piece is added under the same key with the brackets kept, so "1,3" adds
					// two fields. An empty value still adds one empty field.
					string[] _Array = KVPair.Value.Split( ',' );
					for( int i = 0; i < _Array.Length;i ++ )
						_Form.AddField( KVPair.Key, _Array[i] );
				}
				else
				{
					if( m_IsShowLog )
					{
						_PostText.AppendLine( KVPair.Key + " = " + KVPair.Value );
					}
					_Form.AddField( KVPair.Key,KVPair.Value );
				}
			}
			if( m_IsShowLog )
			{
				_PostText.AppendLine( "==============================" );
				Debug.Log( _PostText.ToString() );
			}
			_WWW = new WWW( _Url, _Form );
		}
		else
		{
			_WWW = new WWW( _Url );
		}
		
		yield return _WWW;
		
		Req.IsProcessing = false;
			
		if( _WWW.error != null )
		{
			UnityEngine.Debug.LogError("www error, " + _WWW.error);
			
			if( Req.SupportRetry )
			{
				WebRequestRetryUI _RetryUI = GameClient.GetGameClient().gameObject.AddComponent<WebRequestRetryUI>();
				_RetryUI.ErrorMessage = _WWW.error;
				_RetryUI.TargetRequest = Req;
				// The coroutine checks once per frame until HandleRetry is set on the request.
				// Until then, neither the success callback nor the failure callback runs.
				while( ! Req.HandleRetry )
				{
					yield return null;
				}
			}
				
			if( Req.Retry )
			{
				// HandleRetry is cleared so the restarted coroutine waits again if it also fails.
				Req.HandleRetry = false;
				GameClient.GetGameClient().CreateWebRequestCoroutine( Req ); 
			}
			else
			{
				Req.OnFail( _WWW.error );
				Req.NotifyFailCallback ();
			}
		}
		else if( _WWW.isDone )
		{
			// A leading UTF-8 byte order mark is removed from the raw bytes before the body
			// reaches OnSuccess.
			if( QuamezoHelper.DetectUTF8BOM( _WWW.bytes ) )
			{
				Debug.LogWarning( "DetectUTF8BOM !!!" );
				Req.OnSuccess( QuamezoHelper.GetUTF8WithoutBOM( _WWW.bytes ) );
			}
			else
			{
				Req.OnSuccess( _WWW.text );
			}
			
			Req.NotifySuccessCallback();
		}

        if (m_IsShowLog)
        {
            // The measured time starts when the coroutine starts, so it includes the one-second
            // retry delay and the network wait.
            Debug.Log(Req.Function + " Time = " + (Time.time - _BeginTime));
        }
	}
}
