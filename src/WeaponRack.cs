/*
 * Models and draws a weapon rack whose slots sell stock over time, all driven by GameClient's
 * HangSellArmList, HangSellMoney and HangSellTime. WeaponRackItem derives a slot's weapon and
 * state by index; WeaponRackItemUI polls TownStage for its slot each frame and redraws only when
 * something changes. WeaponRackUI clones one item UI per slot, turns elapsed SellTime intervals
 * into sales, sends the gather request on click while spraying coins, and walks a random NPC along
 * ShoppingNpcPath and back.
 */
using UnityEngine;
using System.Collections.Generic;
public class WeaponRackItem
{
    /// <summary>
    /// Update sets ES_NONE for a slot with no entry in HangSellArmList; the other three states come
    /// from that entry and from HangSellMoney.
    /// </summary>
    public enum EState
    {
        ES_NORMAL = 0,           //金銀銅木
        ES_COLLECTABLE = 1,      //可收穫
        ES_SOLD_OUT   = 2,       //已賣光
        ES_NONE   = 3,      //不開放
    };
    public int Index;                       //在武器架裡的序號
    public uint WeaponID = 1;               //武器ID
    public EState State;

    /// <summary>
    /// Returns the template's ArmPic, or an empty string when no template exists for WeaponID, such
    /// as the 0 set on empty slots.
    /// </summary>
    public string GetSpriteName()
    {
        EntityLibrary.WeaponTemplate wTemp = EntityLibrary.TableManager.GetWeaponTemplate(WeaponID);
        if (wTemp != null)
        {
            return EntityLibrary.TableManager.GetWeaponTemplate(WeaponID).ArmPic;
        }
        return string.Empty;
    }

    public void Update()
    {
        // For example, with three entries in HangSellArmList, slots 0–2 take their weapon IDs,
        // while slot 3 becomes ES_NONE with WeaponID 0 and returns before the list is indexed.
        if (Index < GameClient.GetGameClient().HangSellArmList.Count)
        {
            WeaponID = (uint)(GameClient.GetGameClient().HangSellArmList[Index].Id);
            State = EState.ES_NORMAL;
        }
        else
        {
            WeaponID = 0;
            State = EState.ES_NONE;
            return;
        }
        // Sold out takes priority over collectable; while HangSellMoney is above 0, every slot
        // that still has stock shows as collectable.
        if (GameClient.GetGameClient().HangSellArmList[Index].Num == 0)
        {
            State = EState.ES_SOLD_OUT;
        }
        else if (GameClient.GetGameClient().HangSellMoney > 0)
        {
            State = EState.ES_COLLECTABLE;
        }
    }
}
public class WeaponRackItemUI : MonoBehaviour
{
    public int Index = 0;       //在武器架裡的序號
    public Shader NormalShader;
    public Shader OutlineShader;
    [HideInInspector]
    public uint m_WeaponID = 0;
    private UI2DSprite m_Sprite;
    private BoxCollider m_Collider;
    private ABUI2DSpriteRenderer m_ABSpriteRender;
    private UISprite m_StateUISprite = null;        //已賣光
    private UILabel m_CountUILabel = null;           //數量
    public bool CollectMode = true;
    public Color CollectableColor = Color.yellow;
    public Color SoldOutColor = Color.red;
    public Color NormalColor = Color.white;
    private WeaponRackItem.EState m_State = WeaponRackItem.EState.ES_NONE;

	// Use this for initialization
	void Start () 
    {
        m_Collider = GetComponent<BoxCollider>();
        // The children named Sprite, StateUISprite and CountUILabel must exist; the last two stay
        // hidden until a loaded sprite decides which one to show.
        m_Sprite = UIHelper.GetChildComponentWithName<UI2DSprite>(gameObject, "Sprite");
        m_ABSpriteRender = UIHelper.GetChildComponentWithName<ABUI2DSpriteRenderer>(gameObject, "Sprite");
        m_StateUISprite = UIHelper.GetChildComponentWithName<UISprite>(gameObject, "StateUISprite");
        m_StateUISprite.gameObject.SetActive(false);
        m_CountUILabel = UIHelper.GetChildComponentWithName<UILabel>(gameObject, "CountUILabel");
        m_CountUILabel.gameObject.SetActive(false);
        UpdateSprite(TownStage.GetInstance().GetWeaponRackItem(Index));
	}

