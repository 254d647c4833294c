using UnityEngine;
using System.Collections.Generic;

using EntityLibrary;

/// <summary>
/// Enhance, reverse and reset ("Initial") rules of the materials.
/// A material's enhance state is the list of upgrade buffs it got, oldest first: its level count
/// is the list length, the star is that count over MaterialTemplate.MaxLv (levels per star) and
/// the level the rest, up to LvToStar stars. Each enhance step n (1-based, counted over all stars)
/// reads MaterialUpgradeConf row n: the costs of that step, the buffs it may give (BuffIDList,
/// "id,id,...") and the buff a gem guarantees (MaximunBuffID). Reverse and reset read the row of
/// the last step done. A buff adds its MaterialUpgradeBuff attribute values to the material.
/// </summary>
public class MaterialManager
{
	public const string LOG_SCOPE = "MaterialManager:";

	// Enhance/reverse/reset are applied here without asking the server (debug only).
	public static bool m_bDebugLocalEnhance = false;

	// [MaterialManager, bool]
	private static bool m_IsShowLog = false;

	private static MaterialManager s_Instance = new MaterialManager();

	// id of the material enhanced last; the material list selects it again
	public uint m_unPrevEnhanceMaterialID = 0;

	// material id -> buff ids got by enhancing, oldest first
	private Dictionary<uint, List<uint>> m_EnhanceBuffMap = new Dictionary<uint, List<uint>>();

	// MaterialUpgradeConf id -> buff ids one enhance step may give
	private Dictionary<uint, List<uint>> m_PredictEnhanceBuffMap = new Dictionary<uint, List<uint>>();
	// MaterialUpgradeConf id -> lowest / highest gain of each attribute (EForgeQualityType) over those buffs
	private Dictionary<uint, int[]> m_PredictMinAttribMap = new Dictionary<uint, int[]>();
	private Dictionary<uint, int[]> m_PredictMaxAttribMap = new Dictionary<uint, int[]>();

	public static MaterialManager Instance
	{
		get
		{
			return s_Instance;
		}
	}

	// ============================================
	// Tables
	// ============================================

	/// <summary>
	/// Builds the buffs each enhance step may give, and their attribute range, from
	/// MaterialUpgradeConf and MaterialUpgradeBuff; run after the tables load.
	/// </summary>
	public void InitPredictEnhanceBuffMap()
	{
		string sScopeName = LOG_SCOPE + "InitPredictEnhanceBuffMap:";

		m_PredictEnhanceBuffMap.Clear();
		m_PredictMinAttribMap.Clear();
		m_PredictMaxAttribMap.Clear();

		foreach (KeyValuePair<Peldevio.TableKey, MaterialUpgradeConf> conf in TableManager.GetMaterialUpgradeConfTable().m_Container)
		{
			List<uint> buffList = ParseBuffList(conf.Value.BuffIDList);
			int[] nMin = new int[(int)EForgeQualityType.EFQT_MAX];
			int[] nMax = new int[(int)EForgeQualityType.EFQT_MAX];
			for (int i = 0; i < buffList.Count; ++i)
			{
				MaterialUpgradeBuff buff = TableManager.GetMaterialUpgradeBuff(buffList[i]);
				if (buff == null)
				{
					Debug.LogError(sScopeName + "buff is null, conf=" + conf.Value.ID + ", buff=" + buffList[i]);
					continue;
				}

				for (int t = 0; t < (int)EForgeQualityType.EFQT_MAX; ++t)
				{
					int nValue = GetBuffAttrib(buff, (EForgeQualityType)t);
					if (i == 0 || nValue < nMin[t])
					{
						nMin[t] = nValue;
					}
					if (i == 0 || nValue > nMax[t])
					{
						nMax[t] = nValue;
					}
				}
			}

			m_PredictEnhanceBuffMap[conf.Value.ID] = buffList;
			m_PredictMinAttribMap[conf.Value.ID] = nMin;
			m_PredictMaxAttribMap[conf.Value.ID] = nMax;
		}

		if (m_IsShowLog)
		{
			Debug.Log(sScopeName + "count=" + m_PredictEnhanceBuffMap.Count);
		}
	}

