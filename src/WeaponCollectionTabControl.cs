/*
 * Picks, by weapon type, either a separate giant-sword content panel or the shared ten-tab page,
 * and holds back the tab page's draw until its reference check has passed. OnEnable shows the
 * giant-sword panel and runs its show method for EWT_GIANT_SWORD. For other types it hides that
 * panel and raises m_IsShowUI. Update then polls m_IsCheckGameObjectSuccess and, once it is true,
 * draws the tab page a single time, using the new-weapon type and star index when a weapon was
 * just created.
 */
using UnityEngine;
using System;

//武器圖鑑Tab控制
public class WeaponCollectionTabControl : MonoBehaviour
{
    public const string LOG_SCOPE = "WeaponCollectionTabControl:";

    /// <summary>
    /// Raised by OnEnable and cleared after one draw in Update, so each enable draws the tab page
    /// once.
    /// </summary>
    private bool m_IsShowUI;

    //Tab內容: Prefab
    public WeaponCollectionTab m_WeaponCollectionTab;
    public WeaponCollectionGiantSwordContent m_WeaponCollectionGiantSwordContent;

    //Tab種類
    public EWeaponType m_EWeaponType = EWeaponType.EWT_AXE;

    //Tab號碼(01~10)
    public int m_TabNum = 1;

    //根據武器種類決定開啟大劍選單或 NGUI Tab 選單
    private void OnEnable()
    {
        if (m_EWeaponType == EWeaponType.EWT_GIANT_SWORD)
        {
            //只啟用 UGUI 大劍選單
            m_WeaponCollectionGiantSwordContent.gameObject.SetActive(true);

            m_WeaponCollectionGiantSwordContent.OnShowWeaponCollectionGiantSwordContentUI();
        }
        else
        {
            m_WeaponCollectionGiantSwordContent.gameObject.SetActive(false);

            //如無 NullReferenceException 則啟用 NGUI Tab 選單
            if (m_WeaponCollectionTab == null)
            {
                Debug.LogError("WeaponCollectionTabControl:OnEnable, m_WeaponCollectionTab == null");

                return;
            }

            m_IsShowUI = true;

        }
    }

    //關閉則關閉 Tab UGUI
    private void OnDisable()
    {
        if (m_EWeaponType == EWeaponType.EWT_GIANT_SWORD)
        {
            m_WeaponCollectionGiantSwordContent.gameObject.SetActive(false);
        }
    }

    //不直接顯示圖鑑，等待UI物件檢查完成後再顯示UI
    void Update()
    {
        if (m_IsShowUI && m_WeaponCollectionTab.m_IsCheckGameObjectSuccess)
        {
            if (WeaponCollectionUI.m_bCreateNewWeapon)
            {
                m_WeaponCollectionTab.OnShowWeaponCollectionTabUI(WeaponCollectionUI.m_eNewWeaponType, WeaponCollectionUI.m_NewWeaponStarIndex);
            }
            else
            {
                m_WeaponCollectionTab.OnShowWeaponCollectionTabUI(m_EWeaponType, WeaponCollectionTab.m_TabNum);
            }
            m_IsShowUI = false;
        }
    }
}
