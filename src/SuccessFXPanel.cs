/*
 * Plays the card-evolution result effect. PlayResultFX switches the Animator and its parent off,
 * shows either the fail group or the success group with a sprite and sound chosen by the result,
 * then switches both back on. Start only checks the inspector references and logs an error, which
 * does not stop later calls. HideAnimator hides the same parent that PlayResultFX shows again.
 */
using UnityEngine;

public class SuccessFXPanel : MonoBehaviour
{
    /// <summary>
    /// The three success levels differ only in the sprite name given to both renderers, and all
    /// three play the same success sound; a fail plays the fault sound.
    /// </summary>
    public enum EFxType
    {
        EFT_Fail,
        EFT_Success,
        EFT_BigSuccess,
        EFT_SuperSuccess,
    }

    private const string LOG_SCOPE = "SuccessFXPanel:";
    private bool m_IsShowLog = false;

    public Animator m_Animator = null;
    public GameObject m_SuccessGroup = null;
    public ABUI2DSpriteRenderer m_Success01Renderer = null;
    public ABUI2DSpriteRenderer m_Success015Renderer = null;
    public GameObject m_FailGroup = null;

    void Start()
    {
        if (CheckGameObject() == false)
        {
            return;
        }
    }

    // 初始化，Class 可在初始化函式中實作
    private bool CheckGameObject()
    {
        string strLogHead = LOG_SCOPE + "CheckGameObject:";

        // 是否顯示 log
        if (m_IsShowLog == true)
        {
            Debug.Log(strLogHead);
        } // if

        // checkComponet
        if (m_Animator == null || m_SuccessGroup == null || m_Success01Renderer == null || m_Success015Renderer == null || m_FailGroup == null)
        {
            Debug.LogError(strLogHead + "label null");
            return false;
        } // if

        // success
        return true;
    }

    //隱藏Animator
    public void HideAnimator()
    {
        m_Animator.transform.parent.gameObject.SetActive(false);
    }

    // 播放結果動畫
    public void PlayResultFX(EFxType eResult)
    {
        // The Animator object and its parent are turned off here and back on at the end, so Unity
        // re-enables the Animator and the effect starts from its default state on each call.
        m_Animator.transform.parent.gameObject.SetActive(false);
        m_Animator.gameObject.SetActive(false);

        // Both groups are hidden first so that only the one matching this result is visible; a
        // value outside the enum leaves both hidden while the Animator still restarts.
        m_FailGroup.SetActive(false);
        m_SuccessGroup.SetActive(false);
        switch (eResult)
        {
            case EFxType.EFT_Fail:
                {
                    m_FailGroup.SetActive(true);
                    SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_CARD_EVOLUTION_FAULT);
                }
                break;

            case EFxType.EFT_Success:
                {
                    m_SuccessGroup.SetActive(true);
                    m_Success01Renderer.SpriteName = "CardPopUp01";
                    m_Success015Renderer.SpriteName = "CardPopUp01";
                    SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_CARD_EVOLUTION__SUCCESS);
                }
                break;

            case EFxType.EFT_BigSuccess:
                {
                    m_SuccessGroup.SetActive(true);
                    m_Success01Renderer.SpriteName = "CardPopUp02";
                    m_Success015Renderer.SpriteName = "CardPopUp02";
                    SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_CARD_EVOLUTION__SUCCESS);
                }
                break;

            case EFxType.EFT_SuperSuccess:
                {
                    m_SuccessGroup.SetActive(true);
                    m_Success01Renderer.SpriteName = "CardPopUp03";
                    m_Success015Renderer.SpriteName = "CardPopUp03";
                    SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_CARD_EVOLUTION__SUCCESS);
                }
                break;
        }

        m_Animator.gameObject.SetActive(true);
        m_Animator.transform.parent.gameObject.SetActive(true);
    } // PlayResultFX()
}