	/// <summary>
	/// Rebuilds every material's enhance state from PlayerInfo.MaterialUpgrade.
	/// </summary>
	public void GetMaterialUpgradeList()
	{
		m_EnhanceBuffMap.Clear();

		APIResult.MaterialUpgrade[] upgradeArray = GameClient.GetGameClient().PlayerInfoData.MaterialUpgrade;
		if (upgradeArray == null)
		{
			return;
		}

		foreach (APIResult.MaterialUpgrade upgrade in upgradeArray)
		{
			if (upgrade == null)
			{
				continue;
			}
			m_EnhanceBuffMap[(uint)upgrade.Id] = ParseBuffList(upgrade.BuffList);
		}
	}

	private static List<uint> ParseBuffList(string sBuffList)
	{
		List<uint> buffList = new List<uint>();
		if (string.IsNullOrEmpty(sBuffList))
		{
			return buffList;
		}

		string[] sArray = sBuffList.Split(',');
		for (int i = 0; i < sArray.Length; ++i)
		{
			uint unBuffID = 0;
			if (uint.TryParse(sArray[i], out unBuffID) && unBuffID != 0)
			{
				buffList.Add(unBuffID);
			}
		}
		return buffList;
	}

	private static int GetBuffAttrib(MaterialUpgradeBuff buff, EForgeQualityType type)
	{
		switch (type)
		{
			case EForgeQualityType.EFQT_HARDNESS:		return (int)buff.Hardness;
			case EForgeQualityType.EFQT_KEEN:			return (int)buff.Keen;
			case EForgeQualityType.EFQT_DESTRUCTIVE:	return (int)buff.Destructive;
			case EForgeQualityType.EFQT_MAG:			return (int)buff.Mag;
			case EForgeQualityType.EFQT_GOOD:			return (int)buff.Good;
			case EForgeQualityType.EFQT_EVIL:			return (int)buff.Evil;
			case EForgeQualityType.EFQT_LUXURY:			return (int)buff.Luxury;
			case EForgeQualityType.EFQT_LEGENDRY:		return (int)buff.Legendry;
		}
		return 0;
	}

	// ============================================
	// Level, star
	// ============================================

	/// <summary>
	/// Enhance steps done on the material, over all stars.
	/// </summary>
	private int GetEnhanceCount(uint unID)
	{
		List<uint> buffList = null;
		if (!m_EnhanceBuffMap.TryGetValue(unID, out buffList))
		{
			return 0;
		}
		return buffList.Count;
	}

	public int GetMaterialStar(uint unID)
	{
		int nMaxLv = GetMaterialMaxLv(unID);
		if (nMaxLv <= 0)
		{
			return 0;
		}
		return GetEnhanceCount(unID) / nMaxLv;
	}

	public int GetMaterialLv(uint unID)
	{
		int nMaxLv = GetMaterialMaxLv(unID);
		if (nMaxLv <= 0)
		{
			return 0;
		}
		return GetEnhanceCount(unID) % nMaxLv;
	}

	/// <summary>
	/// Levels of one star (MaterialTemplate.MaxLv); 0 if the material is unknown.
	/// </summary>
	public static int GetMaterialMaxLv(uint unID)
	{
		MaterialTemplate materialTemplate = TableManager.GetMaterialTemplate(unID);
		if (materialTemplate == null)
		{
			return 0;
		}
		return (int)materialTemplate.MaxLv;
	}

	private static int GetMaterialMaxStar(uint unID)
	{
		MaterialTemplate materialTemplate = TableManager.GetMaterialTemplate(unID);
		if (materialTemplate == null)
		{
			return 0;
		}
		return (int)materialTemplate.LvToStar;
	}

	// e.g. "3/10"
	public static string GetMaterialLvString(uint unID)
	{
		return MaterialManager.Instance.GetMaterialLv(unID).ToString() + GetMaterialMaxLvString(unID);
	}

