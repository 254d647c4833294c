/*
 * Opens a Facebook head tip for the player behind a rank-list label when it is pressed, and hides
 * it on click. The player id is taken from the first rank data component found among the parents,
 * tried in a fixed order of arena, forge, income and asset. The request makes the tip follow this
 * object with a fixed offset.
 */
using UnityEngine;

public class MouseDownFBTipBtn : MonoBehaviour 
{
    private const string LOG_SCOPE = "MouseDownFBTipBtn:";

    private bool m_IsShowLog = false;

    /// <summary>
    /// Checked first in OnPress; while false, presses show no tip.
    /// </summary>
    private bool m_bDebugEnableTip = true;
    /// <summary>
    /// Offset handed to the tip request, shifting the tip 50 units left of this object.
    /// </summary>
    private Vector3 m_Offset = new Vector3(-50,0,0);

    private void Start()
    {


    }

    private void OnPress(bool Press)
    {
        if(!m_bDebugEnableTip)
        {
            return;
        }

        // Only the press-down message opens the tip; the release is ignored here.
        if (Press == false)
        {
            return;
        }

        if (m_IsShowLog) { Debug.Log(LOG_SCOPE + "OnPress:" + "OnMouseDown:"); }
        _ShowTipUI();
    }

    private void OnClick()
    {
        if (m_IsShowLog) { Debug.Log(LOG_SCOPE + "OnMouseUp:"); }
        // The click hides the head tip that the press-down showed.
        Main.GetInstance().m_FBHeadTipUI.OnHideUI();
    }

    private bool _IsNeedTip()
    {
        UILabel FriendLbl = this.gameObject.GetComponent<UILabel>();
        if(FriendLbl == null)
        {
            return false;
        }

        // A label with empty text has no player, so no tip is shown for it.
        if(FriendLbl.text == string.Empty)
        {
            return false;
        }
        return true;
    }

    private void _ShowTipUI()
    {
        if(!_IsNeedTip() )
        {
            return;
        }

        string sFBUID = _GetPKPlayerFBUID();
        if (m_IsShowLog) { Debug.Log( LOG_SCOPE + "_ShowTipUI:" + "_sFBUID="+sFBUID); }
        FBHeadTipUIRequest Req = new FBHeadTipUIRequest();
        Req.m_sUserUID = sFBUID;
        Req.m_Offset = m_Offset;
        // Marks the tip to follow this object, so its position is taken from this object.
        Req.m_IsFollow = true;
        Req.m_FollowObj = this.gameObject;
        Main.GetInstance().m_FBHeadTipUI.OnShowUI(Req);
    }

    private string _GetPKPlayerFBUID()
    {
        string sFBUID = string.Empty;

	    // The first non-empty result wins, so when several rank data types sit among the parents,
	    // arena takes priority, then forge, income and asset.
	    sFBUID = _GetArenaRankFBUID();
        if(sFBUID != string.Empty)
        {
            return sFBUID;
        }

        sFBUID = _GetForgeRankFBUID();
        if(sFBUID!= string.Empty)
        {
            return sFBUID;
        }

        sFBUID = _GetIncomeRankFBUID();
        if(sFBUID!= string.Empty)
        {
            return sFBUID;
        }

        sFBUID = _GetAssetRankFBUID();
        if(sFBUID!= string.Empty)
        {
            return sFBUID;
        }

        Debug.LogError(LOG_SCOPE + "_GetPKPlayerFBUID:"+"FBUID not found");
        // When no rank data gives an id, "-1" is returned after logging an error, and the tip is
        // still requested with that value.
        return "-1";
    }

    private string _GetArenaRankFBUID()
    {
        ArenaRankData Data = UIHelper.GetParentComponent<ArenaRankData>(this.gameObject);
        if(Data == null)
        {
            return string.Empty;
        }
        return Data.GetFBUID();
    }

    private string _GetForgeRankFBUID()
    {
        ForgeRankData Data = UIHelper.GetParentComponent<ForgeRankData>(this.gameObject);
        if(Data == null)
        {
            return string.Empty;
        }
        return Data.GetFBUID();
    }

    private string _GetIncomeRankFBUID()
    {
        IncomeRankData Data = UIHelper.GetParentComponent<IncomeRankData>(this.gameObject);
        if(Data == null)
        {
            return string.Empty;
        }
        return Data.GetFBUID();
    }

    private string _GetAssetRankFBUID()
    {
        AssetRankData Data = UIHelper.GetParentComponent<AssetRankData>(this.gameObject);
        if(Data == null)
        {
            return string.Empty;
        }
        return Data.GetFBUID();
    }
}
