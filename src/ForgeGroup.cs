/*
 * Shows the sprite for the current forge group. The sprite starts disabled; every frame it stays
 * disabled until the forge race API has loaded, and after that it is set from the group ID in
 * ArenaDataBridge.
 */
using UnityEngine;
using EntityLibrary;

public class ForgeGroup : MonoBehaviour
{
    public const string LOG_SCOPE = "ForgeGroup:";   

    public UISprite m_GroupSprite;
    
    void Start()
    {
        if (!CheckGameObject())
            return;

        _HideUI();
    }

    private bool CheckGameObject()
    {
        string sScope = LOG_SCOPE;

        if (!m_GroupSprite)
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
        // Only the sprite component is disabled, so the game object stays active.
        m_GroupSprite.enabled = false;
    }

    private void UpdateUI()
    {
        if (!GameClient.GetGameClient().IsLoadAPIByForgeRace())
        {
            _HideUI();
            return;
        }
       
        m_GroupSprite.spriteName = GetSpriteName();
        m_GroupSprite.MakePixelPerfect();
        m_GroupSprite.enabled = true;               
    }

    private string GetSpriteName()
    {
        // The sprite name is the group ID plus 82, padded to three digits. Group 3 gives
        // AthleticsTxt085, and group 20 gives AthleticsTxt102.
        return string.Format("AthleticsTxt{0:000}", ArenaDataBridge.GetInstance().m_nForgeGroupID + 82);
    }
}