	// e.g. "/10"
	public static string GetMaterialMaxLvString(uint unID)
	{
		return "/" + GetMaterialMaxLv(unID);
	}

	// Icon frame by star, e.g. "IconMaterialBG_02"
	public static string GetMaterialIconBGName(int nMaterialID)
	{
		return string.Format("IconMaterialBG_{0:00}", MaterialManager.Instance.GetMaterialStar((uint)nMaterialID));
	}

	/// <summary>
	/// A material can be enhanced when it has levels and stars to go through.
	/// </summary>
	public static bool IsEnableEnhance(uint unID)
	{
		return GetMaterialMaxLv(unID) > 0 && GetMaterialMaxStar(unID) > 0;
	}

	/// <summary>
	/// All stars reached (a material that cannot be enhanced counts as at max).
	/// </summary>
	public static bool IsEnhanceMax(uint unID)
	{
		if (!IsEnableEnhance(unID))
		{
			return true;
		}
		return MaterialManager.Instance.GetEnhanceCount(unID) >= GetMaterialMaxLv(unID) * GetMaterialMaxStar(unID);
	}

	/// <summary>
	/// Enhanced at least once, so there is a step to reverse.
	/// </summary>
	public static bool IsEnhanced(uint unID)
	{
		return MaterialManager.Instance.GetEnhanceCount(unID) > 0;
	}

	private static bool IsMaterialLock(uint unID)
	{
		return GameClient.GetGameClient().GetMaterialCount((int)unID) == (int)ConstAmount.ConstNegativeTwo;
	}

	// ============================================
	// Attributes
	// ============================================

	public static string GetMaterialAttribIconName(EForgeQualityType type)
	{
		string sAttrPic = string.Empty;
		string sAttrNamePic = string.Empty;
		QuamezoHelper.GetWeaponAttrPic((EWeaponAttrType)((int)type + 1), out sAttrPic, out sAttrNamePic);
		return sAttrPic;
	}

	public static string GetMaterialAttribName(EForgeQualityType type)
	{
		string sKey = string.Empty;
		QuamezoHelper.GetWeaponAttrStringTableKey((EWeaponAttrType)((int)type + 1), out sKey);
		return StringTranslator.GetText(sKey);
	}

	/// <summary>
	/// The material's own attribute value from MaterialTemplate.
	/// </summary>
	public static int GetMaterialAttribForTable(uint unID, EForgeQualityType type)
	{
		MaterialTemplate materialTemplate = TableManager.GetMaterialTemplate(unID);
		if (materialTemplate == null)
		{
			return 0;
		}

		switch (type)
		{
			case EForgeQualityType.EFQT_HARDNESS:		return (int)materialTemplate.Hardness;
			case EForgeQualityType.EFQT_KEEN:			return (int)materialTemplate.Keen;
			case EForgeQualityType.EFQT_DESTRUCTIVE:	return (int)materialTemplate.Destructive;
			case EForgeQualityType.EFQT_MAG:			return (int)materialTemplate.Mag;
			case EForgeQualityType.EFQT_GOOD:			return (int)materialTemplate.Good;
			case EForgeQualityType.EFQT_EVIL:			return (int)materialTemplate.Evil;
			case EForgeQualityType.EFQT_LUXURY:			return (int)materialTemplate.Luxury;
			case EForgeQualityType.EFQT_LEGENDRY:		return (int)materialTemplate.Legendry;
		}
		return 0;
	}

	/// <summary>
	/// What enhancing added to the attribute: the sum of the material's buffs.
	/// </summary>
	public int GetMaterialAttribForDynamic(uint unID, EForgeQualityType type)
	{
		List<uint> buffList = null;
		if (!m_EnhanceBuffMap.TryGetValue(unID, out buffList))
		{
			return 0;
		}

		int nValue = 0;
		for (int i = 0; i < buffList.Count; ++i)
		{
			MaterialUpgradeBuff buff = TableManager.GetMaterialUpgradeBuff(buffList[i]);
			if (buff != null)
			{
				nValue += GetBuffAttrib(buff, type);
			}
		}
		return nValue;
	}

