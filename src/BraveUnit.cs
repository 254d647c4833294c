/*
 * Loads and shows one walking brave as a sprite, with a mark UI above it that shows morale, name
 * and type. Awake builds a Position object under the unit and a Scale object under Position, and
 * puts the mark UI prefab under Position. InitParameter then starts an asynchronous asset-bundle
 * load, which calls back LoadPrefabSuccess or LoadPrefabFail by method name. On success the sprite
 * is created under Scale, given a click button and a sound, and laid out by ChangePostion. Both
 * callbacks hide the unit and add one to the loading counter on BraveWalkUI, which waits until
 * every unit has reported.
 */
using UnityEngine;
using EntityLibrary;

public class BraveUnit : MonoBehaviour
{
    public const string LOG_SCOPE = "BraveUnit:";

    //Callback function name
    private const string m_WanderUnitCallBackFunctionName = "ChangeUnit";
    /// <summary>
    /// These strings are handed to the bundle loader as text rather than as delegates, so they must
    /// match the public method names below; renaming a method without its constant breaks the
    /// callback.
    /// </summary>
    private const string m_BundleLoaderSuccessCallBackFunctionName = "LoadPrefabSuccess";
    private const string m_BundleLoaderFailCallBackFunctionName = "LoadPrefabFail";

    /// <summary>
    /// Set only when Awake found all its objects; InitParameter refuses to load without it.
    /// </summary>
    private bool m_IsCheckGameObjectSuccess = false;
    private uint m_SpriteBraveID = 0;
    private int m_SortingOrder = 0;
    private EBraveWalkPosition m_EPos = EBraveWalkPosition.EPT_1;

    /// <summary>
    /// Static and shared by every unit. BraveWalkUI.Start assigns it, and CreateUnit wires it into
    /// each sprite's button, so it must be set before any load succeeds.
    /// </summary>
    public static EventDelegate.Callback m_OnClickCallbackFunction = null;
    
    #region Creare Monobehaviour GameObject
    [HideInInspector]
    public GameObject m_PositionGameObject = null;
    [HideInInspector]
    public GameObject m_ScaleGameObject = null;
    [HideInInspector]
    public SpriteRenderer m_SpriteRenderer = null;
    #endregion

    #region Brave GameObject
    private GameObject m_SpriteGameObject = null;
    #endregion

    #region BraveUnit Object
    private BraveWalkUI m_BraveWalkUI = null;
    private BraveWalkUnitMarkUI m_BraveWalkUnitMarkUI = null;
    #endregion

    private static bool m_IsShowLog = false;

    //Get
    public uint GetBraveID()
    {
        return this.m_SpriteBraveID;
    }

    #region Unity

    void Awake()
    {
        // Awake gives the unit root a single child, Position. OnShowHideBrave toggles the root's
        // children, while HideBraveAndWorking toggles Scale and the mark UI on their own.
        this.m_PositionGameObject = new GameObject();
        this.m_PositionGameObject.name = "Position";
        this.m_PositionGameObject.transform.parent = this.transform;
        this.m_PositionGameObject.transform.localPosition = Vector3.zero;
        this.m_PositionGameObject.transform.localScale = Vector3.one;

        this.m_ScaleGameObject = new GameObject();
        this.m_ScaleGameObject.name = "Scale";
        this.m_ScaleGameObject.transform.parent = this.m_PositionGameObject.transform; ;
        this.m_ScaleGameObject.transform.localPosition = Vector3.zero;
        this.m_ScaleGameObject.transform.localScale = Vector3.one;

        // Cached because both load callbacks increment its m_LoadingSuccessCount; TownStage must
        // already hold the BraveWalkUI when a unit is created.
        this.m_BraveWalkUI = TownStage.GetInstance().m_BraveWalkUI;

        //Create Object
        GameObject _UIPrefab = UIHelper.CreatePrefab("BraveWalkUnitMarkUIPrefab", this.m_PositionGameObject, false);

        // The mark UI sits under Position, so it follows the unit's position but is not resized by
        // the Scale object.
        this.m_BraveWalkUnitMarkUI = _UIPrefab.GetComponent<BraveWalkUnitMarkUI>();

        // On failure Awake returns with the success flag still false, which later blocks
        // InitParameter.
        if (!this.CheckGameObject())
        {
            return;
        }

        this.m_IsCheckGameObjectSuccess = true;
    }

