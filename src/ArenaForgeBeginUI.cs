/*
 * Confirmation dialog for entering the forge race. Start fills the labels and icon once from
 * ArenaDataBridge's forge target weapon. OK sends a forge race start request. A success result
 * switches Main to ForgeStage and destroys both the arena UI and this dialog, while a non-success
 * result shows an error box and leaves the dialog open. A failed request, the quit button and the
 * virtual back key all go through OnQuit, which sets ForgeStage's RaceID to -1 and destroys only
 * this dialog.
 */
using UnityEngine;
using EntityLibrary;


public class ArenaForgeBeginUI : MonoBehaviour {

    public const string LOG_SCOPE = "ArenaForgeBeginUI:";

    private static bool m_IsShowLog = false;

    public GameObject ArenaUIObject;

    public UILabel   WeaponLabel;
    public UILabel   AttributeLabel;    
    public UISprite  WeaponIcon;
		
    void Start()
    {
        UpdateUI();       
    }
	
	void Update () 
	{
        _HandleVirtualBackKey();
	}

    /// <summary>
    /// Returns null when UIHelper finds no object named ArenaForgeBeginUI under the camera.
    /// </summary>
    static public ArenaForgeBeginUI GetInstance()
    {
        GameObject prefab = UIHelper.GetPrefabInCamera("ArenaForgeBeginUI");
        if (prefab == null)
        {
            return null;
        }

        ArenaForgeBeginUI ArenaForgeBeginUI = prefab.GetComponent<ArenaForgeBeginUI>();

        return ArenaForgeBeginUI;
    }
    
    private void UpdateUI()
    {
        WeaponIcon.spriteName       = ArenaDataBridge.GetInstance().GetForgeTargetWeapon().SpriteName;
        WeaponIcon.MakePixelPerfect();
        // The fixed 2.45 scale is set after MakePixelPerfect, so this line decides the icon's
        // final transform scale.
        WeaponIcon.transform.localScale = new UnityEngine.Vector3(2.45f, 2.45f, 2.45f); 
        WeaponLabel.text            = ArenaDataBridge.GetInstance().GetForgeTargetWeapon().WeaponName;
        
        AttributeLabel.text = ArenaDataBridge.GetInstance().GetForgeTargetWeapon().Requirement;
    }
	
    private void SendForgeRaceStart()
    {     
        ForgeRaceStartWebClientRequest Req = new ForgeRaceStartWebClientRequest();
        Req.TargetGameObject = gameObject;
        Req.SuccessCallback  = "OnForgeStartSuccess";
        Req.FailCallback     = "OnForgeStartFail";
        GameClient.GetGameClient().HandleRequest(Req);
    }    

    public void OnForgeStartSuccess(WebClientRequest Req)
    {
        ForgeRaceStartWebClientRequest ForgeStartReq = Req as ForgeRaceStartWebClientRequest;
        if (ForgeStartReq.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            // The stage changes before the arena UI and this dialog are destroyed.
            Main.GetInstance().ChangeStage(ForgeStage.GetInstance());

            UIHelper.DestroyObject(ArenaUIObject);
            UIHelper.DestroyObject(gameObject);
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, ForgeStartReq.m_Result.Result);
        }
    }

    public void OnForgeStartFail()
    {
        Debug.LogError("ArenaForgeBeginUI.OnForgeStartFail ");
        // A failed start request is handled like quitting, so RaceID is reset as well.
        OnQuit();
    } 
    
    public void OnOK()
    {
        SendForgeRaceStart();
    }   
    
    public void OnQuit()
    {
        ForgeStage.GetInstance().RaceID = -1;
        UIHelper.DestroyObject(gameObject);
    } 

    void _HandleVirtualBackKey()
    {
        string sScope = ArenaForgeBeginUI.LOG_SCOPE + "_HandleVirtualBackKey:";

        // Runs every frame but returns unless QuamezoHelper reports that this UI takes the virtual
        // back button at this moment.
        if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
            return;

        if (ArenaForgeBeginUI.m_IsShowLog)
        {
            UnityEngine.Debug.Log(sScope + "press");
        }

        OnQuit();
    }
}
