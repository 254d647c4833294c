/*
 * Fills one market list entry with an item icon, a count label and a bonus marker. DefaultUI
 * blanks all three, and OnShowMarketActiveItemItemTemplateUI fills them from the given icon name,
 * count and bonus flag once the base checks pass.
 */
using UnityEngine;

public class MarketActiveItemItemTemplate : QuamezoItemUI
{
    public const string LOG_SCOPE = "MarketActiveItemItemTemplate:";
	private static bool m_IsShowLog = false;

    public UILabel m_CountUILabel = null;
    public UISprite m_IconUISprite = null;
    public UISprite m_BonusUISprite = null;

    private void Start()
    {

    }

    public override void InitByAwake()
    {
    }

    public override bool CheckGameObject()
    {
        string Tag = LOG_SCOPE;
        if ( m_IsShowLog ) { Debug.Log(Tag); }
        // All three widgets must be assigned; DefaultUI and the show method touch each of them.
        if( !m_CountUILabel || !m_IconUISprite || !m_BonusUISprite)
        {
            Debug.LogError(Tag+ "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }
        return true;
    }

    public override bool CheckData()
    {
        string Tag = LOG_SCOPE;
        if( m_IsShowLog ) { Debug.Log(Tag); }
        // Accepts every state, since all display data arrives as method arguments.
        return true;
    }

    public override void DefaultUI()
    {
        string Tag = LOG_SCOPE;
        if( m_IsShowLog ) { Debug.Log(Tag); }
        if(!CheckGameObject()) { return; }

        m_IconUISprite.gameObject.SetActive(false);
        m_BonusUISprite.gameObject.SetActive(false);
        m_CountUILabel.text = string.Empty;
    }

    public override void DefaultParameter()
    {

    }

    public void OnShowMarketActiveItemItemTemplateUI(bool IsBonus, string IconPic, uint Count)
    {
        string Tag = "MarketActiveItemItemTemplate:OnShowMarketActiveItemItemTemplateUI, ";
        if ( m_IsShowLog ) { Debug.Log(Tag);}

        if (!IsCheckSuccess(true)){return;}

        // A zero count leaves the label empty instead of showing a number.
        if (Count != 0)
        {
            m_CountUILabel.text = QuamezoHelper.GetCountString(Count);
        }
        else
        {
            m_CountUILabel.text = string.Empty;
        }

        // DefaultUI deactivates the icon object; ChangePicAndMakePixelPerfect turns it on again for a picture.
        UIHelper.ChangePicAndMakePixelPerfect(m_IconUISprite, IconPic, true);

        // The bonus marker is visible exactly when IsBonus is true, turning off any marker left
        // from an earlier use of this entry.
        m_BonusUISprite.gameObject.SetActive(IsBonus);
    }

}
