/*
 * Opens the shared HP regen tip beside this button when it is pressed, unless the player's HP is
 * full, and asks the tip to hide on click. The request sent carries the button's world position
 * and a fixed offset, and is not set to follow.
 */
using UnityEngine;

public class HPRegenTipBtn : MonoBehaviour
{
    private const string LOG_SCOPE = "HPRegenTipBtn:";

    private bool m_bDebugEnableTip = true;

    private bool m_IsShowLog;
    /// <summary>
    /// Passed as the request's offset, 250 on x and 0 on y and z.
    /// </summary>
    private Vector3 m_Offset = new Vector3(250, 0, 0);

    ///////////////////////////////////////////////////////////////////////////
    //
    // LIFE CYCLE AREA
    //
    ///////////////////////////////////////////////////////////////////////////
    void Start()
    {
    }

    ///////////////////////////////////////////////////////////////////////////
    //
    // REQUEST NOTIFY AREA
    //
    ///////////////////////////////////////////////////////////////////////////
    void OnPress(bool Press)
    {
        if (this.m_bDebugEnableTip == false)
        return;


        // Only the press-down edge opens the tip; the release arrives through OnClick, which hides
        // it.
        if (false == Press)
            return;

        if (true == m_IsShowLog)
            Debug.Log("HPRegenTipBtn:OnPress:OnMouseDown:");

        this._ShowTipUI();
    }

    void OnClick()
    {
        if (true == m_IsShowLog)
            Debug.Log("HPRegenTipBtn:OnMouseUp:");

        Main.GetInstance().m_HPRegenTipUI.OnHideUI();
    }

    ///////////////////////////////////////////////////////////////////////////
    //
    // PRIVATE FUNCTION
    //
    ///////////////////////////////////////////////////////////////////////////
    private bool _IsNeedTip()
    {
        // With full HP the tip is not shown at all.
        if (GameClient.GetGameClient().IsFullHp())
            return false;


        return true;
    }

    private void _ShowTipUI()
    {
        if (false == this._IsNeedTip())
            return;

        if (true == m_IsShowLog)
            Debug.Log("HPRegenTipBtn:_ShowTipUI:");

        HPRegenTipUIRequest Req = new HPRegenTipUIRequest();
        Req.m_Position = gameObject.transform.position;
        Req.m_Offset = m_Offset;
        Req.m_IsFollow = false;

        Main.GetInstance().m_HPRegenTipUI.OnShowUI(Req);
    }
}
