/*
 * A pop-up number for one stat on a BattleInfoFrame: in Start it writes the value to its UILabel
 * and plays its PopTextEffect, and when destroyed it reports back through PoptextFinish.
 */
using UnityEngine;

public class BattleText : MonoBehaviour
{
    private const string LOG_SCOPE = "BattleText:";
    EBattleTextType m_eAttribType;
    int m_nPlusValue;
    BattleInfoFrame m_ParentFrame;
    /// <summary>
    /// Defaults to true, so the parent frame adds the value unless a caller turns this off.
    /// </summary>
    bool m_bNeedModifyAttrib = true;

    public EBattleTextType AttribType
    {
        set { m_eAttribType = value; }
    }

    public int PlusValue
    {
        set { m_nPlusValue = value; }
    }

    public bool NeedModifyAttrib
    {
        set { m_bNeedModifyAttrib = value; }
    }

    public BattleInfoFrame ParentFrame
    {
        set { m_ParentFrame = value; }
    }

    // Use this for initialization
    void Start()
    {
        UILabel uiLabel = GetComponent<UILabel>();
        if (uiLabel == null)
        {
            Debug.LogError(LOG_SCOPE + "Start:ui is null");
            return;
        }

        // Positive values get a plus sign: 5 shows as +5, while -3 and 0 show as -3 and 0.
        if (m_nPlusValue > 0)
        {
            uiLabel.text = "+" + m_nPlusValue.ToString();
        }
        else
        {
            uiLabel.text = m_nPlusValue.ToString();
        }

        PopTextEffect poptext = GetComponent<PopTextEffect>();
        if (poptext == null)
        {
            Debug.LogError(LOG_SCOPE + "Start:ui is null");
            return;
        }

        poptext.Pop();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        // ParentFrame must be set before this object is destroyed, because this call uses it
        // directly.
        _HandleModifyAttrib();
    }

    void _HandleModifyAttrib()
    {
        m_ParentFrame.PoptextFinish(m_eAttribType, m_bNeedModifyAttrib, m_nPlusValue);
    }
}