    private void UpdateSprite(WeaponRackItem Item)
    {
        m_WeaponID = Item.WeaponID;
        m_State = Item.State;
        // The sprite, collider and overlays are cleared first, so a slot that switches to ES_NONE
        // ends blank and unclickable, and nothing from the previous weapon shows while a new
        // sprite loads.
        m_Sprite.enabled = false;
        EnableCollider(false);
        m_StateUISprite.gameObject.SetActive(false);
        m_CountUILabel.gameObject.SetActive(false);
        if (Item.State == WeaponRackItem.EState.ES_NONE)
        {
            return;
        }

        // When the sprite already holds the needed picture, the look is applied at once; otherwise
        // the renderer loads it with this GameObject as callback target, and OnABLoadSuccess
        // applies the look after the load.
        if (m_Sprite.sprite2D != null && m_Sprite.sprite2D.name == Item.GetSpriteName())
        {
            OnABLoadSuccess();
        }
        else
        {
            m_ABSpriteRender.CallbackTarget = gameObject;
            m_ABSpriteRender.SpriteName = Item.GetSpriteName();
            m_ABSpriteRender.LoadSprite();
        }
    }

    private void EnableCollider(bool Option)
    {
        // With CollectMode off the collider is disabled, whatever Option asks for.
        if (CollectMode)
        {
            m_Collider.enabled = Option;
        }
        else
        {
            m_Collider.enabled = false;
        }
    }
    private void OnABLoadSuccess()
    {
        m_StateUISprite.gameObject.SetActive(false);
        m_CountUILabel.gameObject.SetActive(false);
        m_Sprite.enabled = true;

        // Normal and collectable slots show the stock count, while sold-out slots show the state
        // sprite instead; collectable and sold-out slots both use OutlineShader and differ only in
        // color.
        if (m_State == WeaponRackItem.EState.ES_NORMAL)
        {
            EnableCollider(true);
            m_Sprite.shader = NormalShader;
            m_Sprite.color = NormalColor;
            m_CountUILabel.gameObject.SetActive(true);
        }
        else if (m_State == WeaponRackItem.EState.ES_COLLECTABLE)
        {
            EnableCollider(true);
            m_Sprite.shader = OutlineShader;
            m_Sprite.color = CollectableColor;
            m_CountUILabel.gameObject.SetActive(true);
        }
        else if (m_State == WeaponRackItem.EState.ES_SOLD_OUT)
        {
            EnableCollider(true);
            m_Sprite.shader = OutlineShader;
            m_Sprite.color = SoldOutColor;
            m_StateUISprite.gameObject.SetActive(true);
        }
        else if (m_State == WeaponRackItem.EState.ES_NONE)
        {
            EnableCollider(false);
        }
        m_Sprite.MakePixelPerfect();
        m_Sprite.gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
    }
    // Update is called once per frame
    void Update()
    {
        WeaponRackItem Item = TownStage.GetInstance().GetWeaponRackItem(Index);
        // The slot is redrawn only when its state or weapon differs from what was last drawn, so
        // the sprite load is not restarted every frame.
        if (Item.State != m_State || m_WeaponID != Item.WeaponID)
        {
            UpdateSprite(Item);
        }
        // The count text, by contrast, is refreshed every frame while the label is visible and the
        // slot index is inside the sell list.
        if (m_CountUILabel != null && m_CountUILabel.gameObject.activeSelf && GameClient.GetGameClient().HangSellArmList.Count > Index)
        {
            APIResult.HangSellArm ArmInfo = GameClient.GetGameClient().HangSellArmList[Index];
            if (ArmInfo != null)
            {
                m_CountUILabel.text = QuamezoHelper.GetCountString((uint)ArmInfo.Num);
            }
        }
    }

    void OnClick()
    {
    }
}
public class WeaponRackUI : MonoBehaviour
{

    public Vector3 Begin = Vector3.zero;                //物件陳列起始座標
    public Vector3 Offset = Vector3.zero;               //物件陳列下一個物件的座標偏移
    public GameObject Template;                     //武器架物件範本
    public bool CollectMode = true;
    public UILabel CollectMoneyLable;               //金幣數量文字
    public List<WeaponRackItemUI> m_WeaponRackItemUIList = new List<WeaponRackItemUI>();
    private int m_RackID = -1;
    private System.TimeSpan m_DeltaTime = new System.TimeSpan();
    private BoxCollider m_BoxCollider;

