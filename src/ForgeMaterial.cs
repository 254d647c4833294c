/*
 * Displays one forge material slot: icon, background, name, count, stars and a helpful marker, all
 * looked up on the ForgeStage singleton by MaterialID. Start loads the material template and does
 * a first refresh. After that, Update redraws the sprites and text every frame while text is
 * shown. It also enables the attached drag item only for unlocked materials that are in stock
 * during forge mode, and it toggles the helpful marker. Clicking an unlocked material selects it
 * on the stage. MaterialID -1 skips every refresh, and 0 or -1 skips the helpful lookup.
 */
using UnityEngine;

public class ForgeMaterial : MonoBehaviour
{
    public const string LOG_SCOPE = "ForgeMaterial:";
    public int MaterialID;
    public UILabel m_LevelText;
    public UILabel m_CountText;
    public UISprite m_IconBG;
    public UISprite m_Icon;
    public UILabel m_NameLabel;
    public UI2DSprite m_Helpful;
    public ForgeDragDropItem m_ForgeDragItem;
    public MaterialStar      m_Star;
    /// <summary>
    /// Cached once in Init and never refreshed afterwards.
    /// </summary>
    bool m_IsHelpful;
    /// <summary>
    /// ShowText(false) clears this while the icon is dragged, which stops the per-frame redraw from
    /// writing the labels.
    /// </summary>
    bool m_ShowText = true;
    /// <summary>
    /// Updated on each sprite refresh; UpdateUI reads it to decide whether dragging is allowed.
    /// </summary>
    bool m_IsUnlock;

	static bool	m_IsShowLog				= false;
	
    EntityLibrary.MaterialTemplate m_MaterialTemplate;
    void Start()
    {
		if (!CheckGameObject())
		{
			return ;
		}

        // The template may be null; in that case the unlocked view shows an empty name.
        m_MaterialTemplate = EntityLibrary.TableManager.GetMaterialTemplate((uint)MaterialID);
        Init();

        // Cleared first so no prefab placeholder content stays visible when the refresh below
        // returns early for MaterialID -1.
        m_Icon.spriteName = string.Empty;
        m_IconBG.spriteName = string.Empty;
        m_CountText.text  = string.Empty;
        m_NameLabel.text = string.Empty;
        UpdateSpriteAndText();
    }

	bool CheckGameObject()
	{
		string strLogTitle = LOG_SCOPE + "CheckGameObject:";
		if( m_IsShowLog )
		{
			Debug.Log( strLogTitle );
		}
		
		if( null == m_LevelText || null == m_CountText || null == m_IconBG || null == m_Icon || null == m_NameLabel || null == m_Helpful ||
            null == m_Star )
		{
			Debug.LogError( strLogTitle + "GameObject UIButton Or UISprite Or UILabel is null" );
			return false;
		}
		
		// The drag item is required only while the forge stage is current; other screens may use
		// this slot without it.
		if( ForgeStage.IsCurrentStage() && null == m_ForgeDragItem )
		{
			Debug.LogError( strLogTitle + "GameObject UIButton Or UISprite Or UILabel is null" );
			return false;
		}
		
		return true;
	}

    public void Init()
    {
        if (MaterialID == -1 || MaterialID == 0)
        {
            return;
        }
        m_IsHelpful = ForgeStage.GetInstance().IsMaterialHelpful(MaterialID);
        m_Helpful.gameObject.SetActive(false);
    }

    void Update()
    {
        UpdateUI();
    }

    void OnClick()
    {
        if (!ForgeStage.GetInstance().IsMaterialUnlock(MaterialID))
        {
            return;
        }
        // After forging has finished, clicking still selects the material, but only while the town
        // stage is current.
        if (!ForgeStage.GetInstance().IsForgeFinish())
        {
            ForgeStage.GetInstance().SetCurrentSelectMaterial(MaterialID);
        }
        else
        {
            if (Main.GetInstance().GetCurrentStage() == TownStage.GetInstance())
            {
                ForgeStage.GetInstance().SetCurrentSelectMaterial(MaterialID);
            }
        }
    }

    public void ShowText(bool Value)
    {
        if (m_LevelText == null)
        {
            Init();
        }
        m_ShowText = Value;
        m_CountText.enabled = m_ShowText;
        m_NameLabel.enabled = m_ShowText;
        m_IconBG.enabled = m_ShowText;
        m_Star.gameObject.SetActive(m_ShowText);
        m_Helpful.gameObject.SetActive(false);
    }

    void UpdateUI()
    {
        if (m_ShowText)
        {
            UpdateSpriteAndText();
        }
        if (m_ForgeDragItem != null)
        {
            // Dragging is allowed only for an unlocked material with a count other than zero, and
            // even then only in forge mode.
            if (m_IsUnlock && ForgeStage.GetInstance().GetMaterialCount(MaterialID) != 0)
            {
                m_ForgeDragItem.enabled = ForgeStage.GetInstance().ForgeMode;
            }
            else
            {
                m_ForgeDragItem.enabled = false;
            }
        }
        // Outside forge mode and races the helpful marker keeps whatever state it last had.
        if (ForgeStage.GetInstance().ForgeMode || ForgeStage.GetInstance().RaceID>0)
        {
            if (m_IsHelpful && ForgeStage.GetInstance().GetMaterialCount(MaterialID) != 0)
            {
                m_Helpful.gameObject.SetActive(true);
            }
            else
            {
                m_Helpful.gameObject.SetActive(false);
            }
        }
    }

    public void UpdateSpriteAndText()
    {
        if (MaterialID == -1)
        {
            return;
        }

        m_IsUnlock = ForgeStage.GetInstance().IsMaterialUnlock(MaterialID);
        if (m_IsUnlock)
        {
            _UpdateContentForUnlock();
        }
        else
        {
            _UpdateContentForLock();
        }
    }
    void _UpdateContentForLock()
    {
        // A locked material still shows its icon, at half alpha when the count is zero. It leaves
        // the name and count labels untouched and hides the stars.
        if (ForgeStage.GetInstance().GetMaterialCount(MaterialID) == 0)
        {
            m_Icon.alpha = 0.5f;
        }
        else
        {
            m_Icon.alpha = 1.0f;
        }
        m_IconBG.spriteName = ForgeStage.GetInstance().GetMaterialIconBGName(MaterialID);
        m_Icon.spriteName = ForgeStage.GetInstance().GetMaterialIconName(MaterialID);
        m_Icon.MakePixelPerfect();
        m_Star.gameObject.SetActive(false);
    }
    void _UpdateContentForUnlock()
    {
        string _Name = string.Empty;
        if (null != m_MaterialTemplate)
        {
            _Name = m_MaterialTemplate.Name;
        }

        m_NameLabel.text = _Name;
        // The count label text comes from the stage already formatted, while the dimming below
        // checks the raw count.
        m_CountText.text = ForgeStage.GetInstance().GetMaterialCountText(MaterialID);
        if (ForgeStage.GetInstance().GetMaterialCount(MaterialID) == 0)
        {
            m_Icon.alpha = 0.5f;
        }
        else
        {
            m_Icon.alpha = 1.0f;
        }
        m_IconBG.spriteName = ForgeStage.GetInstance().GetMaterialIconBGName(MaterialID);
        m_Icon.spriteName = ForgeStage.GetInstance().GetMaterialIconName(MaterialID);
        m_Icon.MakePixelPerfect();
        // Star rating comes from MaterialManager by material ID, not from the template.
        int _Star = MaterialManager.Instance.GetMaterialStar((uint)MaterialID);
        m_Star.SetStar(_Star);
    }
}