    private bool CheckGameObject()
    {
        string _Function = LOG_SCOPE + System.Reflection.MethodBase.GetCurrentMethod().Name;

        if (m_IsShowLog)
        {
            Debug.Log(_Function);
        }

        if (!this.m_BraveWalkUnitMarkUI || !this.m_ScaleGameObject ||
              !this.m_PositionGameObject)
        {
            Debug.LogError(_Function + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    void OnDestroy()
    {
        if (m_IsShowLog)
        {
            Debug.Log("BraveUnit:OnDestroy"); 
        }
        this.DestroyUnit();
    }
    #endregion

    #region Public

    //Init Sprite Parameter
    public void InitParameter(int SortingOrder, EBraveWalkPosition EPos, uint BraveID)
    {
        string _Function = "BraveUnit:InitParameterByPreLoad, ";

        if (m_IsShowLog)
        {
            Debug.Log(_Function + "SortingOrder:" + SortingOrder + ", EPos:" + EPos); 
        }

        // Awake runs when the component is added to an object active in the hierarchy. If its
        // checks failed, nothing is stored and no load starts.
        if (!this.m_IsCheckGameObjectSuccess)
        {
            Debug.LogError(_Function + "!m_IsCheckGameObjectSuccess");
            return;
        }

        // Stored before loading because LoadPrefabSuccess reads them later, when the asynchronous
        // load completes.
        this.m_SortingOrder = SortingOrder;
        this.m_EPos = EPos;
        this.m_SpriteBraveID = BraveID;

        //Async Load
        this.DoAsyncLoadGameObject();
    }

    /// <summary>
    /// Showing also re-enables Scale and the mark UI, because HideBraveAndWorking(false) may have
    /// switched them off on their own, and toggling the root's children alone would leave them
    /// hidden.
    /// </summary>
    public void OnShowHideBrave(bool IsShow)
    {
        for (var i = 0; i < this.transform.childCount; ++i)
        {
            Transform child = this.transform.GetChild(i);
            child.gameObject.SetActive(IsShow);
        }

        if (IsShow)
        {
            this.HideBraveAndWorking(true);
        }
    }

    public void HideBraveAndWorking(bool IsShow)
    {
        this.m_ScaleGameObject.SetActive(IsShow);
        this.m_BraveWalkUnitMarkUI.gameObject.SetActive(IsShow);
    }
    #endregion

    #region Private

    private void DoAsyncLoadGameObject()
    {
        string _Function = "BraveUnit:DoAsyncLoadGameObject:";

        if (m_IsShowLog)
        {
            Debug.Log(_Function); 
        }

        // An ID of zero is rejected before any prefab name is looked up, because the name is
        // derived from the ID.
        if (this.m_SpriteBraveID == 0)
        {
            Debug.LogError("BraveUnit:m_SpriteBraveID == 0");
            return;
        }

        // This only logs. An existing sprite is not destroyed here, so ChangeUnit calls
        // DestroyUnit first.
        if (this.m_SpriteGameObject)
        {
            Debug.LogError(_Function + "m_SpriteGameObject");
        }

        //Get Prefab Name
        string _Prefab = this.GetPrefabeName(this.m_SpriteBraveID);

        //Load GameObject
        AssetBundleManager.GetInstance().GetSpriteBraveAssetBundleLoader().DoAsyncLoadGameObject(
            _Prefab, this.gameObject, m_BundleLoaderSuccessCallBackFunctionName, m_BundleLoaderFailCallBackFunctionName); 
    }

    /// <summary>
    /// Called by name when the bundle load fails. The unit is hidden but still counted, so
    /// BraveWalkUI's count can still reach the number of walkers and its Update goes on to spawn
    /// them.
    /// </summary>
    public void LoadPrefabFail()
    {
        string _Function = "BraveUnit:LoadPrefabFail:";

        Debug.LogWarning(_Function + "m_SpriteBraveID:" + this.m_SpriteBraveID);

        this.OnShowHideBrave(false);

        //Add CountSuccessCount
        this.m_BraveWalkUI.m_LoadingSuccessCount++;
    }

    /// <summary>
    /// Success callback. It builds the sprite, lays it out with the order and position stored by
    /// InitParameter, and starts hidden. BraveWalkUI.Update then compares the incremented count
    /// with its walker total.
    /// </summary>
    public void LoadPrefabSuccess()
    {
        string _Function = "BraveUnit:LoadPrefabSuccess:";

        if (m_IsShowLog)
        {
            Debug.Log(_Function); 
        }

        //Get Prefab Name
        string _Prefab = this.GetPrefabeName(this.m_SpriteBraveID);

        //Create Unit
        this.CreateUnit(_Prefab, this.m_SortingOrder);

        //Update Pos,Scale,Shadow
        this.ChangePostion(this.m_SortingOrder, this.m_EPos);

        //Default Close
        this.OnShowHideBrave(false);

        //Add CountSuccessCount
        this.m_BraveWalkUI.m_LoadingSuccessCount++; 
    }

    /// <summary>
    /// Used by OnDestroy and ChangeUnit. The bundle object is released under the name derived from
    /// the current ID, so the ID must be the one that was loaded.
    /// </summary>
    private void DestroyUnit()
    {
        string _Function = "BraveUnit:DestroyUnit:";

        if (m_IsShowLog)
        {
            Debug.Log(_Function); 
        }

        //Destroy
        Destroy(this.m_SpriteGameObject);
        this.m_SpriteGameObject = null;

        string _Prefab = this.GetPrefabeName(this.m_SpriteBraveID);

        AssetBundleManager.GetInstance().GetSpriteBraveAssetBundleLoader().ReleaseObject(_Prefab);
    }

    private string GetPrefabeName(uint BraveID)
    {
        return QuamezoHelper.GetSpriteBraveName(BraveID);
    }

    /// <summary>
    /// Creates the prefab under Scale, then adds a button wired to the shared click callback and a
    /// sound chosen from the NPC template: Sex 0 gives the male brave sound and any other value the
    /// female one. If the SpriteRenderer is missing, the method stops before adding the button and
    /// sound.
    /// </summary>
    private void CreateUnit(string PrefabName, int SortingOrder)
    {
        string _Function = "BraveUnit:CreateUnit:";

        if (m_IsShowLog)
        {
            Debug.Log(_Function + "PrefabName:" + PrefabName + ", SortingOrder:" + SortingOrder); 
        }

        if (PrefabName == string.Empty)
        {
            Debug.LogError(_Function + "PrefabName == empty ");
            return;
        }

        //Create Unit
        GameObject _Unit = this.CreateGameObject(PrefabName, this.m_ScaleGameObject);

        if (!_Unit)
        {
            Debug.LogError(_Function + "!_Unit");
            return;
        }

        // This is only logged. The new object replaces the reference without destroying the old
        // one.
        if (this.m_SpriteGameObject)
        {
            Debug.LogError(_Function + "!m_SpriteGameObject");
        }

        this.m_SpriteGameObject = _Unit;

        //Sprite Renderer
        this.m_SpriteRenderer = _Unit.GetComponent<SpriteRenderer>();

        if (!this.m_SpriteRenderer)
        {
            Debug.LogError(_Function + "_SpriteRenderer == null");
            return;
        }

        //UIButton
        UIHelper.AddUIButtonComponent(_Unit, m_OnClickCallbackFunction, 128, 256);

        //Add Sound
        ButtonSound _ButtonSound = _Unit.AddComponent<ButtonSound>();

        if (TableManager.GetNPCTemplate(this.m_SpriteBraveID).Sex == 0)
        {
            _ButtonSound.m_SoundType = QuamezoHelper.ESoundType.EST_BTN_BRAVE_MAN;
        }
        else
        {
            _ButtonSound.m_SoundType = QuamezoHelper.ESoundType.EST_BTN_BRAVE_WOMAN;
        }
    }

    /// <summary>
    /// With IsResourcesLoad false, as CreateUnit uses it, the instance comes from the sprite brave
    /// bundle loader; with true it is loaded from Resources and instantiated. In both cases the
    /// instance is renamed, parented, and reset to zero local position and unit scale.
    /// </summary>
    private GameObject CreateGameObject(string PrefabName, GameObject Parent, bool IsResourcesLoad = false)
    {
        string _Function = "BraveUnit:CreateGameObject:";

        if (m_IsShowLog)
        {
            Debug.Log(_Function + ", PrefabName:" + PrefabName); 
        }

        if (!Parent)
        {
            Debug.LogError(_Function + "!Parent");
            return null;
        }

        GameObject _UIPrefab = null;


        if (IsResourcesLoad)
        {
            
            //Create Path
            Object _Object = Resources.Load(PrefabName);

            if (!_Object)
            {
                Debug.LogError(_Function + "_Object == null , PrefabName:" + PrefabName);
                return null;
            }

            _UIPrefab = Instantiate(_Object) as GameObject;
        }
        else
        {
            _UIPrefab = AssetBundleManager.GetInstance().GetSpriteBraveAssetBundleLoader().CreateGameObject(PrefabName);
        }

        if (_UIPrefab == null)
        {
            Debug.LogError(_Function + "_UIPrefab == null");
            return null;
        }

        //Instantiate Name != Resources Name; must be replace for avoid warning log
        _UIPrefab.name = _UIPrefab.name.Replace("(Clone)", string.Empty);

        //Set Parent 
        _UIPrefab.transform.parent = Parent.transform;
        // Set after parenting so that the values are relative to Parent.
        _UIPrefab.transform.localPosition = Vector3.zero;
        _UIPrefab.transform.localScale = Vector3.one;

        return _UIPrefab;
    }

    /// <summary>
    /// Also callable from outside to move a loaded unit. It needs m_SpriteRenderer, so it may run
    /// only after CreateUnit has succeeded. The scale is read from BraveWalkUI.s_ScaleList by
    /// position index, which must be 0 to 3. For example, a position cast from 2 reads entry 2,
    /// which is 0.8 unless InitByAwake replaced it from the parameter table.
    /// </summary>
    public void ChangePostion(int SortingOrder, EBraveWalkPosition EPos)
    {
        this.m_SortingOrder = SortingOrder;
        this.m_EPos = EPos;

        //Sprite Renderer SortingOrder
        this.m_SpriteRenderer.sortingOrder = this.m_SortingOrder;

        //Get NPCTemplate
        NPCTemplate _NPCTemplate = TableManager.GetNPCTemplate(this.m_SpriteBraveID);

        //Get NameAndLv
        string _BraveNameAndLv = QuamezoHelper.GetBraveNameAndLvString(_NPCTemplate.Name, _NPCTemplate.Lv);

        //Get Scale
        float _Scale = BraveWalkUI.s_ScaleList[(int)this.m_EPos];

        //Morale
        string _MoralePic = string.Empty;
        float _Morale = 0;

        // As out parameters, the callee must supply both the morale picture name and the morale
        // value for this ID.
        BraveSystem.GetInstance().GetBraveMoraleData(this.m_SpriteBraveID, out _MoralePic, out _Morale);

        //Check Show Morale Num
        BraveWalkUnitMarkUIRequest _Req = new BraveWalkUnitMarkUIRequest();
        _Req.m_nOrder = this.m_SortingOrder;
        _Req.m_fScale = _Scale;
        _Req.m_sMoralePic = _MoralePic;
        _Req.m_fMoraleValue = _Morale;
        _Req.m_sBraveName = _BraveNameAndLv;
        _Req.m_eBraveType = (EBraveType)_NPCTemplate.Type;

        // In morale test mode, the raw morale number from the game client is added in parentheses
        // to the displayed name, if the client has an entry for this ID.
        if (Main.ENABLE_MORALE_TEST_MODE)
        {
            APIResult.NpcMorale _NpcMoraleData = GameClient.GetGameClient().FindNpcMoraleByList(this.m_SpriteBraveID);

            if (_NpcMoraleData != null)
            {
                _Req.m_sBraveName += "(士氣=" + _NpcMoraleData.Num + ")";
            }
        }

        //OnShowUnmarkUI
        m_BraveWalkUnitMarkUI.OnShowBraveWalkUnitMarkUI(_Req);
    }

    /// <summary>
    /// Reloads the same ID. m_SpriteBraveID is not changed, so the same prefab is destroyed,
    /// released and loaded again, and then the unit is shown. A unit with no children, which means
    /// Awake never built Position, is refused.
    /// </summary>
    public void ChangeUnit()
    {
        string _Function = "BraveUnit:ChangeUnit:";

        if (m_IsShowLog)
        {
            Debug.Log(_Function); 
        }
        
        //Check Object == Clone 
        if (this.gameObject.transform.childCount == 0)
        {
            Debug.LogError(_Function + "Item.transform.childCount == 0");
            return;
        }

        //Destroy Unit
        this.DestroyUnit();
        
        //Load NextPrefab
        this.DoAsyncLoadGameObject();
        
        //Show Brave
        this.OnShowHideBrave(true);
    }
    #endregion
}