    public Transform[] ShoppingNpcPath;         //收錢NPC移動路徑
    public GameObject ShopingNpcRoot;           //NPC根節點
    public bool DebugShoppingPath;              //除錯用
    /// <summary>
    /// The NPC root faces one way while walking in (the negative x scale mirrors it) and the other
    /// way while walking back.
    /// </summary>
    private Vector3 m_GotoScale = new Vector3(-1.2f,1.2f,1.2f);
    private Vector3 m_GobackScale = new Vector3(1.2f, 1.2f, 1.2f);
    /// <summary>
    /// Despite its name, this value is passed to iTween as "time", the duration in seconds of each
    /// walk leg; Start loads it from the parameter table.
    /// </summary>
    private float ShoppingNpcMoveSpeed = 10.0f;   //NPC移動時間

    private GameObject m_MoraleUI = null;
    private MoraleUI m_MorelaManager = null;
    private int m_SprayMoneyCount = 0;
    private EntityLibrary.WeaponRackTemplate m_CurrentWeaponRack;
    private Vector3[] m_GobackPath = null;

    private EntityLibrary.NPCTemplate m_ShoppingNpcTemp = null;

	// Use this for initialization
	void Start () 
    {
        ShoppingNpcMoveSpeed = EntityLibrary.TableManager.GetParameterData().BuyWeaponNPC_Time;
        m_BoxCollider = GetComponent<BoxCollider>();
        m_WeaponRackItemUIList.Clear();

        // One item UI is created per TownStage slot and placed at Begin + i × Offset, so the third
        // one sits at Begin + 2 × Offset.
        for (int i = 0; i < TownStage.GetInstance().WeaponRackItemList.Count; i++)
        {
            GameObject ItemObject = Instantiate(Template) as GameObject;
            ItemObject.transform.parent = this.gameObject.transform;
            ItemObject.transform.localScale = Vector3.one;
            ItemObject.transform.localPosition = this.Begin + i * this.Offset;
            WeaponRackItemUI ItemManager = ItemObject.GetComponent<WeaponRackItemUI>();
            ItemManager.CollectMode = CollectMode;
            ItemManager.Index = i;
            m_WeaponRackItemUIList.Add(ItemManager);
        }
        if (Template != null)
        {
            Template.SetActive(false);
        }
        if (ShopingNpcRoot != null)
        {
            ShopingNpcRoot.SetActive(false);
        }
        // UpdateWeaponRack must run first because it loads m_CurrentWeaponRack, and without it
        // ComputeHangSellMoney does nothing; passing false updates the label at once instead of
        // playing the customer walk.
        UpdateWeaponRack();
        ComputeHangSellMoney(false);
	}

    private void ComputeHangSellMoney(bool PlayAnimation)
    {
        m_DeltaTime = GameClient.GetGameClient().GetServerNow() - GameClient.GetGameClient().HangSellTime;
        if (m_CurrentWeaponRack != null && CollectMoneyLable != null)
        {

            bool Result = false;
            // Each pass turns one SellTime interval into a sale while stock remains and
            // HangSellMoney is below MoneySave. For example, with SellTime 60, 200 s elapsed and
            // 50 per sale, passes run at 200, 140 and 80 s, leaving 20 s and adding 150. The
            // elapsed seconds are truncated and must exceed SellTime, and the cap is checked
            // before each sale, so the last sale may go past MoneySave.
            while (GameClient.GetGameClient().HangSellArmList.Count > 0 && (int)m_DeltaTime.TotalSeconds > (int)m_CurrentWeaponRack.SellTime && GameClient.GetGameClient().HangSellMoney < (long)m_CurrentWeaponRack.MoneySave)
            {
                // HangSellTime is moved forward before the sale is attempted, so a pass that earns
                // nothing still uses up its interval and ends the loop.
                GameClient.GetGameClient().HangSellTime = GameClient.GetGameClient().HangSellTime.AddSeconds((double)m_CurrentWeaponRack.SellTime);
                int Money = GameClient.GetGameClient().DoHangSellOnce();
                if (Money > 0)
                {
                    GameClient.GetGameClient().HangSellMoney += Money;
                    m_DeltaTime = GameClient.GetGameClient().GetServerNow() - GameClient.GetGameClient().HangSellTime;
                    Result = true;
                }
                else
                {
                    break;
                }
            }
            // When called from Update (PlayAnimation true), the label is not touched here;
            // OnGotoComplete updates it when the customer reaches the end of the path.
            if (PlayAnimation && Result)
            {
                PlayShoppingAnimation();
            }
            if (!PlayAnimation)
            {
                UpdateHangSellMoney();
            }
            // The rack's own collider, which lets OnClick fire, is enabled only while there is
            // money to collect.
            m_BoxCollider.enabled = (GameClient.GetGameClient().HangSellMoney > 0);
        }
    }