	/// <summary>
	/// Change of the attribute if the last enhance is reversed: minus what its buff gave.
	/// </summary>
	public int GetMaterialAttribForReverse(uint unID, EForgeQualityType type)
	{
		List<uint> buffList = null;
		if (!m_EnhanceBuffMap.TryGetValue(unID, out buffList) || buffList.Count == 0)
		{
			return 0;
		}

		MaterialUpgradeBuff buff = TableManager.GetMaterialUpgradeBuff(buffList[buffList.Count - 1]);
		if (buff == null)
		{
			return 0;
		}
		return -GetBuffAttrib(buff, type);
	}

	/// <summary>
	/// Lowest (bMin) or highest gain of the attribute the next enhance can give; 0 at max.
	/// </summary>
	public static int GetMaterialAttribForEnhance(uint unID, EForgeQualityType type, bool bMin)
	{
		if (IsEnhanceMax(unID))
		{
			return 0;
		}

		uint unConfID = (uint)(MaterialManager.Instance.GetEnhanceCount(unID) + 1);
		int[] nValues = null;
		Dictionary<uint, int[]> map = bMin ? MaterialManager.Instance.m_PredictMinAttribMap : MaterialManager.Instance.m_PredictMaxAttribMap;
		if (!map.TryGetValue(unConfID, out nValues))
		{
			return 0;
		}
		return nValues[(int)type];
	}

	/// <summary>
	/// Number of attributes the buff raises, the grade of an enhance result; -1 if the buff is
	/// unknown.
	/// </summary>
	public static int GetBuffMaxAttrib(uint unBuffID)
	{
		MaterialUpgradeBuff buff = TableManager.GetMaterialUpgradeBuff(unBuffID);
		if (buff == null)
		{
			return -1;
		}

		int nCount = 0;
		for (int t = 0; t < (int)EForgeQualityType.EFQT_MAX; ++t)
		{
			if (GetBuffAttrib(buff, (EForgeQualityType)t) > 0)
			{
				++nCount;
			}
		}
		return nCount;
	}

	// ============================================
	// Costs
	// ============================================

	// The row of the next enhance step.
	private static MaterialUpgradeConf GetEnhanceConf(uint unID)
	{
		return TableManager.GetMaterialUpgradeConf((uint)(MaterialManager.Instance.GetEnhanceCount(unID) + 1));
	}

	// The row of the last enhance step done.
	private static MaterialUpgradeConf GetLastEnhanceConf(uint unID)
	{
		int nCount = MaterialManager.Instance.GetEnhanceCount(unID);
		if (nCount <= 0)
		{
			return null;
		}
		return TableManager.GetMaterialUpgradeConf((uint)nCount);
	}

	/// <summary>
	/// Cost slot 0 and 1 of the next enhance, slot 2 the gem that guarantees the best buff; false
	/// when the material is at max or the slot has no cost line.
	/// </summary>
	public static bool GetMaterialEnhanceCost(uint unID, int nSlotID, out uint unPayItemID, out uint unPayCount)
	{
		unPayItemID = 0;
		unPayCount = 0;

		if (IsEnhanceMax(unID))
		{
			return false;
		}

		MaterialUpgradeConf conf = GetEnhanceConf(unID);
		if (conf == null)
		{
			return false;
		}

		switch (nSlotID)
		{
			case 0:
				unPayItemID = conf.CostItemID1;
				unPayCount = conf.CostItemCount1;
				return true;
			case 1:
				unPayItemID = conf.CostItemID2;
				unPayCount = conf.CostItemCount2;
				return true;
			case 2:
				unPayItemID = conf.MaximunItemID;
				unPayCount = conf.MaximunItemCount;
				return true;
		}
		return false;
	}

