/*
 * Group selection popup: each button passes a group number to ArenaUISystem.CardRaceSelect and
 * then destroys the popup.
 */
using UnityEngine;

public class CardRaceSelectGroupUI : MonoBehaviour
{
    #region UI

    /// <summary>
    /// 取得CardRaceSelectGroupUI控件
    /// </summary>
    public static CardRaceSelectGroupUI GetInstance()
    {
        // Returns null when no CardRaceSelectGroupUI prefab is found in the camera.
        GameObject obj = UIHelper.GetPrefabInCamera("CardRaceSelectGroupUI");

        if (obj == null)
        {
            return null;
        }

        CardRaceSelectGroupUI UI = obj.GetComponent<CardRaceSelectGroupUI>();
        return UI;
    }

    #endregion


    void Start()
    {
    }

    void Update()
    {
    }

    public void OnNewbieSelected()
    {
        ArenaUISystem.GetInstance().CardRaceSelect(1);
        UIHelper.DestroyObject(gameObject);
    }

    public void OnMasterSelected()
    {
        // Only the second choice sets m_bShowGroupUI, and it is set before CardRaceSelect runs.
        ArenaUISystem.GetInstance().m_bShowGroupUI = true;
        ArenaUISystem.GetInstance().CardRaceSelect(2);
        UIHelper.DestroyObject(gameObject);
    }
}
