/*
 * Lets the virtual back button close the battle-finish screen. Each frame it asks whether this UI
 * currently accepts the back button and, if so, forwards a cancel click to the battle UI, logging
 * only when m_IsShowLog, which starts false, is set.
 */
using UnityEngine;

public class BattleFinishUI : MonoBehaviour
{
    private const string LOG_SCOPE = "BattleFinishUI:";
    private static bool m_IsShowLog = false;

    void Start()
    { }

    public void OnDestroy()
    { }

    void Update()
    {
        _HandleVirtualBackKey();
    }

    private void _HandleVirtualBackKey()
    {
        string _LogHead = LOG_SCOPE + "_HandleVirtualBackKey:";

        if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
        {
            return;
        }

        if (m_IsShowLog)
        {
            Debug.Log(_LogHead + "press");
        }
        BattleStage.GetBattleUI().OnClickCancelBtn();
    }
}
