/*
 * Builds the material buy, sell, strengthen, reverse and initial requests and, when a reply
 * arrives, applies the server's outcome to local client state. Each constructor records the
 * function name and request type and fills Parameters. Each OnSuccess parses the reply JSON,
 * treats Result 1 as success, and in its normal path passes the result code to Main's
 * HandleCommonResult. Only the buy and sell handlers change GameClient inventory; the strengthen,
 * reverse and initial handlers only log and keep the parsed reply.
 */
using UnityEngine;
using Hashtable = System.Collections.Hashtable;

public class MaterialBuyWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "MaterialBuy";

    /// <summary>
    /// The ID and count are kept so OnSuccess can repeat the purchase locally once the server
    /// confirms it. The server receives the same two values as item_id and num.
    /// </summary>
    private int m_MaterialTemplateID = 0;
    private int m_MaterialTemplateCount = 1;

    public APIResult.MaterialBuy m_Result = null;

    public MaterialBuyWebClientRequest(int MaterialTemplateID, int num)
    {
        m_MaterialTemplateID = MaterialTemplateID;
        m_MaterialTemplateCount = num;

        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_MaterialBuy;

        Parameters["item_id"] = MaterialTemplateID.ToString();        
        Parameters["num"] = num.ToString();
    }

    public override void OnSuccess(string Text)
    {
        // Result 1 means the server accepted the purchase. Any other code leaves local inventory
        // as it was and logs the reply as an error.
        m_Result = JsonHelper.DeserializeObject<APIResult.MaterialBuy>(Text);
        if( m_Result.Result == 1 )
        {
            if (ClientRequest.m_IsShowLog) Debug.Log(StringFunction.Time + "MaterialBuy, Text:" + Text);

            EntityLibrary.MaterialTemplate material = EntityLibrary.TableManager.GetMaterialTemplate((uint)m_MaterialTemplateID);
            // A missing template returns here, before HandleCommonResult runs. Neither the
            // currency nor the material count is changed, and the common result handling is
            // skipped.
            if( material == null )
            {
                Debug.LogError("MaterialBuy_MaterialTable is null, id=" + m_MaterialTemplateID);
                return;
            }

            // The price is per unit. With a price of 50 and a count of 3, 150 of the currency item
            // named by the template's CostIdx is removed, and then the 3 materials are added.
            int price = WeaponSystem.CalcMaterialBuyPriceByMinus((uint)m_MaterialTemplateID);

            GameClient.GetGameClient().ReduceItemByItemID(material.CostIdx, price * m_MaterialTemplateCount);

            GameClient.GetGameClient().AddMaterialCount(m_MaterialTemplateID, m_MaterialTemplateCount);
        }
        else
        {
            Debug.LogError("MaterialBuy, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}

public class MaterialSellWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "MaterialSell";

    private int m_MaterialTemplateID = 0;
    private int m_MaterialTemplateCount = 1;
    public APIResult.MaterialSell m_Result = null;

    public MaterialSellWebClientRequest(int MaterialTemplateID, int MaterialTemplateCount)
    {
        m_MaterialTemplateID = MaterialTemplateID;
        m_MaterialTemplateCount = MaterialTemplateCount;

        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_MaterialSell;

        Parameters["item_id"] = MaterialTemplateID.ToString();
        Parameters["num"] = MaterialTemplateCount.ToString();
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.MaterialSell>(Text);
        if (m_Result.Result == 1)
        {
            if (ClientRequest.m_IsShowLog) Debug.Log(StringFunction.Time + "MaterialSell, Text:" + Text);

            // Applies the sale locally. With a SellPrice of 20 and a count of 4, four materials
            // are removed and 80 coins are added.
            GameClient.GetGameClient().ReduceMaterialCount(m_MaterialTemplateID, m_MaterialTemplateCount);

            EntityLibrary.MaterialTemplate material = EntityLibrary.TableManager.GetMaterialTemplate((uint)m_MaterialTemplateID);

            GameClient.GetGameClient().AddItemByItemID((uint)EItemID.EIID_COIN, (int)material.SellPrice * m_MaterialTemplateCount);
        }
        else
        {
            Debug.LogError("MaterialSell, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }

}


public class MaterialStrengthenWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "MaterialStrengthen";

    private int m_nID = 0;
    public bool m_bUseGem = false;

    public APIResult.MaterialStrengthen m_Result = null;

    public MaterialStrengthenWebClientRequest(uint unID, bool bUseGem)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_MaterialUpgrade;

        m_nID = (int)unID;
        m_bUseGem = bUseGem;

        Parameters["item_id"] = m_nID.ToString();

        // ensure_max carries the gem choice as the number that NumberFunction.ToInt returns for
        // the flag.
        int nUseGem = NumberFunction.ToInt(m_bUseGem);
        Parameters["ensure_max"] = nUseGem.ToString();
    }

    public override void OnSuccess(string Text)
    {
        // Success changes no local state here. The parsed reply stays in the public m_Result
        // field, and the gem choice stays in m_bUseGem.
        m_Result = JsonHelper.DeserializeObject<APIResult.MaterialStrengthen>(Text);
        if (m_Result.Result == 1)
        {
            if (ClientRequest.m_IsShowLog) Debug.Log(StringFunction.Time + "MaterialStrengthen, Text:" + Text);
        }
        else
        {
            Debug.LogError("MaterialStrengthen, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }

}


public class MaterialReverseWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "MaterialReverse";

    private int m_nID = 0;

    public APIResult.MaterialReverse m_Result = null;

    public MaterialReverseWebClientRequest(uint unID)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_MaterialReverse;

        m_nID = (int)unID;

        Parameters["item_id"] = m_nID.ToString();
    }

    public override void OnSuccess(string Text)
    {
        // As with strengthen, success only logs, and the reply is left in m_Result.
        m_Result = JsonHelper.DeserializeObject<APIResult.MaterialReverse>(Text);
        if (m_Result.Result == 1)
        {
            if (ClientRequest.m_IsShowLog) Debug.Log(StringFunction.Time + "MaterialReverse, Text:" + Text);
        }
        else
        {
            Debug.LogError("MaterialReverse, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}

public class MaterialInitialWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "MaterialInitial";

    private int m_nID = 0;

    public APIResult.MaterialInitial m_Result = null;

    public MaterialInitialWebClientRequest(uint unID)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_MaterialInitial;

        m_nID = (int)unID;

        Parameters["item_id"] = m_nID.ToString();
    }

    public override void OnSuccess(string Text)
    {
        // Success only logs. The reply is kept in m_Result and no local material data is touched.
        m_Result = JsonHelper.DeserializeObject<APIResult.MaterialInitial>(Text);
        if (m_Result.Result == 1)
        {
            if (ClientRequest.m_IsShowLog) Debug.Log(StringFunction.Time + "MaterialInitial, Text:" + Text);
        }
        else
        {
            Debug.LogError("MaterialInitial, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }

}
