/*
 * Lets a forge material icon be dragged onto a forge surface while forge mode is on. A drag starts
 * only when forge mode is on and the stage is not paused. Starting a drag reparents the icon,
 * raises its widget depths, hides its text, shows the heat indicators and marks the material as
 * selected on the ForgeStage singleton. Releasing over an object that has a ForgeDragDropSurface
 * passes the material ID to that surface and destroys the icon. Releasing anywhere else hides the
 * indicators again. While a drag is in progress, Update destroys the icon once forging finishes
 * and reports an abort when the forge timer reaches zero.
 */
using UnityEngine;

public class ForgeDragDropItem : UIDragDropItem
{
    public const string	LOG_SCOPE			= "ForgeDragDropItem:";
	
    public const string HeatIndecatorName = "HeatIndecator";

    public GameObject DragParent;
    public UIWidget m_HeatIndecator;
    public UIWidget m_HeatIndecatorBG;
    public UISprite m_InfoSprite;

    /// <summary>
    /// Set only when a drag really starts, and cleared only by a release that misses a surface, so
    /// the checks in Update run only mid-drag.
    /// </summary>
    bool m_Draging = false;

	static bool	m_IsShowLog 		= false;
    
	void Update()
    {
        if (m_Draging)
        {
            if (ForgeStage.GetInstance().IsForgeFinish())
            {
                ForgeStage.GetInstance().SetCurrentSelectMaterial(-1);
                Destroy(gameObject);
            }
            // This is checked every frame, so the abort result is sent again on each frame the
            // timer stays at zero during a drag.
            if (ForgeStage.GetInstance().GetForgeTimer() == 0)
            {
                ForgeStage.GetInstance().SetForgeResult(EForgeResult.EFR_ABORT, GetComponent<ForgeMaterial>().MaterialID);
            }
        }
    }

    protected override void OnDragDropStart()
    {
		string strLogTitle = LOG_SCOPE + "OnDragDropStart:";
		if (m_IsShowLog) 
		{
			Debug.Log (strLogTitle);
		}       

        if (!ForgeStage.GetInstance().ForgeMode)
        {
            if (m_IsShowLog) 
			{
				Debug.Log (strLogTitle + "skip by mode");
			}  
            return;
        }
        if (ForgeStage.GetInstance().Pause)
        {
            if (m_IsShowLog) 
			{
				Debug.Log (strLogTitle + "skip by pause");
			}   
            return;
        }
        // Set before the base call and before the zero-ID check below, so Update tracks the drag
        // even when that check returns early.
        m_Draging = true;
        base.OnDragDropStart();
        if (DragParent != null)
        {
            gameObject.transform.parent = DragParent.transform;
        }
        gameObject.SetActive(true);
        // Each widget on this object goes up by one depth so the dragged icon draws over widgets
        // at its old depth; nothing here lowers it again.
        foreach (UIWidget _Widget in gameObject.GetComponents<UIWidget>())
        {
            _Widget.depth++;
        }
        ForgeMaterial _Material = gameObject.GetComponent<ForgeMaterial>();
        if (_Material != null)
        {
            _Material.ShowText(false);
        }
        if (_Material.MaterialID == 0)
        {
            Debug.LogError(strLogTitle + "id=" + _Material.MaterialID);
            return;
        }
        m_HeatIndecatorBG.gameObject.SetActive(true);
        m_InfoSprite.gameObject.SetActive(true);
        m_HeatIndecator.gameObject.SetActive(true);
        // The heat indicator's opacity comes from the stage's best-degree alpha for this material
        // ID.
        m_HeatIndecator.alpha = ForgeStage.GetInstance().GetMaterialBestDegreeAlphaValue(_Material.MaterialID);

        ForgeStage.GetInstance().SetCurrentSelectMaterial(_Material.MaterialID);
    }
    protected override void OnDragDropRelease(GameObject surface)
    {
		string strLogTitle = LOG_SCOPE + "OnDragDropRelease:";
		if (m_IsShowLog) 
		{
			Debug.Log (strLogTitle);
		}  

        // A drop on a forge surface skips the base release and the indicator cleanup below,
        // because the icon is destroyed right away.
        if (surface != null)
        {
            ForgeDragDropSurface _Surface = surface.GetComponent<ForgeDragDropSurface>();
            if (_Surface != null)
            {
                ForgeMaterial _Material = gameObject.GetComponent<ForgeMaterial>();
                if (_Material != null)
                {
                    _Surface.Forge(_Material.MaterialID);
                }
                Destroy(gameObject);
                return;
            }
        }
        base.OnDragDropRelease(surface);
        m_Draging = false;
        m_HeatIndecatorBG.gameObject.SetActive(false);
        m_InfoSprite.gameObject.SetActive(false);
        m_HeatIndecator.gameObject.SetActive(false);
    }
}
