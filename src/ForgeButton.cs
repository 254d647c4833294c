/*
 * Forge race entry button that shows one of three label objects for the race state. The label is
 * refreshed every frame and on enable, and all labels stay hidden until the forge race API has
 * loaded. Clicks are ignored until then; after that, a click clears ForgeStage's visit flag and
 * opens the forge begin dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class ForgeButton : MonoBehaviour
{
    public const string LOG_SCOPE = "ForgeButton:";
    public List<GameObject> ButtonTextList;

    /// <summary>
    /// The values index ButtonTextList, so the list must hold the Enter, Refresh and Reward labels
    /// in that order.
    /// </summary>
    private enum ELabelType
    {
        ELT_Enter,
        ELT_Refresh,
        ELT_Reward,
    }

    void Start()
    {
        if (!CheckGameObject())
            return;

        _HideUI();
    }

    private bool CheckGameObject()
    {
        string sScope = LOG_SCOPE;

        if (ButtonTextList.Count == 0)
        {
            Debug.LogError(sScope + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    void Update()
    {
        UpdateState();
    }

    void OnEnable()
    {
        UpdateState();
    }

    public void OnClickBtn()
    {
        if (!GameClient.GetGameClient().IsLoadAPIByForgeRace())
        {
            return;
        }

        ForgeStage.GetInstance().m_IsVisit = false;
        ArenaUI.Instance.OnShowArenaForgeBeginUI();
    }

    private void _HideUI()
    {
        for (int i = 0; i < ButtonTextList.Count; ++i)
        {
            ButtonTextList[i].SetActive(false);
        }
    }

    private void UpdateState()
    {
       
        if (!GameClient.GetGameClient().IsLoadAPIByForgeRace())
        {
            _HideUI();
            return;
        }

        _HideUI();
        ELabelType nType = _GetState();
        int nIndex = (int)nType;
        // Every label is hidden first, so exactly one label is left active.
        ButtonTextList[nIndex].SetActive(true);

    }

    private ELabelType _GetState()
    {
        // A finished race takes precedence, so it shows Reward even when today's race is also
        // finished.
        if (GameClient.GetGameClient().IsForgeRaceFinish())
        {
            return ELabelType.ELT_Reward;
        }
        else if (GameClient.GetGameClient().IsTodayForgeRaceFinish())
        {
            return ELabelType.ELT_Refresh;
        }
        return ELabelType.ELT_Enter;
    }  
}
