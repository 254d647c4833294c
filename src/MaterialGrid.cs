/*
 * Fills a forge grid with one copy of a template object per material ID, wires each copy to this
 * object's scroll view, and lays the grid out once.
 */
using UnityEngine;

public class MaterialGrid : MonoBehaviour
{
    public GameObject GridObject;    //锻造界面的grid物件
    public GameObject TemplateObject;
    public int BeginMaterialID = 1;
    public int EndMaterialID = 20;

    void Start()
    {
        if (TemplateObject != null && GridObject != null)
        {
            // The range is inclusive, so the defaults 1 and 20 create 20 copies; if
            // BeginMaterialID exceeds EndMaterialID none are made.
            for (int i = BeginMaterialID; i <= EndMaterialID; i++)
            {
                var tForgeMaterial = NGUITools.AddChild(GridObject, TemplateObject);
                // The two-digit format pads small IDs, so 5 becomes ForgeMaterial05 while 100
                // stays ForgeMaterial100.
                tForgeMaterial.name = string.Format("ForgeMaterial{0:00}", i);
                var tForgeMaterialScript = tForgeMaterial.GetComponent<ForgeMaterial>();
                if (tForgeMaterialScript != null)
                {
                    tForgeMaterialScript.MaterialID = i;
                    tForgeMaterialScript.UpdateSpriteAndText();
                }

                var tUIDragScrollView = tForgeMaterial.GetComponent<UIDragScrollView>();
                if (tUIDragScrollView != null)
                {
                    tUIDragScrollView.scrollView = GetComponent<UIScrollView>();
                }

                tForgeMaterial.SetActive(true);
            }
            var tComponent = GridObject.GetComponent<UIGrid>();
            tComponent.Reposition();
        }
    }

    /// <summary>
    /// Each time the object is enabled, the scroll view is returned to its start position.
    /// </summary>
    void OnEnable()
    {
        var tScrollView = GetComponent<UIScrollView>();
        if (tScrollView != null)
            tScrollView.ResetPosition();
    }

    void Update()
    {

    }
}
