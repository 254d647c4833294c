/*
 * Manages the walking braves in town. Start points BraveUnit's shared click callback at OnClick,
 * shows the UI, and creates one BraveUnit per team brave under m_Temp, keyed by brave ID. Each
 * unit loads its sprite asynchronously and increments m_LoadingSuccessCount whether the load
 * succeeds or fails. Update waits until that count equals the number of units, then creates the
 * walkers under m_SpawnPoint and resets the count. Clicks climb from the touched object to its
 * unit and open the order dialogue, after checking brave space and HP.
 */
using System.Collections.Generic;
using EntityLibrary;
using UnityEngine;

public class BraveWalkUI : QuamezoRootUI
{
    public const string LOG_SCOPE = "BraveWalkUI:";

    //Const
    private const int UNIT_ORDER = -40;

    /// <summary>
    /// Written by every BraveUnit load callback and read by Update. It is reset by
    /// CreateAllWalkerTemp and again after the walkers are created.
    /// </summary>
    [HideInInspector]
    public int m_LoadingSuccessCount = 0;

    #region UI
    //AllSpawnPoint
    public GameObject m_SpawnPoint;

    //Create GameObject Temp For Asyn Load
    public GameObject m_Temp = null;
    #endregion

    //Record All Walkers
    private Dictionary<uint, BraveUnit> m_AllWalkers = new Dictionary<uint, BraveUnit>();
    
    private static bool m_IsShowLog = false;

    //Brave速度参数
    public static float[] s_SpeedList = new float[] { 1f, 0.9f, 0.8f, 0.7f };
    /// <summary>
    /// Each list has four entries and is indexed by walk position. InitByAwake replaces the
    /// defaults from the parameter table, and BraveUnit.ChangePostion reads s_ScaleList.
    /// </summary>
    public static float[] s_ScaleList = new float[] { 1f, 0.9f, 0.8f, 0.7f };
    /// <summary>
    /// The defaults derive from UNIT_ORDER: -40, -30, -20 and -10.
    /// </summary>
    public static float[] s_YPositionList = new float[] { (float)UNIT_ORDER, UNIT_ORDER + 10f, UNIT_ORDER + 20f, UNIT_ORDER + 30f };

    #region Unity
    protected void Start()
    {
        // Set before CreateAllWalkerTemp, so the callback is already in place when the units'
        // loads finish and CreateUnit attaches it.
        BraveUnit.m_OnClickCallbackFunction = OnClick;
        this.OnShowBraveWalk();

        CreateAllWalkerTemp();
    }

    protected void OnDestroy()
    {
        this.m_AllWalkers.Clear();
    }

    protected void Update()
    {
        // A count of zero never triggers, so an empty team never creates walkers. For example,
        // with a team of four units, walkers are spawned on the first frame where four callbacks
        // have reported.
        if (m_LoadingSuccessCount != 0)
        {
            if (m_LoadingSuccessCount == this.m_AllWalkers.Count)
            {
                this.CreateWalker();
                this.m_LoadingSuccessCount = 0;
            }
        }
    }
    #endregion

    #region Base

    public override void InitByAwake()
    {
        s_SpeedList[0] = TableManager.GetParameterData().WalkNPC01_Speed;
        s_SpeedList[1] = TableManager.GetParameterData().WalkNPC02_Speed;
        s_SpeedList[2] = TableManager.GetParameterData().WalkNPC03_Speed;
        s_SpeedList[3] = TableManager.GetParameterData().WalkNPC04_Speed;

        //Scale
        s_ScaleList[0] = TableManager.GetParameterData().WalkNPC01_Scale;
        s_ScaleList[1] = TableManager.GetParameterData().WalkNPC02_Scale;
        s_ScaleList[2] = TableManager.GetParameterData().WalkNPC03_Scale;
        s_ScaleList[3] = TableManager.GetParameterData().WalkNPC04_Scale;

        //YPosition
        s_YPositionList[0] = TableManager.GetParameterData().WalkNPC01_YPosition;
        s_YPositionList[1] = TableManager.GetParameterData().WalkNPC02_YPosition;
        s_YPositionList[2] = TableManager.GetParameterData().WalkNPC03_YPosition;
        s_YPositionList[3] = TableManager.GetParameterData().WalkNPC04_YPosition;
    }