	/// <summary>
	/// Reverse has one cost line (slot 0), from the row of the step it takes back.
	/// </summary>
	public static bool GetMaterialReverseCost(uint unID, int nSlotID, out uint unPayItemID, out uint unPayCount)
	{
		unPayItemID = 0;
		unPayCount = 0;

		MaterialUpgradeConf conf = GetLastEnhanceConf(unID);
		if (conf == null || nSlotID != 0)
		{
			return false;
		}

		unPayItemID = conf.ReverseCostItemID1;
		unPayCount = conf.ReverseCostItemCount1;
		return true;
	}

	/// <summary>
	/// Reset has one cost line (slot 0), from the row of the last step done.
	/// </summary>
	public static bool GetMaterialInitialCost(uint unID, int nSlotID, out uint unPayItemID, out uint unPayCount)
	{
		unPayItemID = 0;
		unPayCount = 0;

		MaterialUpgradeConf conf = GetLastEnhanceConf(unID);
		if (conf == null || nSlotID != 0)
		{
			return false;
		}

		unPayItemID = conf.InitialCostItemID1;
		unPayCount = conf.InitialCostItemCount1;
		return true;
	}

	private static bool IsPayEnough(uint unPayItemID, uint unPayCount)
	{
		if (unPayItemID == 0)
		{
			return true;
		}
		return GameClient.GetGameClient().FindItemCountByItemID(unPayItemID) >= unPayCount;
	}

	private static void Pay(uint unPayItemID, uint unPayCount)
	{
		if (unPayItemID == 0 || unPayCount == 0)
		{
			return;
		}
		GameClient.GetGameClient().ReduceItemByItemID(unPayItemID, (int)unPayCount);
	}

	// ============================================
	// Checks
	// ============================================

	public static ECheckMaterialEnhanceResult CheckEnhance(uint unID, bool bUseGem)
	{
		if (TableManager.GetMaterialTemplate(unID) == null || !IsEnableEnhance(unID))
		{
			return ECheckMaterialEnhanceResult.ECMER_Disable;
		}

		if (IsMaterialLock(unID))
		{
			return ECheckMaterialEnhanceResult.ECMER_Lock;
		}

		if (IsEnhanceMax(unID))
		{
			return ECheckMaterialEnhanceResult.ECMER_ReachMax;
		}

		MaterialUpgradeConf conf = GetEnhanceConf(unID);
		if (conf == null)
		{
			return ECheckMaterialEnhanceResult.ECMER_FatelFail;
		}

		if (!IsPayEnough(conf.CostItemID1, conf.CostItemCount1) || !IsPayEnough(conf.CostItemID2, conf.CostItemCount2))
		{
			return ECheckMaterialEnhanceResult.ECMER_PayNotEnough;
		}

		if (bUseGem && !IsPayEnough(conf.MaximunItemID, conf.MaximunItemCount))
		{
			return ECheckMaterialEnhanceResult.ECMER_PayNotEnough;
		}

		return ECheckMaterialEnhanceResult.ECMER_Success;
	}

	public static ECheckMaterialReverseResult CheckReverse(uint unID)
	{
		if (TableManager.GetMaterialTemplate(unID) == null)
		{
			return ECheckMaterialReverseResult.ECMRR_Disable;
		}

		if (IsMaterialLock(unID))
		{
			return ECheckMaterialReverseResult.ECMRR_Lock;
		}

		if (!IsEnhanced(unID))
		{
			return ECheckMaterialReverseResult.ECMRR_NoData;
		}

		MaterialUpgradeConf conf = GetLastEnhanceConf(unID);
		if (conf == null)
		{
			return ECheckMaterialReverseResult.ECMRR_FatelFail;
		}

		if (!IsPayEnough(conf.ReverseCostItemID1, conf.ReverseCostItemCount1))
		{
			return ECheckMaterialReverseResult.ECMRR_PayNotEnough;
		}

		return ECheckMaterialReverseResult.ECMRR_Success;
	}