    public void OnClick()
    {
        if (GameClient.GetGameClient().HangSellMoney > 0)
        {
            m_MoraleUI = UIHelper.AutoCreatePrefabInCamera("MoneyUI");
            if (m_MoraleUI != null)
            {
                m_MorelaManager = m_MoraleUI.GetComponent<MoraleUI>();
                // Coin plan: above 1000 there are 10 coins, each showing a tenth of the money, so
                // 2345 gives ten "234" coins. Otherwise there is one "+100" coin per full hundred,
                // so 350 gives three. Under 100, the fallback below gives one coin showing the
                // whole amount, such as "40".
                if (GameClient.GetGameClient().HangSellMoney > 1000)
                {
                    int ShowValue = GameClient.GetGameClient().HangSellMoney / 10;
                    m_SprayMoneyCount = 10;
                    m_MorelaManager.m_Value = ShowValue.ToString();
                }
                else
                {
                    m_SprayMoneyCount = GameClient.GetGameClient().HangSellMoney / 100;
                    m_MorelaManager.m_Value = "+100";
                }
                if (m_SprayMoneyCount == 0 && GameClient.GetGameClient().HangSellMoney > 0)
                {
                    m_SprayMoneyCount = 1;
                    m_MorelaManager.m_Value = GameClient.GetGameClient().HangSellMoney.ToString();
                }
            }
            

            // The gather request is sent whether or not the MoneyUI prefab was created; its result
            // arrives in the method named by SuccessCallback.
            GatherArmsWebClientRequest apiRequest = new GatherArmsWebClientRequest();
            apiRequest.TargetGameObject = gameObject;
            apiRequest.SuccessCallback = "OnGatherRequestSuccess";
            GameClient.GetGameClient().HandleRequest(apiRequest);
        }
    }

