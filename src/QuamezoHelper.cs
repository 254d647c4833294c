/*
 * Static helpers that derive display strings and values from the client's tables and player data.
 * Card stats treat levels as one running count across LvTypes: GetLvOfLowerTypes adds the MaxLv of
 * each lower type, and the weapon bonus is a percentage of those base stats. Table keys are built
 * as type times a base plus level or star, and GetLvTypeAndCardLv splits them back. Times cross
 * between local DateTime values and Unix seconds through one UTC epoch. Back-key routing goes from
 * each UI's Update through IsUIAcceptVirtualBackBtn to the current stage, which can rank its UIs
 * with IsTopUIOfStageByVBack.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using EntityLibrary;

/// <summary>
/// Shared helpers of the game: asset names of atlases, sprites, sounds and music; card and brave
/// texts and fight values from the tables; server Unix time; error texts; item checks that show
/// their own message; random picks; and the back-key routing of the UIs. The asset names follow
/// one rule each, so the content must use the same names.
/// </summary>
public static partial class QuamezoHelper
{
	private const string LOG_SCOPE = "QuamezoHelper:";
	/// <summary>
	/// When false, the item check and FB result logs are skipped.
	/// </summary>
	private static bool m_IsShowLog = false;

	// CardLVExpTemplate 的 key = 層級 * 1000 + 等級
	private const int CARD_LV_EXP_KEY_BASE = 1000;
	// LVTypeStarValTemplate 的 key = 層級 * 100 + 星數, CardBreakthroughTemplate 的 key = 層級 * 100 + 層級
	private const int LV_TYPE_KEY_BASE = 100;

	/// <summary>
	/// Every conversion in both directions counts seconds from this UTC epoch.
	/// </summary>
	private static readonly DateTime m_UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	#region 資源名稱
	// 卡片圖集, i 從 0 開始試, 名稱帶三位數字, 例如 CardBraveAtlas_001
	public static string GetCardBraveAtlasString(int i)
	{
		// "000" sets a minimum width, not a maximum: 7 gives "007", while 1234 stays "1234".
		return "CardBraveAtlas_" + i.ToString("000");
	}

	// 頭像圖集
	public static string GetIconBraveAtlasString(int i)
	{
		return "IconBraveAtlas_" + i.ToString("000");
	}

	// 卡片圖, 0 是鎖住時的圖
	public static string GetCardBraveName(uint BraveID)
	{
		return "CardBrave_" + BraveID.ToString("000");
	}

	// 頭像圖
	public static string GetIconBraveName(uint BraveID)
	{
		return "IconBrave_" + BraveID.ToString("000");
	}

	// 小卡圖, 0 是沒有圖時用的
	public static string GetSmallCardBraveName(uint CardID)
	{
		return "SmallCardBrave_" + CardID.ToString("000");
	}

	// 半身卡圖
	public static string GetHalfCardBraveName(uint CardID)
	{
		return "HalfCardBrave_" + CardID.ToString("000");
	}

	// 立繪 prefab
	public static string GetImgBraveName(uint BraveID)
	{
		return "ImgBrave_" + BraveID.ToString("000");
	}

	// 走路勇者 prefab
	public static string GetSpriteBraveName(uint BraveID)
	{
		return "SpriteBrave_" + BraveID.ToString("000");
	}

	// 城鎮背景圖, 依玩家等級
	public static string GetTownPicName(int Lv)
	{
		LevelTemplate _LevelTemplate = TableManager.GetLevelTemplate((uint)Lv);
		if (_LevelTemplate == null)
		{
			Debug.LogError(LOG_SCOPE + "GetTownPicName: LevelTemplate is null, Lv=" + Lv);
			// An empty name comes back instead of null, so callers get a usable string even when
			// the level has no row.
			return string.Empty;
		}
		return _LevelTemplate.Background;
	}

	public static string GetSoundFileName(ESoundType SoundType)
	{
		// The enum member's name is the file name, so renaming a member changes which asset is
		// loaded.
		return SoundType.ToString();
	}

	public static string GetMusicFileName(EMusicType MusicType)
	{
		return MusicType.ToString();
	}

	// 物品圖 (ArenaDataBridge 已有)
	public static string GetItemSpriteName(uint ItemID) { return ArenaDataBridge.GetInstance().GetItemSpriteName(ItemID); }
	public static string GetItemSpriteName(int ItemID) { return ArenaDataBridge.GetInstance().GetItemSpriteName((uint)ItemID); }

	// 階級字母圖
	public static string GetPicABCES(ECardGrade Grade)
	{
		return "CardGrade_" + GetStringABCES(Grade);
	}

	// 武器屬性圖 和 屬性名稱圖; 0 是沒有屬性
	public static void GetWeaponAttrPic(EWeaponAttrType AttrType, out string AttrPic, out string AttrNamePic)
	{
		int nAttr = (int)AttrType;
		// The big picture is always named, even for attribute 0 ("CollectPropertyBig0"). Only the
		// name picture is left empty there.
		AttrPic = "CollectPropertyBig" + nAttr;
		AttrNamePic = (nAttr == 0) ? string.Empty : "CollectPropertyName" + nAttr;
	}

	// 武器屬性名稱的字串表 key; 0 是沒有屬性, 給空字串
	public static void GetWeaponAttrStringTableKey(EWeaponAttrType AttrType, out string StringTableKey)
	{
		int nAttr = (int)AttrType;
		StringTableKey = (nAttr == 0) ? string.Empty : "WEAPON_ATTR_" + nAttr;
	}

	// FB 分享圖的網址 = 參數表網址 + 分享設定的圖
	public static string GetFBFeedRewardPic(int FeedID)
	{
		FacebookPostConfig _Config = TableManager.GetFacebookPostConfig((uint)FeedID);
		if (_Config == null)
		{
			Debug.LogError(LOG_SCOPE + "GetFBFeedRewardPic: FacebookPostConfig is null, FeedID=" + FeedID);
			return string.Empty;
		}
		// Nothing is put between the two parts, so FeedPicLink must already end where Picture can
		// be joined on.
		return TableManager.GetParameterData().FeedPicLink + _Config.Picture;
	}
	#endregion

	#region 文字
	public static string GetNumString(int nNum)
	{
		return nNum.ToString();
	}

	public static string GetCountString(uint unCount)
	{
		return "x" + unCount;
	}

	// 百分比
	public static string GetPaString(int nValue)
	{
		return nValue + "%";
	}

	public static string GetMoneyString(uint unMoney)
	{
		// The invariant culture always groups with commas, whatever the device locale: 1234567
		// gives "1,234,567" and 0 gives "0".
		return unMoney.ToString("#,0", CultureInfo.InvariantCulture);
	}

	public static string GetLvString(uint unLv)
	{
		return "Lv" + unLv;
	}

	public static string GetBuffLvString(int nLv)
	{
		return "Lv" + nLv;
	}

	public static string GetBraveLvStringII(uint unLv)
	{
		return "Lv." + unLv;
	}

	public static string GetBraveNameAndLvString(string sName, uint unLv)
	{
		return sName + " Lv" + unLv;
	}

	public static string GetCardLvString(int ServerCardID, int nLv)
	{
		return "Lv" + nLv;
	}

	// 該卡片層級的最高等級, 例如 "/30"
	public static string GetCardMaxLvString(int ServerCardID, int nLv)
	{
		// The LvType comes from the player's own card data. An unknown card or type yields an
		// empty string, so the label shows nothing.
		APIResult.CardsData _CardsData = GameClient.GetGameClient().FindCardsData(ServerCardID);
		if (_CardsData == null)
		{
			return string.Empty;
		}
		LVTypeTemplate _LVTypeTemplate = TableManager.GetLVTypeTemplate((uint)_CardsData.LvType);
		if (_LVTypeTemplate == null)
		{
			return string.Empty;
		}
		return "/" + _LVTypeTemplate.MaxLv;
	}

	// 補零的 ID, Grid 依名稱排序時就是依 ID 排序
	public static string GetBraveIDNumber(uint BraveID)
	{
		// A uint has at most 10 digits, so every ID gets the same width and text order matches
		// number order: 42 gives "0000000042".
		return BraveID.ToString("D10");
	}

	public static string GetStringABCES(ECardGrade Grade)
	{
		switch (Grade)
		{
			case ECardGrade.ECG_D: return "D";
			case ECardGrade.ECG_C: return "C";
			case ECardGrade.ECG_B: return "B";
			case ECardGrade.ECG_A: return "A";
			case ECardGrade.ECG_S: return "S";
			case ECardGrade.ECG_SS: return "SS";
			case ECardGrade.ECG_SSS: return "SSS";
			default:
				// An unknown grade yields an empty string, so GetPicABCES then returns just
				// "CardGrade_".
				Debug.LogError(LOG_SCOPE + "GetStringABCES: out of range, Grade=" + (int)Grade);
				return string.Empty;
		}
	}

	// NGUI 顏色碼: 加值為正是綠色, 為負是紅色, 0 不上色
	public static string GetColorString(int nValue, int nCompare)
	{
		return GetColorString(nValue.ToString(), nCompare);
	}

	public static string GetColorString(string sValue, int nCompare)
	{
		// Only the sign of nCompare picks the colour. sValue is wrapped as given in NGUI colour
		// tags.
		if (nCompare > 0)
		{
			return "[00ff00]" + sValue + "[-]";
		}
		if (nCompare < 0)
		{
			return "[ff0000]" + sValue + "[-]";
		}
		return sValue;
	}

	// 秒數 -> 時:分:秒
	public static string GetTimeFormat(int nSeconds)
	{
		// Negative input shows as 00:00:00. Hours do not wrap at a day: 3725 gives "01:02:05" and
		// 90000 gives "25:00:00".
		if (nSeconds < 0)
		{
			nSeconds = 0;
		}
		return string.Format("{0:00}:{1:00}:{2:00}", nSeconds / 3600, (nSeconds % 3600) / 60, nSeconds % 60);
	}

	// 伺服器錯誤碼的文字
	public static string GetErrorString(int ErrorCode)
	{
		return StringTranslator.GetText("ERROR_" + ErrorCode);
	}

	// 道具不足的文字
	public static string GetErrorStrItemIsNotEnough(uint ItemID)
	{
		ItemTemplate _ItemTemplate = TableManager.GetItemTemplate(ItemID);
		// With no item row, the numeric ID stands in for the name.
		string sName = (_ItemTemplate != null) ? _ItemTemplate.Name : ItemID.ToString();
		return StringTranslator.GetText("WARNING_NO_ENOUGH", sName);
	}

	public static string GetWeaponName(EWeaponType WeaponType)
	{
		return StringTranslator.GetText("WEAPON_TYPE_" + (int)WeaponType);
	}

	// 單手武器的種類值就是它的屬性值 (WeaponSystem.GetEWeaponType), 其他沒有屬性要求
	public static string GetWeaponAttributeName(EWeaponType WeaponType)
	{
		string sKey = string.Empty;
		// Weapon types up to EAAT_LEGENDRY are read as attribute values, and higher types map to
		// EAAT_OTHER. Attribute 0 yields an empty key, and the method then returns an empty string
		// without a lookup.
		GetWeaponAttrStringTableKey((int)WeaponType <= (int)EWeaponAttrType.EAAT_LEGENDRY ? (EWeaponAttrType)(int)WeaponType : EWeaponAttrType.EAAT_OTHER, out sKey);
		if (sKey == string.Empty)
		{
			return string.Empty;
		}
		return StringTranslator.GetText(sKey);
	}
	#endregion

	#region 道具檢查
	// 道具夠就回傳 true, 不夠就自己顯示訊息並回傳 false
	public static bool CheckItemIsEnoughAndShowErrorMsg(uint ItemID, int Count)
	{
		int nHave = GameClient.GetGameClient().FindItemCountByItemID(ItemID);
		// The check passes whenever the held count is at least Count, so a Count of zero or below
		// passes for any non-negative holding.
		if (nHave >= Count)
		{
			return true;
		}
		if (m_IsShowLog) { Debug.Log(LOG_SCOPE + "CheckItemIsEnoughAndShowErrorMsg: ItemID=" + ItemID + ", have=" + nHave + ", need=" + Count); }
		// The message box is shown here, so callers only need to stop when the result is false.
		Main.GetInstance().ShowMessageBox(GetErrorStrItemIsNotEnough(ItemID));
		return false;
	}

	// 素材夠就回傳 true, 不夠就自己顯示訊息並回傳 false
	public static bool CheckMaterialIsEnoughAndShowErrorMsg(uint MaterialID, int Count)
	{
		int nHave = GameClient.GetGameClient().GetMaterialCount((int)MaterialID);
		if (nHave >= Count)
		{
			return true;
		}
		MaterialTemplate _MaterialTemplate = TableManager.GetMaterialTemplate(MaterialID);
		// As with items, the ID stands in for the name when the material has no row.
		string sName = (_MaterialTemplate != null) ? _MaterialTemplate.Name : MaterialID.ToString();
		Main.GetInstance().ShowMessageBox(StringTranslator.GetText("WARNING_NO_ENOUGH", sName));
		return false;
	}
	#endregion

	#region 卡片
	// 層級 LvType 以下各層級的最高等級總和, 進化後等級從 1 開始, 能力接著算
	private static int GetLvOfLowerTypes(int LvType)
	{
		int nLv = 0;
		// Starts at type 1 and stops before LvType itself, and a missing type row adds nothing.
		// With MaxLv 30 for type 1 and 40 for type 2, LvType 3 gives 70. LvType 1 or lower gives
		// 0.
		for (int i = 1; i < LvType; i++)
		{
			LVTypeTemplate _LVTypeTemplate = TableManager.GetLVTypeTemplate((uint)i);
			if (_LVTypeTemplate != null)
			{
				nLv += (int)_LVTypeTemplate.MaxLv;
			}
		}
		return nLv;
	}

	// 卡片的基本能力 (不含武器), 沒有卡片資料回傳 false
	public static bool GetCardBaseFightInfo(uint CardID, int LvType, int CardLv, out int Atk, out int Def, out int Mag)
	{
		Atk = 0;
		Def = 0;
		Mag = 0;
		CardNPCTemplate _CardNPCTemplate = TableManager.GetCardNPCTemplate(CardID);
		if (_CardNPCTemplate == null)
		{
			Debug.LogError(LOG_SCOPE + "GetCardBaseFightInfo: CardNPCTemplate is null, CardID=" + CardID);
			return false;
		}
		// Example: LvType 2 with type 1 capped at 30 and CardLv 5 gives nLv 35, so Atk = BaseAtk +
		// AtkAdd * 34. Type 1, level 1 gives exactly the base values.
		int nLv = GetLvOfLowerTypes(LvType) + CardLv;
		Atk = (int)_CardNPCTemplate.BaseAtk + (int)_CardNPCTemplate.AtkAdd * (nLv - 1);
		Def = (int)_CardNPCTemplate.BaseDef + (int)_CardNPCTemplate.DefAdd * (nLv - 1);
		Mag = (int)_CardNPCTemplate.BaseMag + (int)_CardNPCTemplate.MagAdd * (nLv - 1);
		return true;
	}

	// 武器加成: 武器的 Atk/Def/Mag 是百分比
	public static void GetCardWeaponEffectInfo(uint CardID, int LvType, int CardLv, uint WeaponID, out int Atk, out int Def, out int Mag)
	{
		Atk = 0;
		Def = 0;
		Mag = 0;
		WeaponTemplate _WeaponTemplate = TableManager.GetWeaponTemplate(WeaponID);
		if (_WeaponTemplate == null)
		{
			return;
		}
		int nAtk, nDef, nMag;
		if (!GetCardBaseFightInfo(CardID, LvType, CardLv, out nAtk, out nDef, out nMag))
		{
			return;
		}
		// Integer math truncates: a base of 150 with a weapon value of 15 gives 22, not 22.5.
		Atk = nAtk * (int)_WeaponTemplate.Atk / 100;
		Def = nDef * (int)_WeaponTemplate.Def / 100;
		Mag = nMag * (int)_WeaponTemplate.Mag / 100;
	}

	// 卡片戰力 = 基本能力 + 武器加成
	public static void GetCardFightInfo(uint CardID, int LvType, int CardLv, uint WeaponID, out int Atk, out int Def, out int Mag)
	{
		// The bool result is not read. A missing card leaves all outputs at 0, and a missing
		// weapon leaves only the base values.
		GetCardBaseFightInfo(CardID, LvType, CardLv, out Atk, out Def, out Mag);
		int nAtk, nDef, nMag;
		GetCardWeaponEffectInfo(CardID, LvType, CardLv, WeaponID, out nAtk, out nDef, out nMag);
		Atk += nAtk;
		Def += nDef;
		Mag += nMag;
	}

	// 卡片星數 (隊伍花費) = 基本星數 + 層級加的花費
	public static uint GetCardStar(int CardID, int LvType)
	{
		CardNPCTemplate _CardNPCTemplate = TableManager.GetCardNPCTemplate((uint)CardID);
		if (_CardNPCTemplate == null)
		{
			Debug.LogError(LOG_SCOPE + "GetCardStar: CardNPCTemplate is null, CardID=" + CardID);
			return 0;
		}
		uint unStar = _CardNPCTemplate.Star;
		LVTypeTemplate _LVTypeTemplate = TableManager.GetLVTypeTemplate((uint)LvType);
		if (_LVTypeTemplate != null)
		{
			// Without a type row, only the card's own Star counts.
			unStar += _LVTypeTemplate.ExtraCost;
		}
		return unStar;
	}

	// 技能欄 SkillSlot 開放的階級: 第一個可用技能數超過該欄的層級
	public static ECardGrade GetUnlockGrade(int SkillSlot)
	{
		// Grade values double as LvType keys. The first grade whose SkillUse exceeds the slot
		// index wins, so with SkillUse 1 for D, slot 0 opens at D.
		for (int i = (int)ECardGrade.ECG_D; i <= (int)ECardGrade.ECG_SSS; i++)
		{
			LVTypeTemplate _LVTypeTemplate = TableManager.GetLVTypeTemplate((uint)i);
			if (_LVTypeTemplate != null && (int)_LVTypeTemplate.SkillUse > SkillSlot)
			{
				return (ECardGrade)i;
			}
		}
		// 沒有層級開放就比最高階級還高, 永遠鎖住
		return ECardGrade.ECG_SSS + 1;
	}

	public static LVTypeStarValTemplate GetLVTypeStarValTemplate(int CardID, int LvType)
	{
		CardNPCTemplate _CardNPCTemplate = TableManager.GetCardNPCTemplate((uint)CardID);
		if (_CardNPCTemplate == null)
		{
			return null;
		}
		// Example: LvType 3 with Star 4 gives key 304. This holds only while Star stays below 100.
		return TableManager.GetLVTypeStarValTemplate((uint)(LvType * LV_TYPE_KEY_BASE) + _CardNPCTemplate.Star);
	}

	// 進化成功率: 被進化卡的層級, 被吃掉卡的層級
	public static CardBreakthroughTemplate GetCardBreakthroughTemplate(int TargetLvType, int SourceLvType)
	{
		// Target type 2 eating a type 1 card reads key 201.
		return TableManager.GetCardBreakthroughTemplate((uint)(TargetLvType * LV_TYPE_KEY_BASE + SourceLvType));
	}

	public static CardLVExpTemplate GetCardLVExpTemplate(int LvType, int CardLv)
	{
		// LvType 2 at CardLv 15 reads key 2015.
		return TableManager.GetCardLVExpTemplate((uint)(LvType * CARD_LV_EXP_KEY_BASE + CardLv));
	}

	public static void GetLvTypeAndCardLv(CardLVExpTemplate Template, out int LvType, out int CardLv)
	{
		LvType = 0;
		CardLv = 0;
		if (Template == null)
		{
			Debug.LogError(LOG_SCOPE + "GetLvTypeAndCardLv: Template is null");
			return;
		}
		// Inverse of the key build: 2015 splits into LvType 2 and CardLv 15, provided CardLv stays
		// below 1000.
		LvType = (int)Template.ID / CARD_LV_EXP_KEY_BASE;
		CardLv = (int)Template.ID % CARD_LV_EXP_KEY_BASE;
	}

	// 依 key 排序的經驗表, 經驗依序接著算
	private static List<CardLVExpTemplate> GetSortedCardLVExpList()
	{
		// The values are copied and sorted on each call, so the running sums do not depend on the
		// container's enumeration order.
		List<CardLVExpTemplate> _List = new List<CardLVExpTemplate>(TableManager.GetCardLVExpTemplateTable().m_Container.Values);
		_List.Sort(delegate(CardLVExpTemplate A, CardLVExpTemplate B) { return A.ID.CompareTo(B.ID); });
		return _List;
	}

	// 總經驗 = 之前各等級需要的經驗 + 目前經驗
	public static int GetCardTotalExp(int LvType, int CardLv, int CardExp)
	{
		uint unKey = (uint)(LvType * CARD_LV_EXP_KEY_BASE + CardLv);
		int nTotal = CardExp;
		foreach (CardLVExpTemplate _Template in GetSortedCardLVExpList())
		{
			// Because of the key layout, every row of a lower LvType sorts first. With rows 1001
			// needing 100 and 1002 needing 200, level 1003 holding 50 gives 350.
			if (_Template.ID >= unKey)
			{
				break;
			}
			nTotal += (int)_Template.RequireExp;
		}
		return nTotal;
	}

	public static CardLVExpTemplate GetCardLVExpTemplateByExp(int TotalExp)
	{
		int nLeftExp = 0;
		return GetCardLVExpTemplateByExp(TotalExp, out nLeftExp);
	}

	// 總經驗到達的等級, LeftExp 是該等級剩下的經驗; 超過最後一級就停在最後一級
	public static CardLVExpTemplate GetCardLVExpTemplateByExp(int TotalExp, out int LeftExp)
	{
		LeftExp = TotalExp;
		CardLVExpTemplate _Last = null;
		foreach (CardLVExpTemplate _Template in GetSortedCardLVExpList())
		{
			_Last = _Template;
			// Rows are used up in key order. With needs of 100, 200 and 300, a total of 350
			// returns the third row with 50 left. Past the last row, that row is returned with the
			// excess, which can exceed its need. An empty table returns null with LeftExp equal to
			// TotalExp.
			if (LeftExp < (int)_Template.RequireExp)
			{
				return _Template;
			}
			LeftExp -= (int)_Template.RequireExp;
		}
		return _Last;
	}

	// 卡片 (伺服器 ID) 是否已到該層級的最高等級
	public static bool IsCardLvMax(int ServerCardID)
	{
		APIResult.CardsData _CardsData = GameClient.GetGameClient().FindCardsData(ServerCardID);
		if (_CardsData == null)
		{
			return false;
		}
		LVTypeTemplate _LVTypeTemplate = TableManager.GetLVTypeTemplate((uint)_CardsData.LvType);
		if (_LVTypeTemplate == null)
		{
			return false;
		}
		// A missing card or type reads as not maxed.
		return _CardsData.CardLv >= (int)_LVTypeTemplate.MaxLv;
	}

	// 卡片 (伺服器 ID) 是否已到最高層級
	public static bool IsLVTypeMax(int ServerCardID)
	{
		APIResult.CardsData _CardsData = GameClient.GetGameClient().FindCardsData(ServerCardID);
		if (_CardsData == null)
		{
			return false;
		}
		CardNPCTemplate _CardNPCTemplate = TableManager.GetCardNPCTemplate((uint)_CardsData.CardId);
		if (_CardNPCTemplate == null)
		{
			return false;
		}
		return _CardsData.LvType >= (int)_CardNPCTemplate.LvTypeMax;
	}

	// 隊伍花費上限的購買次數是否已滿: 每 LvBuyTeamCost 級可以買一次
	public static bool IsStarLimit()
	{
		int nLvPerBuy = TableManager.GetParameterData().LvBuyTeamCost;
		if (NumberFunction.IsDivZero(nLvPerBuy))
		{
			// When IsDivZero rejects the divisor, this reports the limit as reached.
			return true;
		}
		APIResult.PlayerInfo _PlayerInfo = GameClient.GetGameClient().PlayerInfoData;
		// Example: Lv 25 with LvBuyTeamCost 10 allows 2 purchases, so 2 extra buys already made
		// returns true.
		return _PlayerInfo.CardCostExtraBuy >= _PlayerInfo.Lv / nLvPerBuy;
	}

	// 建築加成百分比 (知名度, 金錢), 表上 10 = 10%
	public static void BuildTranlatePercentage(uint BuildID, out float ExpPercentage, out float MoneyPercentage)
	{
		ExpPercentage = 0.0f;
		MoneyPercentage = 0.0f;
		BuildingTemplate _BuildingTemplate = TableManager.GetBuildingTemplate(BuildID);
		if (_BuildingTemplate == null)
		{
			Debug.LogError(LOG_SCOPE + "BuildTranlatePercentage: BuildingTemplate is null, BuildID=" + BuildID);
			return;
		}
		// The result is a fraction, not a percent: a table value of 10 becomes 0.1.
		ExpPercentage = _BuildingTemplate.ExpAdd / 100.0f;
		MoneyPercentage = _BuildingTemplate.MoneyAdd / 100.0f;
	}

	// 卡片的武器字串 "武器ID,..." 取第一個欄位
	public static uint ParseWeaponId(string sWeapon)
	{
		uint unWeaponID = 0;
		if (string.IsNullOrEmpty(sWeapon))
		{
			return unWeaponID;
		}
		// Only the text before the first comma counts: "12,3" gives 12. Empty or non-numeric input
		// gives 0, the latter with a logged error.
		if (!uint.TryParse(sWeapon.Split(',')[0], out unWeaponID))
		{
			Debug.LogError(LOG_SCOPE + "ParseWeaponId: fail, sWeapon=" + sWeapon);
			return 0;
		}
		return unWeaponID;
	}
	#endregion

	#region 時間
	// 伺服器的 Unix 秒數 -> 本機時間
	public static DateTime UnixTimeStampToDateTime(int UnixTimeStamp)
	{
		// Seconds are added in UTC and the result is then turned into device local time. For
		// example, 0 gives the epoch as local time.
		return m_UnixEpoch.AddSeconds(UnixTimeStamp).ToLocalTime();
	}

	private static long DateTimeToUnixTimeStamp(DateTime Time)
	{
		// ToUniversalTime treats a Local or Unspecified Kind as local. The long cast drops
		// fractional seconds.
		return (long)(Time.ToUniversalTime() - m_UnixEpoch).TotalSeconds;
	}

	private static int ParseUnixTime(string sUnixTime)
	{
		int nUnixTime = 0;
		// A failed parse falls back to 0, which GetDateTime turns into the epoch.
		if (!int.TryParse(sUnixTime, out nUnixTime))
		{
			Debug.LogError(LOG_SCOPE + "ParseUnixTime: fail, sUnixTime=" + sUnixTime);
		}
		return nUnixTime;
	}

	public static DateTime GetDateTime(string sUnixTime)
	{
		return UnixTimeStampToDateTime(ParseUnixTime(sUnixTime));
	}

	// 從開始時間到現在 (伺服器時間)
	public static TimeSpan GetTimeSpanByStartTime(string sStartTime)
	{
		// Positive once the start time has passed.
		return GameClient.GetGameClient().GetServerNow() - GetDateTime(sStartTime);
	}

	// 從現在 (伺服器時間) 到結束時間
	public static TimeSpan GetTimeSpanByEndTime(string sEndTime)
	{
		// Turns negative once the end time has passed.
		return GetDateTime(sEndTime) - GameClient.GetGameClient().GetServerNow();
	}

	// 從現在到 時間 + nDays 天
	public static TimeSpan GetTimeSpanByEndTime(string sTime, int nDays)
	{
		return GetDateTime(sTime).AddDays(nDays) - GameClient.GetGameClient().GetServerNow();
	}

	// 現在 (伺服器時間) + nMinutes 分鐘的 Unix 秒數字串
	public static string GetNowTimeString(int nMinutes)
	{
		// The result is Unix seconds in text, which GetDateTime reads back.
		return DateTimeToUnixTimeStamp(GameClient.GetGameClient().GetServerNow().AddMinutes(nMinutes)).ToString();
	}
	#endregion

	#region 字串 列表
	// "1,2,3" -> List, 空欄位略過
	public static List<T> GetTempList<T>(string sSource, char cSeparate)
	{
		List<T> _List = new List<T>();
		if (string.IsNullOrEmpty(sSource))
		{
			return _List;
		}
		foreach (string sValue in sSource.Split(cSeparate))
		{
			// Empty fields are skipped and unconvertible ones are logged and dropped, so "1,,x,2"
			// read as ints gives [1, 2].
			if (sValue == string.Empty)
			{
				continue;
			}
			try
			{
				_List.Add((T)Convert.ChangeType(sValue, typeof(T), CultureInfo.InvariantCulture));
			}
			catch (Exception e)
			{
				Debug.LogError(LOG_SCOPE + "GetTempList: fail, sValue=" + sValue + ", " + e.Message);
			}
		}
		return _List;
	}

	// 隊伍字串是倒著存的 (BraveLobbyUI.GetMapString), 讀回來要反過來
	public static List<T> GetTempListInverse<T>(string sSource, char cSeparate)
	{
		List<T> _List = GetTempList<T>(sSource, cSeparate);
		_List.Reverse();
		return _List;
	}

	// List -> "1|2|3", GetTempList(..., '|') 讀回
	public static string GetTempString<T>(List<T> List)
	{
		StringBuilder _Builder = new StringBuilder();
		for (int i = 0; i < List.Count; i++)
		{
			if (i > 0)
			{
				_Builder.Append('|');
			}
			// The invariant culture keeps decimals as "." so GetTempList reads them back. Each
			// value's text must not contain '|'.
			_Builder.Append(Convert.ToString(List[i], CultureInfo.InvariantCulture));
		}
		return _Builder.ToString();
	}

	public static bool DetectUTF8BOM(byte[] Bytes)
	{
		// Tests for the UTF-8 byte order mark EF BB BF.
		return Bytes != null && Bytes.Length >= 3 && Bytes[0] == 0xEF && Bytes[1] == 0xBB && Bytes[2] == 0xBF;
	}

	public static string GetUTF8WithoutBOM(byte[] Bytes)
	{
		if (DetectUTF8BOM(Bytes))
		{
			return Encoding.UTF8.GetString(Bytes, 3, Bytes.Length - 3);
		}
		return Encoding.UTF8.GetString(Bytes);
	}

	public static bool IsBitSet(int nFlag, int nBit)
	{
		// Bits count from 0: nBit 2 tests 0x04.
		return (nFlag & (1 << nBit)) != 0;
	}
	#endregion

	#region 亂數
	// Min ~ Max, 包含 Max
	public static int GetRandom(int nMin, int nMax)
	{
		// Unity's int Range excludes its upper bound, so the +1 makes nMax reachable.
		return UnityEngine.Random.Range(nMin, nMax + 1);
	}

	// 從陣列中不重複地隨機取 nCount 個
	public static T[] GetRandomArray<T>(T[] SourceArray, int nCount)
	{
		// The copy keeps the caller's array untouched. nCount is capped at the array length.
		List<T> _Pool = new List<T>(SourceArray);
		if (nCount > _Pool.Count)
		{
			nCount = _Pool.Count;
		}
		T[] _Result = new T[nCount];
		for (int i = 0; i < nCount; i++)
		{
			int nIndex = UnityEngine.Random.Range(0, _Pool.Count);
			_Result[i] = _Pool[nIndex];
			// Removing each pick means no position is drawn twice, though equal values at
			// different positions can both appear.
			_Pool.RemoveAt(nIndex);
		}
		return _Result;
	}
	#endregion

	#region FX, FB
	// 播放特效物件上的動畫, 動畫片段取自 Main (同 ButtonSound)
	public static void PlayFX(GameObject FX, string AnimationName)
	{
		if (FX == null)
		{
			Debug.LogError(LOG_SCOPE + "PlayFX: FX is null, AnimationName=" + AnimationName);
			return;
		}
		// The object is activated before playing, so an inactive effect still shows.
		FX.SetActive(true);
		Animation _Animation = FX.GetComponent<Animation>();
		if (_Animation == null)
		{
			_Animation = FX.AddComponent<Animation>();
			// A newly added component must not start a clip on its own.
			_Animation.playAutomatically = false;
		}
		AnimationClip _Clip = _Animation.GetClip(AnimationName);
		if (_Clip == null)
		{
			_Clip = Main.GetInstance().GetAnimationClip(AnimationName);
			if (_Clip == null)
			{
				Debug.LogError(LOG_SCOPE + "PlayFX: clip not found, AnimationName=" + AnimationName);
				return;
			}
			// The clip from Main is stored on the object under AnimationName, so the next call
			// finds it locally.
			_Animation.AddClip(_Clip, AnimationName);
		}
		_Animation.clip = _Clip;
		_Animation.Play();
	}

	// 分享結果的共同處理: 失敗時提示連線失敗, 領獎與否由呼叫端決定
	public static void HandleFBFeedRewardResult(FacebookPlugin.EFacebookFeedResult eResult)
	{
		if (m_IsShowLog) { Debug.Log(LOG_SCOPE + "HandleFBFeedRewardResult: eResult=" + eResult); }
		// Only EFFR_FAIL gets a message; any other result does nothing here.
		if (eResult == FacebookPlugin.EFacebookFeedResult.EFFR_FAIL)
		{
			Main.GetInstance().ShowLinkErrorMessageBox();
		}
	}
	#endregion

	#region 返回鍵
	// 每個 UI 每個 frame 呼叫: 按下返回鍵, 且這個 UI 是目前 Stage 最上層的 UI
	public static bool IsUIAcceptVirtualBackBtn(MonoBehaviour CurrentMono)
	{
		if (Main.ENABLE_VIRTUAL_BTN_BACK == false)
		{
			return false;
		}
		if (Input.GetKeyDown(KeyCode.Escape) == false)
		{
			return false;
		}
		if (CurrentMono == null)
		{
			return false;
		}

		// The check goes to the current stage by its type. Any stage not listed gets false, so its
		// UIs ignore the key.
		IStage _Stage = Main.GetInstance().GetCurrentStage();
		if (_Stage is TownStage) return ((TownStage)_Stage).IsTopUIByVBack(CurrentMono);
		if (_Stage is ForgeStage) return ((ForgeStage)_Stage).IsTopUIByVBack(CurrentMono);
		if (_Stage is MarketStage) return ((MarketStage)_Stage).IsTopUIByVBack(CurrentMono);
		if (_Stage is LobbyStage) return ((LobbyStage)_Stage).IsTopUIByVBack(CurrentMono);
		if (_Stage is BattleStage) return ((BattleStage)_Stage).IsTopUIByVBack(CurrentMono);
		if (_Stage is SocialStage) return ((SocialStage)_Stage).IsTopUIByVBack(CurrentMono);
		if (_Stage is MailStage) return ((MailStage)_Stage).IsTopUIByVBack(CurrentMono);
		if (_Stage is WeaponCollectionStage) return ((WeaponCollectionStage)_Stage).IsTopUIByVBack(CurrentMono);
		if (_Stage is BraveAdventureStage) return ((BraveAdventureStage)_Stage).IsTopUIByVBack(CurrentMono);
		if (_Stage is BraveSearchStage) return ((BraveSearchStage)_Stage).IsTopUIByVBack(CurrentMono);
		return false;
	}

	// List 由最上層排到最下層: 第一個開著的 UI 就是最上層
	public static bool IsTopUIOfStageByVBack(MonoBehaviour CurrentMono, List<MonoBehaviour> MonoList)
	{
		for (int i = 0; i < MonoList.Count; i++)
		{
			MonoBehaviour _Mono = MonoList[i];
			if (_Mono == null || !IsShowByVBack(_Mono))
			{
				continue;
			}
			// Only the first shown entry decides. A UI further down returns false even when it is
			// shown, and null entries are skipped.
			return _Mono == CurrentMono;
		}
		return false;
	}

	private static bool IsShowByVBack(MonoBehaviour Mono)
	{
		if (!Mono.gameObject.activeInHierarchy)
		{
			return false;
		}
		// A root UI's component can stay active while its m_RootGameObject is hidden, so the
		// root's state is what counts as shown.
		QuamezoRootUI _RootUI = Mono as QuamezoRootUI;
		if (_RootUI != null)
		{
			return _RootUI.m_RootGameObject != null && _RootUI.m_RootGameObject.activeInHierarchy;
		}
		return true;
	}
	#endregion

	/// <summary>
	/// Codec of the values PlayerPrefsHelper stores while Main.ENABLE_FORGE_PREF_ENCODE is on: a
	/// value is kept as the upper-case hex of the UTF-8 bytes of its text, so a stored entry is
	/// only hex digits whatever the value holds. Also loads the plain settings by key.
	/// </summary>
	public static class Pref
	{
		// 這次載入的設定, 給 Log 用
		private static Dictionary<string, string> m_LoadedValues = new Dictionary<string, string>();

		public static string EncodeString(string sValue)
		{
			if (sValue == null)
			{
				return string.Empty;
			}
			// Each byte becomes two upper-case hex digits: "A" gives "41", and null gives an empty
			// string.
			byte[] Bytes = Encoding.UTF8.GetBytes(sValue);
			StringBuilder _Builder = new StringBuilder(Bytes.Length * 2);
			for (int i = 0; i < Bytes.Length; i++)
			{
				_Builder.Append(Bytes[i].ToString("X2"));
			}
			return _Builder.ToString();
		}

		// 解不開的字串回傳空字串
		public static string DecodeString(string sCode)
		{
			// Empty or odd-length input cannot pair into bytes. HexNumber also accepts lower-case
			// digits.
			if (string.IsNullOrEmpty(sCode) || sCode.Length % 2 != 0)
			{
				return string.Empty;
			}
			byte[] Bytes = new byte[sCode.Length / 2];
			for (int i = 0; i < Bytes.Length; i++)
			{
				if (!byte.TryParse(sCode.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out Bytes[i]))
				{
					Debug.LogError(LOG_SCOPE + "Pref.DecodeString: fail, sCode=" + sCode);
					return string.Empty;
				}
			}
			return Encoding.UTF8.GetString(Bytes);
		}

		public static string EncodeInt(int nValue)
		{
			return EncodeString(nValue.ToString(CultureInfo.InvariantCulture));
		}

		public static int DecodeInt(string sCode)
		{
			int nValue = 0;
			// Any decode or parse failure yields 0.
			int.TryParse(DecodeString(sCode), NumberStyles.Integer, CultureInfo.InvariantCulture, out nValue);
			return nValue;
		}

		public static string EncodeUint(uint unValue)
		{
			return EncodeString(unValue.ToString(CultureInfo.InvariantCulture));
		}

		public static uint DecodeUint(string sCode)
		{
			return ParseUint(DecodeString(sCode));
		}

		// 沒編碼的 uint 字串
		public static uint ParseUint(string sValue)
		{
			uint unValue = 0;
			uint.TryParse(sValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out unValue);
			return unValue;
		}

		// 有存過才載入, 沒存過保留原值
		public static void LoadValue(ref bool bValue, string sKey)
		{
			// A key that was never saved keeps the caller's value, and that value is still
			// recorded, so Log lists defaults too.
			if (PlayerPrefs.HasKey(sKey))
			{
				// Bools are stored as ints.
				bValue = NumberFunction.ToBool(PlayerPrefs.GetInt(sKey));
			}
			m_LoadedValues[sKey] = bValue.ToString();
		}

		public static void LoadValue(ref float fValue, string sKey)
		{
			if (PlayerPrefs.HasKey(sKey))
			{
				fValue = PlayerPrefs.GetFloat(sKey);
			}
			m_LoadedValues[sKey] = fValue.ToString(CultureInfo.InvariantCulture);
		}

		public static void Log()
		{
			// Lists each key once, with its latest loaded value.
			foreach (KeyValuePair<string, string> _Pair in m_LoadedValues)
			{
				Debug.Log(LOG_SCOPE + "Pref: " + _Pair.Key + "=" + _Pair.Value);
			}
		}
	}
}
