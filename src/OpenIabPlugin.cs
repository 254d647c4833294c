/*
 * Wraps the OpenIAB in-app billing library for a Unity scene as one component found under the
 * "Main" object. GetInstance locates or adds the component, and its Start subscribes handlers to
 * the static OpenIABEventManager events. Once billing is reported supported, the inventory is
 * queried and cached, and the CheckHave methods answer from that cache. PurchaseProduct shows a
 * waiting UI and remembers the SKU; the success handler then stores the purchase and reports its
 * token through the m_SendPurchaseResult delegate. Later calls can consume that purchase or send
 * its token to a Google Play order URL. Results arrive asynchronously through the events, so
 * m_Inventory and m_PurchasePrev stay null until the matching event has fired.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Peldevio;
using EntityLibrary;
using UnityEngine;
using OnePF;
using LitJson;


public class OpenIabPlugin : MonoBehaviour
{
	public enum EPurchaseResult
	{
		EPR_SUCCESS = 0,
		EPR_FAIL = 1,
	}

	/// <summary>
	/// Callback for purchase results; the success path passes the Google token and an empty Apple
	/// receipt.
	/// </summary>
	public delegate void SendPurchaseResult(EPurchaseResult eResult, string sGoogleToken, string sAppleReceipt);

	public const string ITEM_ID1 = "testitem01";
	public const string ITEM_ID2 = "testitem02";
	public const string ITEM_ID3 = "testitem03";
	public const string ITEM_ID4 = "testitem04";
	public const string ITEM_ID5 = "testitem05";
	public const string ITEM_ID6 = "testitem06";
	public const string ITEM_ID7 = "testitem07";
	public const string ITEM_ID8 = "testitem08";
	public const string ITEM_ID9 = "testitem09";
	public const string ITEM_ID10 = "testitem10";

	// The tag for Unity OpenIabPlugin GameObject
	public const string CALLBACK_OBJECT_NAME = "_OpenIabPlugin";

	public const string IAB_MANAGER_OBJECT_NAME = "OpenIABEventManager";

	private const float OPENIAB_WAIT_UI_AUTO_HIDE_SEC = 5.0f;

	// Prev purchased item id
	private string m_sPurchaseProductIDPrev = null;
	// Prev purchased item data
	private Purchase m_PurchasePrev = null;
	// OnePF inventory
	private Inventory m_Inventory = null;

	/// <summary>
	/// Cached by GetInstance after the first successful lookup.
	/// </summary>
	private static OpenIabPlugin m_Instance = null;

	private static bool m_bEnablePlugin = true;
	public static bool ENABLE_PLUGIN
	{
		get { return m_bEnablePlugin; }
	}

	private bool m_bIsInitSDK = false;

	/// <summary>
	/// Sets IsInitSDK before calling OpenIAB.init, so the flag reports that init was requested, not
	/// that it succeeded.
	/// </summary>
	public void InitSDK()
	{
		m_bIsInitSDK = true;
		string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		OpenIAB.init(new Options{ verifyMode = OptionsVerifyMode.VERIFY_SKIP, storeKeys = new Dictionary<string, string>{{ OpenIAB_Android.STORE_GOOGLE, publicKey }}});
	}

	public string PurchaseProductIDPrev
	{
		get { return m_sPurchaseProductIDPrev; }
	}

	public Purchase PurchasePrev
	{
		get { return m_PurchasePrev; }
	}

	private string LOG_SCOP = "OpenIabPlugin ";

	/// <summary>
	/// Returns the cached instance if there is one. Otherwise it walks from Main to the child named
	/// CALLBACK_OBJECT_NAME and returns null if either is missing. If that child has no
	/// OpenIabPlugin yet, one is added and the event manager is attached alongside it, so the first
	/// call can create the component whose Start then subscribes the event handlers.
	/// </summary>
	public static OpenIabPlugin GetInstance()
	{
		if (m_Instance != null)
			return m_Instance;
		GameObject _MainObj = GameObject.Find ("Main");
		if (_MainObj == null)
			return null;
		Transform _CallbackTransform = _MainObj.gameObject.transform.FindChild (CALLBACK_OBJECT_NAME);
		if (_CallbackTransform == null)
			return null;
		GameObject _CallbackObj = _CallbackTransform.gameObject;
		if (_CallbackObj == null)
			return null;

		m_Instance = _CallbackObj.GetComponent<OpenIabPlugin> ();
		if (m_Instance == null) 
		{
			m_Instance = _CallbackObj.AddComponent<OpenIabPlugin>();
			_AttachIABManager ();
		}
		return m_Instance;
	}

	/// <summary>
	/// Adds an OpenIABEventManager to the Main child named IAB_MANAGER_OBJECT_NAME when that child
	/// has none; if Main or the child is missing it silently returns.
	/// </summary>
	private static void _AttachIABManager()
	{
		GameObject _MainObj = GameObject.Find ("Main");
		if (_MainObj == null)
			return;
		Transform _IABManagerTransform = _MainObj.gameObject.transform.FindChild (IAB_MANAGER_OBJECT_NAME);
		if (_IABManagerTransform == null)
			return;
		GameObject _IABManagerObj = _IABManagerTransform.gameObject;
		if (_IABManagerObj == null)
			return;
		
		OpenIABEventManager _IABManager = _IABManagerObj.GetComponent<OpenIABEventManager>();
		if (_IABManager == null) 
			_IABManagerObj.AddComponent<OpenIABEventManager>();
	}

	private bool m_bIsSupportBill = false;
	public bool IsInitSDK
	{
		get { return m_bIsInitSDK; }
	}

	public bool IsSupportBill
	{
		get { return m_bIsSupportBill; }
	}

	private bool m_bIsInventoryDirty = false;
	/// <summary>
	/// Set true whenever a fresh inventory arrives; nothing here resets it, so callers clear it
	/// through the setter after reading.
	/// </summary>
	public bool IsInventoryDirty
	{
		get { return m_bIsInventoryDirty; }
		set { m_bIsInventoryDirty = value; }
	}

	void Start()
	{
		Debug.Log ("Start");
		_InitIABManager ();
	}
	
	void OnDestroy()
	{
		Debug.Log ("OnDestroy");
		_DeInitIABManager ();
	}

	void Update()
	{

	}

	void OnGUI()
	{
	}

	/// <summary>
	/// Called from Start; every handler subscribed here is removed again in _DeInitIABManager,
	/// which keeps the static events from holding on to a destroyed component.
	/// </summary>
	private void _InitIABManager()
	{
		OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseSucceededEventByString += consumePurchaseSucceededEventByString;
		OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;

		// skus proper cross-market mapping
		OpenIAB.mapSku (SKU, OpenIAB_Android.STORE_GOOGLE, "google-play.sku");
		OpenIAB.mapSku (SKU_MEDKIT, OpenIAB_iOS.STORE, "com.norsato.qsanguo.98");
		OpenIAB.mapSku (SKU_AMMO, OpenIAB_iOS.STORE, "com.norsato.qsanguo.12"); 	
		OpenIAB.mapSku (SKU_INFINITE_AMMO, OpenIAB_iOS.STORE, "com.norsato.qsanguo.198");
		OpenIAB.mapSku (SKU_COWBOY_HAT, OpenIAB_iOS.STORE, "com.norsato.qsanguo.25");
	}

	private void _DeInitIABManager()
	{
		OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseSucceededEventByString -= consumePurchaseSucceededEventByString;
		OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	public void UnbindService()
	{
		OpenIAB.unbindService ();
	}

	/// <summary>
	/// Billing support triggers the first inventory query; its result lands in
	/// queryInventorySucceededEvent.
	/// </summary>
	private void billingSupportedEvent()
	{
		Debug.Log("billingSupportedEvent: success");
		m_bIsSupportBill = true;

		OpenIAB.queryInventory();
	}

	private void billingNotSupportedEvent(string error)
	{
		Debug.Log("billingNotSupportedEvent: " + error);
		m_bIsSupportBill = false;
	}

	public void QueryInventory()
	{
		OpenIAB.queryInventory();
	}

	/// <summary>
	/// Answers only from the cached inventory, so it returns false until a query has succeeded;
	/// call QueryInventory and wait for IsInventoryDirty to refresh it.
	/// </summary>
	public bool CheckHaveConsumeProduct(string sItemID)
	{
		if (m_Inventory == null) 
		{
			Debug.LogError("CheckHaveConsumeProduct: m_PurchasePrev is null");
			return false;
		}

		return CheckHaveConsumeProduct (m_Inventory, sItemID);
	}

	private bool CheckHaveConsumeProduct(Inventory inventory, string sItemID)
	{
		// Returns true only if the inventory holds a purchase for the ID and that purchase's
		// payload passes VerifyDeveloperPayload.
		Purchase _Purchase = inventory.GetPurchase(sItemID);
		if(_Purchase != null)
		{
			if(VerifyDeveloperPayload(_Purchase.DeveloperPayload))
			{
	  			Debug.Log("CheckHaveConsumeProduct: HaveItem, id=" + sItemID);
				return true;
			}
		}
		else
		{
			Debug.Log("CheckHaveConsumeProduct: _Purchase is null, id=" + sItemID);
		}
		return false;
	}

	public bool CheckHaveSubscriptionProduct(string sItemID)
	{
		if (m_Inventory == null) 
		{
			Debug.LogError("CheckHaveSubscriptionProduct: m_PurchasePrev is null");
			return false;
		}
		
		return CheckHaveSubscriptionProduct (m_Inventory, sItemID);
	}

	private bool CheckHaveSubscriptionProduct(Inventory inventory, string sItemID)
	{
		Purchase _Purchase = inventory.GetPurchase(sItemID);
		if(_Purchase != null)
		{
			if(VerifyDeveloperPayload(_Purchase.DeveloperPayload))
			{
	  			Debug.Log("CheckHaveSubscriptionProduct: HaveItem, id=" + sItemID);
				return true;
			}
		}
		else
		{
			Debug.Log("CheckHaveSubscriptionProduct: _Purchase is null, id=" + sItemID);
		}
		return false;
	}

	/// <summary>
	/// Replaces the cached inventory wholesale and flags it dirty.
	/// </summary>
	private void queryInventorySucceededEvent(Inventory inventory)
	{
		Debug.Log("queryInventorySucceededEvent: " + inventory);

		m_Inventory = inventory;
		m_bIsInventoryDirty = true;
	}

	private void queryInventoryFailedEvent(string error)
	{
		Debug.Log("queryInventoryFailedEvent: " + error);
		return;
	}

	private bool VerifyDeveloperPayload(string developerPayload)
	{
		return true;
	}

	private bool m_bIsPurchaseSuccess = false;
	public bool IsPurchaseSuccess
	{
		get { return m_bIsPurchaseSuccess; }
		set { m_bIsPurchaseSuccess = value; }
	}
		
	/// <summary>
	/// Shows the waiting UI and clears IsPurchaseSuccess before starting the purchase; the SKU is
	/// stored so VerifyPrevPurchase can build its URL later.
	/// </summary>
	public void PurchaseProduct(string sSku, string sDeveloperPayload)
	{
		Main.GetInstance().m_WaitingUI.ShowUI(true);
		m_bIsPurchaseSuccess = false;
		m_sPurchaseProductIDPrev = sSku;
		OpenIAB.purchaseProduct(sSku, sDeveloperPayload);
	}

	public SendPurchaseResult m_SendPurchaseResult = null;
	
	/// <summary>
	/// Hides the waiting UI, keeps the purchase for ConsumePrevPurchaseItem and VerifyPrevPurchase,
	/// then reports success if a delegate is set.
	/// </summary>
	private void purchaseSucceededEvent(Purchase purchase)
	{
		Main.GetInstance().m_WaitingUI.ShowUI(false);
		Debug.Log("purchaseSucceededEvent: " + purchase);
		m_PurchasePrev = purchase;
		m_bIsPurchaseSuccess = true;
		if (m_SendPurchaseResult != null)
			m_SendPurchaseResult (EPurchaseResult.EPR_SUCCESS, purchase.Token, string.Empty);
	}

	private void purchaseFailedEvent(int errorCode, string errorMessage)
	{
		Debug.Log("purchaseFailedEvent: " + errorMessage);
	}

	private void consumePurchaseSucceededEventByString(string Json)
	{
	}

	public int WeaponShopItemID
	{
		get { return m_nWeaponShopItemID; }
		set { m_nWeaponShopItemID = value; }
	}

	private int m_nWeaponShopItemID = 0;

	/// <summary>
	/// Needs a prior successful purchase; when the consume succeeds, consumePurchaseSucceededEvent
	/// re-queries the inventory so the cache is refreshed.
	/// </summary>
	public void ConsumePrevPurchaseItem()
	{
		if (m_PurchasePrev == null) 
		{
			Debug.LogError("ConsumePrevPurchaseItem: m_PurchasePrev is null");
			return;
		}

		OpenIAB.consumeProduct(m_PurchasePrev);
	}

	private void consumePurchaseSucceededEvent(Purchase purchase)
	{
		Debug.Log("consumePurchaseSucceededEvent");
		OpenIAB.queryInventory();
	}

	private void consumePurchaseFailedEvent(string error)
	{
		Debug.Log("consumePurchaseFailedEvent: " + error);
	}

	public void VerifyPrevPurchase(int nTestFlag)
	{
		if (m_PurchasePrev == null) 
		{
			Debug.LogError("VerifyPrevPurchase: m_PurchasePrev is null");
			return;
		}

		SendGooglePlayOrderVerify (m_sPurchaseProductIDPrev, m_PurchasePrev.Token, nTestFlag);
	}

	/// <summary>
	/// Runs as a coroutine: it waits for the request, then logs and stops on error. Otherwise it
	/// calls the method named p_callback on this GameObject via SendMessage, so the callback string
	/// must match a method name such as ReceiveGooglePlayOrderVerify.
	/// </summary>
	private IEnumerator IESendServer(string p_url, string p_callback, WWWForm p_form = null)
	{
		WWW _www;
		if (p_form == null)
			_www = new WWW(p_url);
		else
			_www = new WWW(p_url, p_form);

		yield return _www;

		if (_www.error != null)
		{
			Debug.LogError("www Error = " + _www.error);
			yield break;
		}

		SendMessage(p_callback, _www);
	}

	/// <summary>
	/// nTestFlag picks the URL: 1 and 2 use ORDER_VERIFY1, 3 and 4 use ORDER_VERIFY11; 1 and 3 add
	/// "/inapp/", while 2 and 4 add "/subscriptions/". For example, flag 3 gives BASEURL +
	/// ORDER_VERIFY11 + the application path + "/inapp/" + product ID + "/purchases/" + token. Any
	/// other flag skips both segments.
	/// </summary>
	private void SendGooglePlayOrderVerify(string sProductID, string sToken, int nTestFlag)
	{
		Debug.Log(LOG_SCOP + "SendGooglePlayOrderVerify, sProductID=[" + sProductID + "], sToken=[" + sToken + "]");
		string _url = BASEURL;
		switch (nTestFlag)
		{
		case 1:
		case 2:
			_url += ORDER_VERIFY1;
			break;
		case 3:
		case 4:
			_url += ORDER_VERIFY11;
			break;
		}
		Debug.Log(LOG_SCOP + ", url:" + _url);

		_url += "/applications/com.Welbevik.AndriodPluginSample";
		switch (nTestFlag)
		{
		case 1:
		case 3:
			_url = _url + "/inapp/" + sProductID;
			break;
		case 2:
		case 4:
			_url = _url + "/subscriptions/" + sProductID;
			break;
		}
		_url = _url + "/purchases/" + sToken;

		Debug.Log(LOG_SCOP + "SendGooglePlayOrderVerify, _url=[" + _url + "]");
		StartCoroutine(IESendServer(_url, "ReceiveGooglePlayOrderVerify", null));
	}

	private bool ReceiveGooglePlayOrderVerify(WWW p_www)
	{
		Debug.Log(LOG_SCOP + "ReceiveGooglePlayOrderVerify");
		string _text = p_www.text;
		Debug.Log(LOG_SCOP + "_text:" + _text);
		return true;
	}

	/// <summary>
	/// Reads the "errorCode" field as an int; values above zero mean failure, while zero or
	/// negative values pass. A non-numeric field makes int.Parse throw.
	/// </summary>
	private bool IsCurrentData(JsonData p_jdata)
	{
		int _nErrorCode = int.Parse(p_jdata["errorCode"].ToString());
		if (_nErrorCode > 0)
		{
			Debug.Log("errorCode: " + _nErrorCode);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Drops the first 17 characters and the last 2, then Base64-encodes the UTF-8 bytes of the
	/// rest. For a 30-character input this keeps characters 17 through 27 (11 characters); inputs
	/// shorter than 19 characters make Substring throw.
	/// </summary>
	public static string GetIosReceiptData(string sAppleReceipt)
	{
		int _nLength = sAppleReceipt.Length;
		int _nStart = 17;
		int _nCount = _nLength - _nStart - 2;
		string _sReceiptString = sAppleReceipt.Substring(_nStart, _nCount);
		Debug.Log("_sReceiptString=" + _sReceiptString);
		byte[] _Bytes = Encoding.UTF8.GetBytes(_sReceiptString);
		string _sEncoded = Convert.ToBase64String(_Bytes);
		Debug.Log("encoded=" + _sEncoded);
		return _sEncoded;
	}

	private const string STORE_CUSTOM = "store";
	private const string SKU = "sku";

	public const string SKU_MEDKIT = "sku_medkit";
	public const string SKU_AMMO = "sku_ammo_pack";
	public const string SKU_INFINITE_AMMO = "sku_infinite_ammo";
	public const string SKU_COWBOY_HAT = "sku_cowboy_hat";

	private const string BASEURL = "http://www.googleapis.com";
	private const string ORDER_VERIFY11 = "/androidpublisher/v1.1";
	private const string ORDER_VERIFY1 = "/androidpublisher/v1";
}
