using UnityEngine;

public class BattleWeaponUIEffect : MonoBehaviour
{

    float m_Timer = 1.0f;
    const float DURATION = 1.0f;
    

    // Use this for initialization
    void Start()
    {
        m_Timer = 1.0f;
        BattleSpriteShader Shader = GetComponent<BattleSpriteShader>();
        Shader.ApplyFadeOut(2.0f);
    }

    // Update is called once per frame
    void Update()
    {
        m_Timer -= Time.deltaTime;
        if(m_Timer < 0)
        {
            m_Timer =DURATION;
            
        }

    }
}
