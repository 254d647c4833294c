/*
 * Spawns pop-up sprite effects. Each pop clones a template PopTextEffect, points the clone's
 * ABAtlasRenderer at a sprite and its atlas, and starts the clone's Pop. The three public show
 * methods differ only in where the clone is placed: the template's spot shifted on local Y, an
 * explicit local position, or a world position. Each show call validates the template, makes the
 * root visible, then creates one new clone, so repeated calls stack effects under the template's
 * parent. Popping does not move the template; DefaultUI only passes the template's UISprite to
 * UIHelper with an empty picture name.
 */
using UnityEngine;

///////////////////////////////////////////////////////////////////////////////
// 
// Mog UI
// PopUpSpriteFXUI.cs
// 
///////////////////////////////////////////////////////////////////////////////
public class PopUpSpriteFXUI : QuamezoRootUI
{
    public const string LOG_SCOPE = "PopUpSpriteFXUI:";

    private static bool m_IsShowLog = false;

    // UI component

    //!< 弹出文字效果模板
    public PopTextEffect m_PopTextEffect;

    /////////////////////////////////////////////////////////////////
    // Init
    /////////////////////////////////////////////////////////////////
    void Start()
    {


    }
    public override void InitByAwake()
    {
    }

    /////////////////////////////////////////////////////////////////
    // Check / Default
    /////////////////////////////////////////////////////////////////
    public override bool CheckGameObject()
    {
        string sFunctionHead = LOG_SCOPE;
        if (true == m_IsShowLog)
            Debug.Log(sFunctionHead);
        // The template is the only required reference; without it every show call returns before
        // the root is shown.
        if (null == m_PopTextEffect)
        {
            Debug.LogError(sFunctionHead + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    public override bool CheckData()
    {
        string sFunctionHead = LOG_SCOPE;
        if (true == m_IsShowLog)
            Debug.Log(sFunctionHead);
        // No request state is kept, so there is no data to validate.
        return true;
    }

    public override void DefaultUI()
    {
        string sFunctionHead = LOG_SCOPE;
        if (true == m_IsShowLog)
            Debug.Log(sFunctionHead);

        if (false == CheckGameObject())
            return;

        // The template's UISprite is reset through UIHelper with an empty picture name.
        UISprite PopTextEffectMixed = this.m_PopTextEffect.gameObject.GetComponent<UISprite>();
        UIHelper.ChangePicAndMakePixelPerfect(PopTextEffectMixed, string.Empty, true);
    }

    public override void DefaultParameter()
    {


    }
    // other
    public void OnShowPopUpSpriteUI(string Pic, float YDelta = 0.0f)
    {
        string sFunctionHead = "PopUpSpriteFXUI:OnShowPopUpSpriteUI, ";

        if (true == m_IsShowLog)
            Debug.Log(sFunctionHead);
        if (false == this.CheckGameObject())
            return;

        this.ShowHideUI(true);
        this.PopText(Pic, YDelta);
    }
    /// <summary>
    /// Ignores the template's own position and places the clone at LocalPosition within the
    /// template parent's space.
    /// </summary>
    public void OnShowPopUpSpriteUIByLocalPosition(string Pic, Vector3 LocalPosition)
    {
        if (false == this.CheckGameObject())
            return;

        this.ShowHideUI(true);
        this.PopTextByLocalPosition(Pic, LocalPosition);
    }
    public void OnShowPopUpSpriteUIByWorldPosition(string Pic, Vector3 WorldPosition)
    {
        string sFunctionHead = "PopUpSpriteFXUI:OnShowPopUpSpriteUI, ";
        
        if (true == m_IsShowLog)
            Debug.Log(sFunctionHead);
        if (false == this.CheckGameObject())
            return;

        this.ShowHideUI(true);
        this.PopTextByWorldPosition(Pic, WorldPosition);
    }

    public void OnHidePopUpSpriteUI()
    {
        string sFunctionHead = "PopUpSpriteFXUI:OnHidePopUpSpriteUI, ";
        if (true == m_IsShowLog)
            Debug.Log(sFunctionHead);
        // Only the root is hidden; clones already spawned are left to their own PopTextEffect.
        if (false == this.CheckGameObject())
            return;

        this.ShowHideUI(false);
    }

    /////////////////////////////////////////////////////////////////
    // other
    /////////////////////////////////////////////////////////////////
    private void PopText(string Pic, float YDelta)
    {
        if (this.m_PopTextEffect != null)
        {
            // Instantiate copies the template's active state, so SetActive(true) makes the clone
            // visible even when the template is kept inactive.
            GameObject PopText = GameObject.Instantiate(this.m_PopTextEffect.gameObject) as GameObject;
            PopText.SetActive(true);
            ABAtlasRenderer atlas = PopText.GetComponent<ABAtlasRenderer>();

            // Callers pass only a sprite name; the atlas holding it is looked up through the
            // shared atlas data.
            atlas.AtlasName = Main.GetInstance().m_ABAtlasData.GetAtlasName(Pic);
            atlas.SpriteName = Pic;

            // The parent is assigned before local position and scale, so those values are read in
            // the template parent's space.
            PopText.transform.parent = this.m_PopTextEffect.transform.parent;
            PopText.transform.localPosition = this.m_PopTextEffect.gameObject.transform.localPosition + new Vector3(0, YDelta, 0);
            PopText.transform.localScale = this.m_PopTextEffect.gameObject.transform.localScale;
            
            // Starts the effect; what happens to the clone afterwards is decided by PopTextEffect.
            PopText.GetComponent<PopTextEffect>().Pop();
        }
        else
            Debug.LogError("PopText fail, template is null!");
    }

    private void PopTextByLocalPosition(string Pic, Vector3 LocalPosition)
    {
        if (this.m_PopTextEffect != null)
        {
            GameObject PopText = GameObject.Instantiate(this.m_PopTextEffect.gameObject) as GameObject;
            PopText.SetActive(true);
            ABAtlasRenderer atlas = PopText.GetComponent<ABAtlasRenderer>();

            atlas.AtlasName = Main.GetInstance().m_ABAtlasData.GetAtlasName(Pic);
            atlas.SpriteName = Pic;

            PopText.transform.parent = this.m_PopTextEffect.transform.parent;
            PopText.transform.localPosition = LocalPosition;
            PopText.transform.localScale = this.m_PopTextEffect.gameObject.transform.localScale;

            PopText.GetComponent<PopTextEffect>().Pop();
        }
        else
            Debug.LogError("PopText fail, template is null!");
    }

    private void PopTextByWorldPosition(string Pic, Vector3 WorldPosition)
    {
        if (this.m_PopTextEffect != null)
        {
            GameObject PopText = GameObject.Instantiate(this.m_PopTextEffect.gameObject) as GameObject;
            PopText.SetActive(true);
            ABAtlasRenderer atlas = PopText.GetComponent<ABAtlasRenderer>();

            atlas.AtlasName = Main.GetInstance().m_ABAtlasData.GetAtlasName(Pic);
            atlas.SpriteName = Pic;

            PopText.transform.parent = this.m_PopTextEffect.transform.parent;
            // The world position is written after reparenting, so it is exact regardless of the
            // parent's transform.
            PopText.transform.position = WorldPosition;
            PopText.transform.localScale = this.m_PopTextEffect.gameObject.transform.localScale;

            PopText.GetComponent<PopTextEffect>().Pop();
        }
        else
            Debug.LogError("PopText fail, template is null!");
    }
}
