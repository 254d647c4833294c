/*
 * Holds one weapon buff template and one collect-reward template together so both can be passed as
 * a single object; the constructor stores both arguments as given.
 */
using LitJson;

public class WeaponCollectionItemTemplateRequest
{
    public EntityLibrary.WeaponBuffTemplate m_WeaponBuffTemplate;
    public EntityLibrary.WeaponCollectRewardTemplate m_WeaponCollectRewardTemplate;
    public WeaponCollectionItemTemplateRequest(EntityLibrary.WeaponBuffTemplate F_WeaponBuffTemplate, EntityLibrary.WeaponCollectRewardTemplate F_WeaponCollectRewardTemplate)
    {
        m_WeaponBuffTemplate					= F_WeaponBuffTemplate;
        m_WeaponCollectRewardTemplate			= F_WeaponCollectRewardTemplate;
    }
}
