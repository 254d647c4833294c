/*
 * Shows its UISprite only while the forge stage reports that the goal for the configured quality
 * type is reached.
 */
using UnityEngine;

public class ForgeMaterialReachGoal : MonoBehaviour
{
    public EForgeQualityType Type = EForgeQualityType.EFQT_DESTRUCTIVE;
    UISprite m_Sprite;
    void Start()
    {
        m_Sprite = base.GetComponent<UISprite>();
        m_Sprite.enabled = false;
    }

    void Update()
    {
        m_Sprite.enabled = ForgeStage.GetInstance().IsReachGoal(Type);
    }
}
