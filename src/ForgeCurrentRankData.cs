/*
 * Shows the forge target weapon's current rank and total score. Both labels start hidden. Every
 * frame they stay hidden until the forge race API has loaded, and after that they copy their text
 * from ArenaDataBridge's target weapon.
 */
using UnityEngine;
using EntityLibrary;

public class ForgeCurrentRankData : MonoBehaviour
{
    public const string LOG_SCOPE = "ForgeCurrentRankData:";

    public UILabel CurrentRank;
    public UILabel TotalScore;

    void Start()
    {
        if (!CheckGameObject())
            return;

        _HideUI();
    }

    private bool CheckGameObject()
    {
        string sScope = LOG_SCOPE;

        // Unity's bool conversion treats missing or destroyed components as false.
        if (!CurrentRank || !TotalScore)
        {
            Debug.LogError(sScope + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }
        return true;
    }

    void Update()
    {
        UpdateUI();
    }

    private void _HideUI()
    {
        CurrentRank.gameObject.SetActive(false);       
        TotalScore.gameObject.SetActive(false);   
    }

    private void UpdateUI()
    {
        // Checked every frame, so the labels hide again whenever the forge race data stops being
        // reported as loaded.
        if (!GameClient.GetGameClient().IsLoadAPIByForgeRace())
        {
            _HideUI();
            return;
        }
        CurrentRank.text = ArenaDataBridge.GetInstance().GetForgeTargetWeapon().Rank;
        CurrentRank.gameObject.SetActive(true);

        TotalScore.text = ArenaDataBridge.GetInstance().GetForgeTargetWeapon().Score;
        TotalScore.gameObject.SetActive(true);
    }
}
