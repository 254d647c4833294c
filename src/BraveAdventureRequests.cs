/*
 * Carries data between the adventure screens. AdvRewardUIRequest bundles a callback target and
 * function name with one adventure's type, index, NPC, bonus flag and reward items.
 * BraveAdventureItemTemplateRequest holds either the player's own adventure record or a friend's,
 * chosen by AdvType. Its constructor sets m_IsCheckGameObjectSuccess only when the record matching
 * that type is present, and GetBraveIndex reads Idx from that same record.
 */
using System;
using System.Collections;


using EntityLibrary;

using UnityEngine;


public class AdvRewardUIRequest
{
    /// <summary>
    /// The callback target and method name; the name is a plain string, so a renamed method is not
    /// caught at compile time.
    /// </summary>
    public UnityEngine.GameObject m_CallBackObj;
    public System.String m_CallBackFunction;
    //----------------------------奇遇信息-------
    public EAdvType m_AdvType;
    public int m_AdvIdx;
    public int m_NPCID;
    public System.Boolean m_bBonus;
    /// <summary>
    /// Created along with the request, so it starts empty rather than null.
    /// </summary>
    public System.Collections.ArrayList m_ItemList = new System.Collections.ArrayList();

}
//===============================item請求資料=============================
public class BraveAdventureItemTemplateRequest
{
    public EAdvType AdvType = EAdvType.EAT_MY_BRAVE_ADV;
    public APIResult.MyBraveAdv MyBraveAdvData; //AdvType == EAT_MY_BRAVE_ADV, 
    public APIResult.FriBraveAdv FriBraveAdvData;  //AdvType == EAT_FIR_BRAVE_ADV, 
    public Boolean m_IsCheckGameObjectSuccess;  //物件生成後,檢查和Request資料是否一致
    public BraveAdventureItemTemplateRequest(EAdvType F_EAdvType, APIResult.MyBraveAdv F_MyBraveAdv, APIResult.FriBraveAdv F_FriBraveAdvData)
    {
        AdvType = F_EAdvType;
        // A type other than the two brave kinds stores no record and leaves the flag at its
        // default of false.
        if (AdvType == EAdvType.EAT_MY_BRAVE_ADV)
        {
            if (F_MyBraveAdv == null)
            {
                UnityEngine.Debug.LogError("F_MyBraveAdv == null");
                m_IsCheckGameObjectSuccess = false;
                return;
            }
            MyBraveAdvData = F_MyBraveAdv;
            m_IsCheckGameObjectSuccess = true;
        }
        else if (AdvType == EAdvType.EAT_FIR_BRAVE_ADV)
        {
            if (F_FriBraveAdvData == null)
            {
                UnityEngine.Debug.LogError("F_FriBraveAdvData == null");
                m_IsCheckGameObjectSuccess = false;
                return;
            }
            FriBraveAdvData = F_FriBraveAdvData;
            m_IsCheckGameObjectSuccess = true;
        }
    }

    public int GetBraveIndex()
    {
        // -1 is the result whenever the record for the current type is missing. For example, a
        // friend type whose FriBraveAdvData.Idx is 7 gives 7, and a null record gives -1.
        int _BraveItemIdx = -1;
        if (AdvType == EAdvType.EAT_MY_BRAVE_ADV)
        {
            if (MyBraveAdvData == null)
            {
                UnityEngine.Debug.LogError("MyBraveAdvData == null");
                return _BraveItemIdx;
            }
            _BraveItemIdx = MyBraveAdvData.Idx;
        }
        else
        {
            // This branch runs for every type except EAT_MY_BRAVE_ADV, not only for the friend
            // type.
            if (FriBraveAdvData == null)
            {
                UnityEngine.Debug.LogError("FriBraveAdvData == null");
                return _BraveItemIdx;
            }
            _BraveItemIdx = FriBraveAdvData.Idx;
        }
        return _BraveItemIdx;
    }

}