	public static ECheckMaterialInitialResult CheckInitial(uint unID)
	{
		if (TableManager.GetMaterialTemplate(unID) == null)
		{
			return ECheckMaterialInitialResult.ECMIR_Disable;
		}

		if (IsMaterialLock(unID))
		{
			return ECheckMaterialInitialResult.ECMIR_Lock;
		}

		if (!IsEnhanced(unID))
		{
			return ECheckMaterialInitialResult.ECMIR_NoData;
		}

		MaterialUpgradeConf conf = GetLastEnhanceConf(unID);
		if (conf == null)
		{
			return ECheckMaterialInitialResult.ECMIR_FatelFail;
		}

		if (!IsPayEnough(conf.InitialCostItemID1, conf.InitialCostItemCount1))
		{
			return ECheckMaterialInitialResult.ECMIR_PayNotEnough;
		}

		return ECheckMaterialInitialResult.ECMIR_Success;
	}

	// ============================================
	// Apply
	// ============================================

	/// <summary>
	/// One enhance step: pays its cost (and the gem with bUseGem) and adds the buff. Buff id 0 (the
	/// local path) takes the gem's buff with bUseGem, otherwise one of the step's buffs at random.
	/// </summary>
	public void DoEnhanace(uint unID, bool bUseGem, uint unBuffID)
	{
		string sScopeName = LOG_SCOPE + "DoEnhanace:";

		MaterialUpgradeConf conf = GetEnhanceConf(unID);
		if (conf == null)
		{
			Debug.LogError(sScopeName + "conf is null, id=" + unID);
			return;
		}

		if (unBuffID == 0)
		{
			List<uint> buffList = null;
			if (bUseGem)
			{
				unBuffID = conf.MaximunBuffID;
			}
			else if (m_PredictEnhanceBuffMap.TryGetValue(conf.ID, out buffList) && buffList.Count > 0)
			{
				unBuffID = buffList[Random.Range(0, buffList.Count)];
			}
		}

		Pay(conf.CostItemID1, conf.CostItemCount1);
		Pay(conf.CostItemID2, conf.CostItemCount2);
		if (bUseGem)
		{
			Pay(conf.MaximunItemID, conf.MaximunItemCount);
		}

		List<uint> enhanceList = null;
		if (!m_EnhanceBuffMap.TryGetValue(unID, out enhanceList))
		{
			enhanceList = new List<uint>();
			m_EnhanceBuffMap[unID] = enhanceList;
		}
		enhanceList.Add(unBuffID);

		if (m_IsShowLog)
		{
			Debug.Log(sScopeName + "id=" + unID + ", buff=" + unBuffID + ", star=" + GetMaterialStar(unID) + ", lv=" + GetMaterialLv(unID));
		}
	}

	/// <summary>
	/// Takes back the last enhance step and pays the reverse cost.
	/// </summary>
	public void DoReverse(uint unID)
	{
		string sScopeName = LOG_SCOPE + "DoReverse:";

		List<uint> enhanceList = null;
		if (!m_EnhanceBuffMap.TryGetValue(unID, out enhanceList) || enhanceList.Count == 0)
		{
			Debug.LogError(sScopeName + "not enhanced, id=" + unID);
			return;
		}

		MaterialUpgradeConf conf = GetLastEnhanceConf(unID);
		if (conf != null)
		{
			Pay(conf.ReverseCostItemID1, conf.ReverseCostItemCount1);
		}

		enhanceList.RemoveAt(enhanceList.Count - 1);
	}

	/// <summary>
	/// Takes back every enhance step and pays the reset cost.
	/// </summary>
	public void DoInitial(uint unID)
	{
		string sScopeName = LOG_SCOPE + "DoInitial:";

		List<uint> enhanceList = null;
		if (!m_EnhanceBuffMap.TryGetValue(unID, out enhanceList) || enhanceList.Count == 0)
		{
			Debug.LogError(sScopeName + "not enhanced, id=" + unID);
			return;
		}

		MaterialUpgradeConf conf = GetLastEnhanceConf(unID);
		if (conf != null)
		{
			Pay(conf.InitialCostItemID1, conf.InitialCostItemCount1);
		}

		enhanceList.Clear();
	}
}
