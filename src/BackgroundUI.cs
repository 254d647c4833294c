/*
 * Keeps a root group's active state in line with a flag that other code sets through the
 * write-only IsEnableBackgroundUI property. Update polls the flag every frame and calls OnShowUI
 * or OnHideUI only when the group's state disagrees with it.
 */
using UnityEngine;

public class BackgroundUI : MonoBehaviour
{

    //Property/////////////////////////////////////////////////////////////
    public bool IsEnableBackgroundUI
    {
        set
        {
            m_IsEnableBackgroundUI = value;
        }
    }


    //Const Variable///////////////////////////////////////////////////////

    private const string LOG_SCOPE = "BackgroundUI:";


    //Variable/////////////////////////////////////////////////////////////

    private bool m_IsEnableBackgroundUI;

    public GameObject m_RootGroup;

    public ABUI2DSpriteRenderer m_BuildingUI2DSprite;


    //Logic Function///////////////////////////////////////////////////////


    void Start()
    {
        if (!CheckGameObject()) { return; }
    }

    public bool CheckGameObject()
    {
        string _LOG_SCOPE = LOG_SCOPE + "CheckGameObject:";
        if (!m_RootGroup ||
            !m_BuildingUI2DSprite)
        {
            Debug.LogError(_LOG_SCOPE + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    void Update()
    {
        _HandleShowUI();
    }

    public void OnShowUI()
    {
        m_RootGroup.gameObject.SetActive(true);
    }


    public void OnHideUI()
    {
        m_RootGroup.gameObject.SetActive(false);
    }

    private void _HandleShowUI()
    {
        // This check uses activeInHierarchy, so while an ancestor of the group is inactive and the
        // flag is set, the show branch is taken on every frame and SetActive(true) is repeated.
        if (m_IsEnableBackgroundUI && !m_RootGroup.activeInHierarchy)
        {
            OnShowUI();
        }
        else if (!m_IsEnableBackgroundUI && m_RootGroup.activeInHierarchy)
        {
            OnHideUI();
        }
    }
}
