/*
 * Sends a store receipt for server verification and, once the server accepts it, applies the
 * purchase to either the regular shop or the packet shop. A single id argument serves both shops:
 * bIsShopTemplete picks which private field receives it, and the other field is set to 0. The
 * server receives the id, the verification code and the platform as a number, 1 for Google and 2
 * for Apple. When Result is 1, OnSuccess calls SimBuyShopResult or SimBuyPacketShopResult with the
 * stored id. Every Result then goes to the shared handler.
 */
using UnityEngine;

public class PurchasesVerifyWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "PurchasesVerify";
    private int m_nShopID;
    private int m_nPacketShopID;
    private bool m_bIsShopTemplete;

    public APIResult.PurchasesVerify m_Result;

    public enum EType
    {
        EGoogle = 1,
        EApple = 2,
    }

    public PurchasesVerifyWebClientRequest(int nID, string sVerifyCode, PurchasesVerifyWebClientRequest.EType eVerifyType, bool bIsShopTemplete)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_PurchasesVerify;

        if (m_IsShowLog)
        {
            Debug.Log("PurchasesVerify, nID=" + nID);
        }

        if (m_IsShowLog)
        {
            Debug.Log("PurchasesVerify, sVerifyCode=" + sVerifyCode);
        }

        if (m_IsShowLog)
        {
            Debug.Log("PurchasesVerify, eVerifyType=" + eVerifyType);
        }

        if (m_IsShowLog)
        {
            Debug.Log("PurchasesVerify, bIsShopTemplete=" + bIsShopTemplete);
        }

		m_bIsShopTemplete = bIsShopTemplete;
        // For example, nID 12 with bIsShopTemplete true gives m_nShopID 12 and m_nPacketShopID 0.
        // With false, the two values are swapped.
        if (m_bIsShopTemplete)
        {
            m_nShopID = nID;
            m_nPacketShopID = 0;
        }
        else
        {
            m_nShopID = 0;
            m_nPacketShopID = nID;
        }

        // item_id carries nID in both modes, and no parameter tells the server which shop the id
        // belongs to.
        Parameters["item_id"] = nID.ToString();
        Parameters["verify_code"] = sVerifyCode;
        Parameters["verify_type"] = ((int)eVerifyType).ToString();

        if (m_IsShowLog)
        {
            Debug.Log("PurchasesVerify, map, item_id=" + Parameters["item_id"]);
        }

        if (m_IsShowLog)
        {
            Debug.Log("PurchasesVerify, map, verify_code=" + Parameters["verify_code"]);
        }

        if (m_IsShowLog)
        {
            Debug.Log("PurchasesVerify, map, verify_type=" + Parameters["verify_type"]);
        }
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.PurchasesVerify>(Text);

        if(m_Result.Result == 1)
        {
            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "PurchasesVerify, Text:" + Text);
            }

			if (m_bIsShopTemplete)
            {
                GameClient.GetGameClient().SimBuyShopResult((uint)m_nShopID);
            }
            else
            {
                GameClient.GetGameClient().SimBuyPacketShopResult((uint)m_nPacketShopID);
            }
        }
        else
        {
            Debug.LogError("PurchasesVerify, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
