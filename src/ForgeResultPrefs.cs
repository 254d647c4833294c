/*
 * Stores the state of a forge attempt in Unity PlayerPrefs: race, NPC, weapon, materials, morale,
 * attributes, perfection values and friend visit. Setters go through PlayerPrefsHelper, and all
 * state lives in PlayerPrefs rather than in fields, so every instance sees the same data. Getters
 * for the comma-joined array keys decode through QuamezoHelper.Pref when
 * Main.ENABLE_FORGE_PREF_ENCODE is set. ClearResult wipes the attempt but keeps the encode marker
 * and the tutorial flag.
 */
using UnityEngine;
//============================================
//强化成功、死亡的属性记录
//============================================
public class ForgeResultPrefs
{
	public ForgeResultPrefs()
	{

	}

	/// <summary>
	/// Created eagerly; the public constructor still allows more instances, which hold nothing of
	/// their own.
	/// </summary>
	private static ForgeResultPrefs s_Instance = new ForgeResultPrefs();

	public static ForgeResultPrefs GetInstance()
	{
		return s_Instance;
	}

#region 判断是否加密

    public bool IsSaveFileByEncode()
    {
        // Only the key's presence counts; the "1" written by SetIsSaveFileByEncode is never read.
        if (PlayerPrefs.HasKey("IS_ENCODE_FORGE_SAVE_FILE"))
        {
            return true;
        }

        return false;
    }

    public void SetIsSaveFileByEncode()
    {
        PlayerPrefs.SetString("IS_ENCODE_FORGE_SAVE_FILE", "1");
        // Save writes the change out immediately rather than waiting for PlayerPrefs' own flush.
        PlayerPrefs.Save();
    }

    //============================================
    //NPC
    //============================================

    public bool HasNpcResult()
    {
        // A present key is not enough: IDs -1 and 0 both mean no NPC result.
        if (PlayerPrefs.HasKey("FORGE_NPC_ID")
            && GetNpcID() != -1
			&& GetNpcID() != 0)
        {
            return true;
        }

        return false;
    }

    public void ClearResult()
    {
        // FORGE_TRAIN and IS_ENCODE_FORGE_SAVE_FILE are deliberately left untouched here.
        PlayerPrefs.DeleteKey("FORGE_RACE_ID");
        PlayerPrefs.DeleteKey("FORGE_NPC_ID");
        PlayerPrefs.DeleteKey("FORGE_MATERIAL_ARR");
        PlayerPrefs.DeleteKey("FORGE_WEAPON");
        PlayerPrefs.DeleteKey("FORGE_MORALE");
        PlayerPrefs.DeleteKey("FORGE_ATTR");
        PlayerPrefs.DeleteKey("PERFECT_ARRAY");

        PlayerPrefs.DeleteKey("IS_VISIT_FORGE");
        PlayerPrefs.DeleteKey("VISIT_FRIEND_UID");

        PlayerPrefs.Save();
    }
    //NPCID

    public int GetNpcID()
    {
        return PlayerPrefsHelper.GetInt("FORGE_NPC_ID");
    }

    public void SetNpcID(int nValue)
    {
        PlayerPrefsHelper.AddValue("FORGE_NPC_ID", nValue);
    }

    //============================================
    //种族强化
    //============================================

    public bool HasRaceResult()
    {
        // Unlike the NPC check, a race ID of 0 counts as a result; only -1 is rejected.
        if (PlayerPrefs.HasKey("FORGE_RACE_ID")
            && GetRaceID() != -1)
        {
            return true;
        }

        return false;
    }

    public void SetRaceID(int nValue)
    {
        PlayerPrefsHelper.AddValue("FORGE_RACE_ID", nValue);
    }

    public int GetRaceID()
    {
        return PlayerPrefsHelper.GetInt("FORGE_RACE_ID");
    }

    public void SetIsVisit(bool bValue)
    {
        PlayerPrefsHelper.SetBool("IS_VISIT_FORGE", bValue);
    }

    public bool IsVisit()
    {
        return PlayerPrefsHelper.GetBool("IS_VISIT_FORGE");
    }

    public void SetVisitFriendUID(uint unValue)
    {
        PlayerPrefsHelper.SetUint("VISIT_FRIEND_UID", unValue);
    }

    public uint GetVisitFriendUID()
    {
        return PlayerPrefsHelper.GetUint("VISIT_FRIEND_UID");
    }

    //============================================
    //武器锻造
    //============================================

    public int GetWeaponID()
    {
        return PlayerPrefsHelper.GetInt("FORGE_WEAPON");
    }

