/*
 * Holds one install argument, which arrives by a name-based callback on a component attached to
 * the "_InstallArgumentPlugin" child of "Main". GetInstance finds or attaches that component, and
 * InstallCallback stores the value and raises IsReceivedArgument.
 */
using UnityEngine;

public class InstallArgumentPlugin : MonoBehaviour 
{
	private const string LOG_SCOPE = "InstallArgumentPlugin ";
    public const string CALLBACK_OBJECT_NAME = "_InstallArgumentPlugin";
    public const string CALLBACK_FUNC_NAME_INSTALL = "InstallCallback";

	static InstallArgumentPlugin m_Instance = null;
	/// <summary>
	/// Caches only once it has a component and reuses an existing one before adding a new one. If
	/// Main or its child is missing, it returns null and searches again on the next call.
	/// </summary>
	public static InstallArgumentPlugin GetInstance()
	{
		if	(m_Instance != null)	return m_Instance;
		
		GameObject gaMain = GameObject.Find("Main");
		if	(gaMain == null)		return null;
	
		Transform child = gaMain.gameObject.transform.FindChild(CALLBACK_OBJECT_NAME);
		if (child == null)		return null;
		
		GameObject ga = child.gameObject;
		if (ga == null)		return null;
		
		m_Instance = ga.GetComponent<InstallArgumentPlugin>();
		if (m_Instance == null)	m_Instance = ga.AddComponent<InstallArgumentPlugin>();
		
		return m_Instance;
	}
	
	private bool m_bIsReceivedArgument = false;
    public bool IsReceivedArgument
	{
		get
		{
		return m_bIsReceivedArgument;
		}
	}
	
    public string m_sArgu
	{
        get;
        set;
    }

    // Object reference
    AndroidJavaClass jc;
    AndroidJavaObject jo;

    void Start()
    {
        Debug.Log("InstallArgumentPlugin Start");
    }

    void Update()
    {
    }

    private void OnGUI()
    {
    }

    /// <summary>
    /// Its name matches CALLBACK_FUNC_NAME_INSTALL and must stay in step with it. The argument is
    /// stored before the flag is set, so a reader that sees the flag finds m_sArgu already filled.
    /// </summary>
    void InstallCallback(string sArgu) 
	{
        Debug.Log("InstallArgumentPlugin InstallCallback: sArgu=" + sArgu);
        m_sArgu = sArgu;
        m_bIsReceivedArgument = true;
    }
}
