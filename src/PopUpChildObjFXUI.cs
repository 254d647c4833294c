/*
 * Spawns copies of a pop-up text effect, using m_PopTextEffect as a template. Each show call
 * passes the base IsCheckSuccess gate, shows the panel, then clones the template under the
 * template's own parent. The clone is placed by a Y offset, a local position or a world position,
 * gets the template's scale, and has Pop called on it. Objects attached with AddChild travel
 * inside every later clone. OnFinishCallBack hands the template to UIHelper.DestoryChilds.
 */
using System;
using UnityEngine;
using UI;

public class PopUpChildObjFXUI : QuamezoRootUI
{
    public const string LOG_SCOPE = "PopUpChildObjFXUI:";

    private static bool m_IsShowLog = false;

    /// <summary>
    /// Used only as a template: it is switched off on every pop and never popped itself, so each
    /// visible effect is a clone.
    /// </summary>
    public PopTextEffect m_PopTextEffect = null;

    void Start()
    {

    }

    //////////////////////////////////////////////////////////////////////////
    // Inherit
    //////////////////////////////////////////////////////////////////////////
    public override void InitByAwake()
    {
    }

    public override bool CheckGameObject()
    {
        const string LOG_SCOPE = "PopUpChildObjFXUI:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        if (null == m_PopTextEffect)
        {
            Debug.LogError(LOG_SCOPE + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    public override bool CheckData()
    {
        const string LOG_SCOPE = "PopUpChildObjFXUI:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        return true;
    }

    public override void DefaultUI()
    {
        const string LOG_SCOPE = "PopUpChildObjFXUI:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        if (false == CheckGameObject())
        {
            return;
        }
    }

    // In unity, component changed callback, will re DefaultParameter.(no awake call)
    // so not clear variable. when you need clear variable, you should construct it
    // function. and call it yourself.
    public override void DefaultParameter()
    {
    }
    //////////////////////////////////////////////////////////////////////////

    public void OnShowPopUpChildObjFXUI(float YDelta = 0)
    {
        const string LOG_SCOPE = "PopUpChildObjFXUI:OnShowPopUpChildObjFXUI, ";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        if (false == IsCheckSuccess())
        {
            return;
        }

        ShowHideUI(true);
        // YDelta defaults to 0, so a call with no argument spawns the clone exactly where the
        // template sits.
        PopText(YDelta);
    }

    public void OnShowPopUpSpriteUIByLocalPosition(Vector3 LocalPosition)
    {
        const string LOG_SCOPE = "PopUpChildObjFXUI:OnShowPopUpSpriteUI, ";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        if (false == IsCheckSuccess())
        {
            return;
        }

        ShowHideUI(true);
        PopTextByLocalPosition(LocalPosition);
    }

    public void OnShowPopUpSpriteUIByWorldPosition(Vector3 WorldPosition)
    {
        const string LOG_SCOPE = "PopUpChildObjFXUI:OnShowPopUpSpriteUI, ";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        if (false == IsCheckSuccess())
        {
            return;
        }

        ShowHideUI(true);
        PopTextByWorldPosition(WorldPosition);
    }

    public void OnHidePopUpChildObjFXUI()
    {
        const string LOG_SCOPE = "PopUpChildObjFXUI:OnHidePopUpChildObjFXUI, ";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        if (false == IsCheckSuccess())
        {
            return;
        }

        ShowHideUI(false);
    }

    private void PopText(float YDelta)
    {
        if (null != m_PopTextEffect)
        {
            // Switching the template off keeps it hidden. The clone made next starts inactive too,
            // because Instantiate copies the source's active state.
            m_PopTextEffect.gameObject.SetActive(false);
            GameObject go = UnityEngine.Object.Instantiate(m_PopTextEffect.gameObject) as GameObject;

            // The clone is activated before it is parented and placed.
            go.SetActive(true);        
            // Assigning transform.parent keeps the clone's world pose, so the next lines overwrite
            // its local values.
            go.transform.parent = m_PopTextEffect.transform.parent;
            // Offsets from the template along local Y. For example, a template at (0, 100, 0) with
            // YDelta 30 gives a clone at (0, 130, 0).
            go.transform.localPosition = m_PopTextEffect.gameObject.transform.localPosition + new Vector3(0, YDelta, 0);
            go.transform.localScale = m_PopTextEffect.gameObject.transform.localScale;
            // The clone carries a PopTextEffect because it was copied from the template's
            // GameObject.
            go.GetComponent<PopTextEffect>().Pop();
        }
        else
        {
            Debug.LogError("PopText fail, template is null!");
        }
    }

    private void PopTextByLocalPosition(Vector3 LocalPosition)
    {
        if (null != m_PopTextEffect)
        {
            m_PopTextEffect.gameObject.SetActive(false);
            GameObject go = UnityEngine.Object.Instantiate(m_PopTextEffect.gameObject) as GameObject;

            go.SetActive(true);        
            go.transform.parent = m_PopTextEffect.transform.parent;
            // LocalPosition is taken relative to the template's parent, not to the template
            // itself.
            go.transform.localPosition = LocalPosition;
            go.transform.localScale = m_PopTextEffect.gameObject.transform.localScale;
            go.GetComponent<PopTextEffect>().Pop();
        }
        else
        {
            Debug.LogError("PopText fail, template is null!");
        }
    }

    private void PopTextByWorldPosition(Vector3 WorldPosition)
    {
        if (null != m_PopTextEffect)
        {
            m_PopTextEffect.gameObject.SetActive(false);
            GameObject go = UnityEngine.Object.Instantiate(m_PopTextEffect.gameObject) as GameObject;

            go.SetActive(true);        
            go.transform.parent = m_PopTextEffect.transform.parent;
            // Set after parenting, so the clone lands at this world point whatever its parent's
            // transform. Scale is still copied as a local value.
            go.transform.position = WorldPosition;
            go.transform.localScale = m_PopTextEffect.gameObject.transform.localScale;
            go.GetComponent<PopTextEffect>().Pop();
        }
        else
        {
            Debug.LogError("PopText fail, template is null!");
        }
    }

    /// <summary>
    /// Objects added here become children of the template and are cloned with it into every later
    /// pop; they stay hidden while the template is inactive and show when a clone is activated.
    /// </summary>
    public void AddChild(GameObject GObj)
    {
        GObj.transform.parent = m_PopTextEffect.transform;
        GObj.SetActive(true);
    }

    // Call back event
    public void OnFinishCallBack()
    {
        // Passes the template, which is the parent of everything AddChild attached, to
        // UIHelper.DestoryChilds. The clones are siblings of the template and are not passed.
        UIHelper.DestoryChilds(m_PopTextEffect.gameObject);
    }
}