    public void SetWeaponID(int nValue)
    {
        PlayerPrefsHelper.AddValue("FORGE_WEAPON", nValue);
    }
    //武器锻造

    public string GetMaterialArr()
    {
        // The flag picks whether the stored string is decoded; reading must match how
        // AddArrayString wrote it.
        if (Main.ENABLE_FORGE_PREF_ENCODE)
        {
            return GetMaterialArrByEncode();
        }

        return GetMaterialArrNoEncode();
    }

    private string GetMaterialArrNoEncode()
    {
        // A missing key reads as "" from PlayerPrefs.GetString, so an empty list becomes "0".
        if ("" == PlayerPrefs.GetString("FORGE_MATERIAL_ARR"))
        {
            return "0";
        }

        return PlayerPrefs.GetString("FORGE_MATERIAL_ARR");
    }

    private string GetMaterialArrByEncode()
    {
        string strValue = PlayerPrefs.GetString("FORGE_MATERIAL_ARR");
        string strResult = QuamezoHelper.Pref.DecodeString(strValue);
        // An empty decode result also becomes "0", so callers always get at least one element.
        if ("" == strResult)
        {
            return "0";
        }

        return strResult;
    }

    public void AddMaterialArr(int nValue)
    {
        PlayerPrefsHelper.AddArrayString("FORGE_MATERIAL_ARR", nValue.ToString());
    }

    public int GetMorale()
    {
        return PlayerPrefsHelper.GetInt("FORGE_MORALE");
    }

    public void AddMorale(int nValue)
    {
        PlayerPrefsHelper.AddValue("FORGE_MORALE", nValue);
    }

    public string GetForgeAttr()
    {
        // Unlike GetMaterialArr, an empty value here is returned as an empty string, not "0".
        if (Main.ENABLE_FORGE_PREF_ENCODE)
        {
            string strValue = PlayerPrefs.GetString("FORGE_ATTR");
            string strResult = QuamezoHelper.Pref.DecodeString(strValue);
            return strResult;
        }

        return PlayerPrefs.GetString("FORGE_ATTR");
    }

    public void AddForgeAttr(int nValue)
    {
        PlayerPrefsHelper.AddArrayString("FORGE_ATTR", nValue.ToString());
    }

    public string GetPerfectArray()
    {
        if (Main.ENABLE_FORGE_PREF_ENCODE)
        {
            string strValue = PlayerPrefs.GetString("PERFECT_ARRAY");
            string strResult = QuamezoHelper.Pref.DecodeString(strValue);
            return strResult;
        }

        return PlayerPrefs.GetString("PERFECT_ARRAY");
    }

    public void AddPerfectArray(EForgeResult eValue)
    {
        // The stored value is ForgeFormula's server form of the result, not the enum's own value.
        int nPerfectServerValue = ForgeFormula.TransPerfectToServerValue(eValue);
        PlayerPrefsHelper.AddArrayString("PERFECT_ARRAY", nPerfectServerValue.ToString());
    }

    //从前n个材料合成失败得到的完美度
    public string GetPerfectArrayByForgeFail(string sMaterialArray)
    {
        string result = string.Empty;
        // If the material string yields 3, 0, 5, the result is the server values for MISS, ABORT
        // and MISS joined by commas; the "0" from an empty GetMaterialArr gives one ABORT.
        System.Collections.Generic.List<int> MaterialList = QuamezoHelper.GetTempList<int>(sMaterialArray, ',');
        foreach (int nMaterialID in MaterialList)
        {
            // A comma goes before every entry except the first.
            if (result != string.Empty)
            {
                result += "," ;
            }
            // A material ID of 0 marks an empty slot, recorded as aborted; any other ID counts as
            // a miss.
            if (nMaterialID == 0)
            {
                result += ForgeFormula.TransPerfectToServerValue(EForgeResult.EFR_ABORT);
            }
            else
            {
                result += ForgeFormula.TransPerfectToServerValue(EForgeResult.EFR_MISS);
            }
        }

        return result;
    }
#endregion
    //新手流程标记
    public bool GetForgeTrain()
    {
        // A missing key reads as 0, so the tutorial flag is false until set to 1.
        if (PlayerPrefs.GetInt("FORGE_TRAIN") == 1)
        {
            return true;
        }
        return false;
    }

    public void SetForgeTrain(bool bValue)
    {
        int nValue = (bValue == true) ? 1 : 0;
        PlayerPrefs.SetInt("FORGE_TRAIN", nValue);
        PlayerPrefs.Save();
    }
}
