/*
 * Shows the state of one forge slot, picked by ForgeIndex, and refreshes it every frame. The timer
 * object is visible only while the stage's forging counter equals this index. A free slot hides
 * the result sprite, material icon and labels. An aborted slot shows an abort icon, while any
 * other result shows the label at that result's enum index in m_ForgeResultLblList. In both cases
 * the forged material's icon appears at half scale. Sprites and labels are set only when they
 * first appear, so a slot keeps its first non-free display until it goes back to free.
 */
using UnityEngine;
using System.Collections.Generic;

public class ForgeResultIcon : MonoBehaviour
{
	public const string LOG_SCOPE = "ForgeResultIcon:";
	
    public GameObject m_ForgeTimer;
    public UISprite m_ResultSprite;
    public UISprite m_ResultMaterial;
    public List<UILabel> m_ForgeResultLblList;
    public int ForgeIndex;

	static bool	m_IsShowLog 		= false;
	
    void Start()
    {
		if (!CheckGameObject())
		{
			return ;
		}

    }

	bool CheckGameObject()
	{
		string strLogTitle = LOG_SCOPE + "CheckGameObject:";
		if( m_IsShowLog )
		{
			Debug.Log( strLogTitle );
		}
				
		if( null == m_ForgeTimer || 
		   null == m_ResultSprite || null == m_ResultMaterial )
		{
			Debug.LogError( strLogTitle + "GameObject UIButton Or UISprite Or UILabel is null" );
			return false;
		}

		return true;
	}

    void Update()
    {
        if (ForgeStage.GetInstance().ForgingCounter == ForgeIndex)
        {
            m_ForgeTimer.SetActive(true);
        }
        else
        {
            m_ForgeTimer.SetActive(false);
        }
        if (ForgeStage.GetInstance().GetForgeResult(ForgeIndex) == EForgeResult.EFR_FREE)
        {
            _HideResultLabels();
            m_ResultSprite.enabled = false;
            m_ResultMaterial.enabled = false;
            return;
        }

        EForgeResult _Result = ForgeStage.GetInstance().GetForgeResult(ForgeIndex);
        if (_Result == EForgeResult.EFR_ABORT)
        {
            if (!m_ResultSprite.enabled)
            {
                m_ResultSprite.enabled = true;
                // The sprite name is set only on the frame the sprite is first enabled.
                m_ResultSprite.spriteName = GetResultIconName(ForgeStage.GetInstance().GetForgeResult(ForgeIndex));
                m_ResultSprite.MakePixelPerfect();
            }
        }
        else
        {
            if (!_IsShowResultLabels())
            {
                _ShowResultLabel( _Result );
            }
        }

        if (!m_ResultMaterial.enabled)
        {
            m_ResultMaterial.enabled = true;
            m_ResultMaterial.spriteName = ForgeStage.GetInstance().GetMaterialIconName(ForgeStage.GetInstance().GetForgeMaterial(ForgeIndex));
            m_ResultMaterial.MakePixelPerfect();
            // The material icon is shrunk to half size after being made pixel-perfect.
            m_ResultMaterial.transform.localScale = new Vector3(0.5f,0.5f,0.0f);
        }
    }
	
    /// <summary>
    /// Abort maps to a fixed name; any other result maps to "Forge" plus 21 + its enum value in
    /// three digits, so value 2 gives "Forge023".
    /// </summary>
    string GetResultIconName(EForgeResult Result)
    {
        if (Result == EForgeResult.EFR_ABORT)
        {
            return "Forge009";
        }
        return string.Format("Forge{0:000}", 21 + (int)Result);
    }

    /// <summary>
    /// Returns true once any label is active; a null entry stops the search and reports that none
    /// is shown.
    /// </summary>
    bool _IsShowResultLabels()
    {
        foreach (UILabel _Label in m_ForgeResultLblList)
        {
            if (_Label == null)
            {
                Debug.LogError("_Label null");
                return false;
            }
                    
            if (_Label.gameObject.activeSelf )
            {
                //找到一个显示的就行啦
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// A null entry stops the loop, leaving any labels after it as they were.
    /// </summary>
    void _HideResultLabels()
    {
        foreach (UILabel _Label in m_ForgeResultLblList)
        {
            if (_Label == null)
            {
                Debug.LogError("_Label null");
                return;
            }
            _Label.gameObject.SetActive( false );
        }
    }
    void _ShowResultLabel(EForgeResult eResult)
    {
		string strLogTitle = "_ShowResultLabel:";
        _HideResultLabels();
        // The enum value is used directly as the list index, so the label list must follow
        // EForgeResult's order; for example, value 3 needs at least four labels.
        int _nIndex = (int)eResult;
        if( _nIndex < 0 || _nIndex >= m_ForgeResultLblList.Count )
        {
			Debug.LogError (strLogTitle + "out of range, eResult=" + eResult);
            return ;
        }
        m_ForgeResultLblList[_nIndex].gameObject.SetActive( true );
    }	
}
