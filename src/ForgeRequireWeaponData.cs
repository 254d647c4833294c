/*
 * Shows the forge target weapon's icon, name and requirement text. All three start hidden. Every
 * frame they stay hidden until the forge race API has loaded, and after that they are filled from
 * ArenaDataBridge's target weapon.
 */
using UnityEngine;
using EntityLibrary;

public class ForgeRequireWeaponData : MonoBehaviour
{
    public const string LOG_SCOPE = "ForgeRequireWeaponData:";

    public UISprite WeaponIcon;
    public UILabel WeaponName;
    public UILabel Requirement;

    void Start()
    {
        if (!CheckGameObject())
            return;

        _HideUI();
    }

    private bool CheckGameObject()
    {
        string sScope = LOG_SCOPE;

        if (!WeaponIcon || !WeaponName || !Requirement)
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
        WeaponIcon.gameObject.SetActive(false);
        WeaponName.gameObject.SetActive(false);
        Requirement.gameObject.SetActive(false);
    }

    private void UpdateUI()
    {	
        string sScope = "ForgeRequireWeaponData:UpdateUI:";
        if (!GameClient.GetGameClient().IsLoadAPIByForgeRace())
        {
            _HideUI();
            return;
        }
        
        ForgeTargetWeapon TargetWeapon = ArenaDataBridge.GetInstance().GetForgeTargetWeapon();
        // With no target weapon, an error is logged on every frame and the widgets keep whatever
        // state they already had.
        if (TargetWeapon == null)
        {
            Debug.LogError(sScope + "_TargetWeapon is null");
            return;
        }

        WeaponIcon.spriteName = TargetWeapon.SpriteName;
        // MakePixelPerfect runs every frame, so the icon follows the size of whichever sprite is
        // current.
        WeaponIcon.MakePixelPerfect();
        WeaponIcon.gameObject.SetActive(true);

        WeaponName.text = TargetWeapon.WeaponName;
        WeaponName.gameObject.SetActive(true);

        Requirement.text = TargetWeapon.Requirement;
        Requirement.gameObject.SetActive(true);
    }
}