    public override bool CheckGameObject()
    {
        string _Function = LOG_SCOPE + "CheckGameObject:";

        if (m_IsShowLog)
        {
            Debug.Log(_Function); 
        }

        //UI
        if (!this.m_SpawnPoint)
        {
            Debug.LogError(_Function + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    public override bool CheckData()
    {
        string _Function = LOG_SCOPE + "CheckData:";

        if (m_IsShowLog)
        {
            Debug.Log(_Function);
        }

        return true;
    }

    public override void DefaultUI()
    {
        string _Function = LOG_SCOPE + "DefaultUI:";

        if (m_IsShowLog)
        {
            Debug.Log(_Function); 
        }

        //CheckGameObject
        if (!this.CheckGameObject())
        {
            return;
        }
    }

    public override void DefaultParameter()
    {
    }

    public void OnShowBraveWalk()
    {
        string _Function = LOG_SCOPE + "OnShowBraveWalk:";

        if (m_IsShowLog)
        {
            Debug.Log(_Function); 
        }

        if (!this.IsCheckSuccess(true))
        {
            return;
        }

        this.ShowHideUI(true);
    }

    public void OnHideBraveWalk()
    {
        string _Function = LOG_SCOPE + "OnHideBraveWalk:";

        if (m_IsShowLog)
        {
            Debug.Log(_Function); 
        }

        this.ShowHideUI(false);
    }

    public void OnClick()
    {
        string _Function = LOG_SCOPE + "OnClick:";

        if (m_IsShowLog)
        {
            Debug.Log(_Function); 
        }

        if (!this.IsCheckSuccess(true))
        {
            return;
        }

        if (TownStage.GetInstance().m_BraveOrderUI == null)
        {
            Debug.LogError(_Function + "m_BraveOrderUI is null");
            return;
        }

        if (Main.GetInstance().m_BraveDialogueUI == null)
        {
            Debug.LogError(_Function + "m_BraveDialogueUI is null");
            return;
        }

        //Get Object
        GameObject _Current = UICamera.currentTouch.current;

        // The touched object must sit exactly four parents below the object that carries
        // SpriteBraveUnit. In a shallower hierarchy a parent is null and the chain throws.
        if (m_IsShowLog)
        {
            Debug.Log(_Function + "_Current.name:" + _Current.name);
        }
        
        //Find UIButton Gameobject
        GameObject _Obj = _Current.transform.parent.parent.parent.parent.gameObject;

        //Click Brave
        this._ClickBrave(_Obj);
    }

    /// <summary>
    /// The checks run in order. A full brave roster shows a warning, then too little HP for this
    /// brave shows an error. Only when both pass is the unit hidden, except while positions are
    /// fixed for training, and the order dialogue opened for its ID.
    /// </summary>
    private void _ClickBrave(GameObject CurrentObject)
    {
        string _Function = LOG_SCOPE + "_ClickBrave:";

        if (m_IsShowLog)
        {
            Debug.Log(_Function); 
        }

        if (m_IsShowLog)
        {
            Debug.Log(_Function + "CurrentObject.name:" + CurrentObject.name);
        }

        //Get Brave
        SpriteBraveUnit _SpriteBraveUnit = CurrentObject.GetComponent<SpriteBraveUnit>();

        if (_SpriteBraveUnit == null)
        {
            Debug.LogError(_Function + "_SpriteBraveUnit == null");
            return;
        }
        
        //Check Has Full
        if (BraveSystem.GetInstance().CheckMyBraveIsFull())
        {
            Main.GetInstance().m_PopUpTextFXUI.OnShowPopUpTextUI(StringTranslator.GetText("WARNING_NOBRAVESPACE"), 0);
            return;
        }

        //Check HP
        if (!BraveSystem.GetInstance().CheckHPIsAdequacy(_SpriteBraveUnit.GetBraveID()))
        {
            Main.GetInstance().m_PopUpTextFXUI.OnShowPopUpTextUI(QuamezoHelper.GetErrorStrItemIsNotEnough(6), 0);
            return;
        }

        //Hide Brave If Nomal Mode
        if (!BraveWalkUI.m_bFixPositionByTrain)
        {
            _SpriteBraveUnit.HideBraveAndWorking(false);
        }

        //Show UI
        TownStage.GetInstance().m_TownUI.OnShowOrderBraveDialogueUI(_SpriteBraveUnit.GetBraveID(), false);
    }

    //Click Brave By Train
    public void ClickBraveByTrain()
    {
        string _Function = LOG_SCOPE + "ClickBraveByTrain:";

        if (m_IsShowLog)
        {
            Debug.Log(_Function); 
        }

        //Get Total Count
        GameObject _Obj = UIHelper.GetChildComponentWithIndex(this.m_SpawnPoint, 0);

        // The first child of m_SpawnPoint is treated as the clicked brave.
        if (!_Obj)
        {
            Debug.LogError(_Function + "!_Obj");
            return;
        }

        this._ClickBrave(_Obj);
    }

    /// <summary>
    /// Static, so it is shared by every BraveWalkUI. FixPositionByTrain sets it, and _ClickBrave
    /// reads it to keep the brave visible.
    /// </summary>
    public static bool m_bFixPositionByTrain
    {
        get;
        set;
    }

    public static bool m_bCancelFixPositionByTrain
    {
        get;
        set;
    }

    public void FixPositionByTrain()
    {
        m_bFixPositionByTrain = true;
    }
    /// <summary>
    /// Clears the fix flag and raises the cancel flag in the same call.
    /// </summary>
    public void CancelFixPositionByTrain()
    {
        m_bFixPositionByTrain = false;
        m_bCancelFixPositionByTrain = true;
    }

    //Get Walk Brave GameObject
    public BraveUnit GetBraveUnit(uint BraveID)
    {
        //Brave Sprite GameObject
        BraveUnit _BraveUnit = null;
        // TryGetValue leaves null for an unknown ID, so callers must check the result.
        this.m_AllWalkers.TryGetValue(BraveID, out _BraveUnit);

        return _BraveUnit;
    }

    /// <summary>
    /// For example, position 0 gives -40 and position 3 gives -43, so a lower position sorts above
    /// a higher one.
    /// </summary>
    private int GetOrder(EBraveWalkPosition Pos)
    {
        return BraveWalkUI.UNIT_ORDER - (int)Pos;
    }

    //Create BraveWalkerTemp
    private void CreateAllWalkerTemp()
    {
        // m_Temp is activated before components are added so that each BraveUnit's Awake runs
        // inside AddComponent; InitParameter depends on the flag that Awake sets. A repeated brave
        // ID makes Dictionary.Add throw.
        string _Function = LOG_SCOPE + "CreateAllWalkerTemp:";

        if (m_IsShowLog)
        {
            Debug.Log(_Function); 
        }

        //Destory Childs
        UIHelper.DestoryChilds(this.m_Temp);

        //Set Active
        this.m_Temp.SetActive(true);

        //Clear
        m_AllWalkers.Clear();

        //Set LoadingCount
        this.m_LoadingSuccessCount = 0;

        // Each unit starts at UNIT_ORDER and EPT_1. The resulting dictionary count is the target
        // that Update waits for.
        for (int i = 0; i < BraveSystem.GetInstance().m_TeamBraveIDList.Count; ++i)
        {
            //Create GameObject
            GameObject _Obj = new GameObject();
            _Obj.name = i.ToString();
            _Obj.transform.parent = this.m_Temp.transform;
            _Obj.transform.localPosition = Vector3.zero;
            _Obj.transform.localScale = Vector3.one;

            //Create SpriteBraveUnit
            BraveUnit _Unit = _Obj.AddComponent<BraveUnit>();

            //Init
            _Unit.InitParameter(BraveWalkUI.UNIT_ORDER, EBraveWalkPosition.EPT_1, BraveSystem.GetInstance().m_TeamBraveIDList[i].ID);

            //Add
            this.m_AllWalkers.Add(BraveSystem.GetInstance().m_TeamBraveIDList[i].ID, _Unit);
        }
    }

    //Create Walker
    private void CreateWalker()
    {
        string _Function = LOG_SCOPE + "CreateWalker:";

        if (m_IsShowLog)
        {
            Debug.Log(_Function); 
        }

        // The count starts at WalkNpcMaxCount. When the player's level plus WalkNpcFixedLvAboveGap
        // is below it, exactly three walkers are made instead. For example, with a maximum of 4,
        // level 1 and a gap of 2, the sum is 3, so three walkers are made.
        Parameter _ParameterData = TableManager.GetParameterData();
        int _Count = _ParameterData.WalkNpcMaxCount;

        int _ShowMaxWalkCountByLv = m_PlayerInfo.Lv + _ParameterData.WalkNpcFixedLvAboveGap;
        if (_ShowMaxWalkCountByLv < _Count)
        {
            _Count = 3;
        }

        // Each index becomes both the walk position and, through GetOrder, the sorting order.
        for (int i = 0; i < _Count; ++i)
        {
            //Create GameObject
            GameObject _Obj = new GameObject();
            _Obj.name = i.ToString();
            _Obj.transform.parent = this.m_SpawnPoint.transform;
            _Obj.transform.localPosition = Vector3.zero;
            _Obj.transform.localScale = Vector3.one;

            //Create SpriteBraveUnit
            EBraveWalkPosition _Pos = (EBraveWalkPosition)i;
            SpriteBraveUnit _Unit = _Obj.AddComponent<SpriteBraveUnit>();

            //Init
            _Unit.InitParameter(this.GetOrder(_Pos), _Pos);
        }
    }
    #endregion
}