    private void OnGatherRequestSuccess(WebClientRequest Req)
    {
        GatherArmsWebClientRequest Request = (GatherArmsWebClientRequest)Req;
        
        // A result of 1 counts as success and refreshes the label; any other code is passed with
        // the request to the error box.
        if (Request.m_Result.Result == 1)
        {
            UpdateHangSellMoney();
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, Request.m_Result.Result);
        }
    }

    private void UpdateWeaponRack()
    {
        // The template is reloaded only when NowWeaponRank differs from the cached m_RackID, which
        // starts at -1.
        if (GameClient.GetGameClient().PlayerInfoData.NowWeaponRank != m_RackID)
        {
            m_RackID = GameClient.GetGameClient().PlayerInfoData.NowWeaponRank;
            m_CurrentWeaponRack = EntityLibrary.TableManager.GetWeaponRackTemplate((uint)m_RackID);
        }
    }

	// Update is called once per frame
	void Update () 
    {
        UpdateWeaponRack();
        ComputeHangSellMoney(true);

        if (DebugShoppingPath)
        {
            DebugShoppingPath = false;
            DoShoppingPath();
        }
        if (m_SprayMoneyCount > 0)
        {
            m_MorelaManager.CreateMoral();
            m_SprayMoneyCount--;
            // With at most 10 coins, the count reaches 1 only once, so the sound plays on the
            // next-to-last coin, and a single coin plays none.
            if (m_SprayMoneyCount % 30 ==1)
            {
                Debug.Log("m_SprayMoneyCount:" + m_SprayMoneyCount);
                SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BTN_CREATE_GOLE);
            }
        }
	}
    private void UpdateHangSellMoney()
    {
        CollectMoneyLable.text = "X " + GameClient.GetGameClient().HangSellMoney.ToString() + "/" + m_CurrentWeaponRack.MoneySave;
    }
    #region 客人走走拿東西付錢的動畫
    /// <summary>
    /// 走個客人上來付錢和拿武
    /// </summary>
    public void DoShoppingPath()
    {
        if (ShopingNpcRoot == null)
        {
            return;
        }
        PlayShoppingAnimation();
    }
    private void OnNpcLoadSuccess()
    {
        _ExecShoppingAnimation();
    }

    private void OnNpcLoadFail()
    {
        Debug.LogError("WeaponRackUI.OnNpcLoadFail ");
        // A failed load still runs the walk, but with the NPC cleared no body is attached, so only
        // the root moves.
        m_ShoppingNpcTemp = null;
        _ExecShoppingAnimation();
    }

    private void PlayShoppingAnimation()
    {
        m_ShoppingNpcTemp = BraveSystem.GetInstance().GetRandomNpc();
        if (m_ShoppingNpcTemp == null)
        {
            Debug.LogError("WeaponRackUI.PlayShoppingAnimation fail, can not get random npc data!");
            return;
        }
        // The NPC is loaded asynchronously, and the loader reports back on this GameObject through
        // the two method names given.
        AssetBundleManager.GetInstance().GetSpriteBraveAssetBundleLoader().DoAsyncLoadGameObject(QuamezoHelper.GetSpriteBraveName(m_ShoppingNpcTemp.ID), gameObject, "OnNpcLoadSuccess", "OnNpcLoadFail", false);
    }

    private void _ExecShoppingAnimation()
    {
        if (ShopingNpcRoot.transform.childCount > 0 && ShopingNpcRoot.transform.GetChild(0) != null)
        {
            Destroy(ShopingNpcRoot.transform.GetChild(0).gameObject);
        }
        if (m_ShoppingNpcTemp != null)
        {
            GameObject TargetEnemyObject = AssetBundleManager.GetInstance().GetSpriteBraveAssetBundleLoader().CreateGameObject(QuamezoHelper.GetSpriteBraveName(m_ShoppingNpcTemp.ID));
            TargetEnemyObject.transform.parent = ShopingNpcRoot.transform;
            TargetEnemyObject.transform.localScale = Vector3.one;
            TargetEnemyObject.transform.localPosition = Vector3.zero;
            TargetEnemyObject.transform.localRotation = Quaternion.identity;
        }

        // The walk starts at the first path point with the inbound facing; iTween moves the root
        // through every point in ShoppingNpcMoveSpeed seconds and then calls OnGotoComplete.
        ShopingNpcRoot.transform.localScale = m_GotoScale;
        ShopingNpcRoot.SetActive(true);
        ShopingNpcRoot.transform.position = ShoppingNpcPath[0].position;
        iTween.MoveTo(ShopingNpcRoot, iTween.Hash("path", ShoppingNpcPath,
                                                    "time", ShoppingNpcMoveSpeed,
                                                    "oncompletetarget", this.gameObject,
                                                    "oncomplete", "OnGotoComplete",
                                                    "easetype", iTween.EaseType.linear));
    }

    private void OnGotoComplete()
    {
        UpdateHangSellMoney();
        Goback();
    }

    private void Goback()
    {
        // The reversed buffer is allocated once and refilled on each walk back, so points A, B, C
        // become C, B, A.
        if (m_GobackPath == null)
        {
            m_GobackPath = new Vector3[ShoppingNpcPath.Length];
        }
        for (int i = 0; i < ShoppingNpcPath.Length; i++)
        {
            m_GobackPath[i] = ShoppingNpcPath[ShoppingNpcPath.Length - 1 - i].transform.position;
        }
        ShopingNpcRoot.transform.localScale = m_GobackScale;
        iTween.MoveTo(ShopingNpcRoot, iTween.Hash("path", m_GobackPath,
                                                    "time", ShoppingNpcMoveSpeed,
                                                    "oncompletetarget", this.gameObject,
                                                    "oncomplete", "OnFallbackComplete",
                                                    "easetype", iTween.EaseType.linear));
    }

    private void OnFallbackComplete()
    {
        ShopingNpcRoot.SetActive(false);
    }
    #endregion
}
