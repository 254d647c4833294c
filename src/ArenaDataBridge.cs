/*
 * Turns the race data held by GameClient into display-ready data for four arena races: card,
 * forge, income and asset. The Sync methods copy each race's group ID from the client and rebuild
 * that race's top-ten and my-rank lists. Reward lookups read the static reward tables through
 * TableManager, keep only rows for the stored group, and cache the result until the group changes.
 * A race must therefore be synced before its rewards are read, or the field's starting group ID is
 * used. UI code reads everything back through index-based getters on the shared instance from
 * GetInstance.
 */
using UnityEngine;

using System.Collections.Generic;
using EntityLibrary;

public class ArenaDataBridge
{
	/// <summary>
	/// Prefix for error logs; each method appends its own name and a colon.
	/// </summary>
	public const string LOG_SCOPE = "ArenaDataBridge:";

	/// <summary>
	/// CardRaceGroupTemplate.GroupType; 1 is the default team, the group type used when a group
	/// template is missing.
	/// </summary>
	public enum eGroupType
	{
		DEFAULT_TEAM = 1,
	}

	/// <summary>
	/// Card race summary for the local player. Each card sync rebuilds it, and it has no reward
	/// fields when no reward row matches.
	/// </summary>
	private ArenaCurrentScore m_CardRaceCurrentScore = null;
	/// <summary>
	/// Battle history rows, replaced by UpdateCardRaceRecords. The field is public, so other code
	/// can also assign it directly.
	/// </summary>
	public List<BattleReport> m_BattleReportList;
	/// <summary>
	/// Holds the last result of GetForgeTargetWeapon, which rebuilds it on every call.
	/// </summary>
	private ForgeTargetWeapon m_ForgeTargetWeapon = null;
	/// <summary>
	/// Three forge rounds, one for each day index from 0 to 2, built by both forge sync paths.
	/// </summary>
	private List<ForgeRound> m_ForgeRoundList = null;

	/// <summary>
	/// Each race keeps two rank lists: the top ten in the order received, and the rows around the
	/// player, which are sorted after they are built.
	/// </summary>
	private List<ArenaRank> m_CardRankTop10List = null;
	private List<ArenaRank> m_CardRankMyRankList = null;
	
	private List<Rank> m_ForgeRankTop10List = null;
	private List<Rank> m_ForgeRankMyRankList = null;
	
	private List<Rank> m_IncomeRankTop10List = null;
	private List<Rank> m_IncomeRankMyRankList = null;
	
	private List<Rank> m_AssetRankTop10List = null;
	private List<Rank> m_AssetRankMyRankList = null;

	/// <summary>
	/// Display rows derived from the reward templates below. GetCardReward builds the card list
	/// lazily; the other three are rebuilt whenever their template list is rebuilt.
	/// </summary>
	private List<ArenaReward> m_CardRewardList = null;
	private List<ArenaReward> m_IncomeArenaRewardList = null;
	private List<ArenaReward> m_ForgeArenaRewardList = null;
	private List<ArenaReward> m_AssetRewardList = null;

	/// <summary>
	/// Group IDs choose which reward rows apply. Forge, income and asset start at 1; card starts at
	/// the int default until a card sync runs.
	/// </summary>
	public int m_nForgeGroupID = 1;
	/// <summary>
	/// Combined key groupId * 100 + topic, used to look up the forge schedule.
	/// </summary>
	private int m_nForgeRaceTopicID;
	private int m_nCardGroupID;
	public int m_nIncomeGroupID = 1;
	public int m_nAssetGroupID = 1;
	
	/// <summary>
	/// Reward templates for the current group. Each Update...RewardList method rebuilds its list
	/// only when its cache check fails.
	/// </summary>
	private List<CardRaceRewardTemplate> m_CardRaceRewardList = null;
	private List<ForgeRaceRewardTemplate> m_ForgeRaceRewardList = null;
	private List<IncomeRaceRewardTemplate> m_IncomeRaceRewardList = null;
	private List<AssetRaceRewardTemplate> m_AssetRaceRewardList = null;

	public ArenaDataBridge()
	{
	}

	private static ArenaDataBridge s_Instance = null;

	/// <summary>
	/// Creates the instance on the first call and returns that same instance afterwards.
	/// </summary>
	public static ArenaDataBridge GetInstance()
	{
		if (s_Instance == null)
		{
			s_Instance = new ArenaDataBridge();
		}

		return s_Instance;
	}

	/// <summary>
	/// Refreshes all four races in the order forge, income, asset, card. A missing race object is
	/// logged and skipped, and the other races still run.
	/// </summary>
	public void SyncDataFromGameClient()
	{
		if (GameClient.GetGameClient().ForgeRace != null)
		{
			// 專業鍛造部分
			m_nForgeGroupID = GameClient.GetGameClient().ForgeRace.PlayerForgeRace.GroupId;
			// Example: group 3 with topic 7 gives 307, which GetForgeScheduleTemplate uses as its
			// lookup key.
			m_nForgeRaceTopicID = m_nForgeGroupID * 100 + GameClient.GetGameClient().ForgeRace.PlayerForgeRace.Topic;
			m_ForgeRoundList = new List<ForgeRound>();
			int nDayIndex = GameClient.GetGameClient().GetDayIndex();
			// Always builds three rounds. Only the round whose index equals today's day index gets
			// a refresh value; the others keep ForgeRound's default.
			for (int i = 0; i < 3; ++i)
			{
				ForgeRound round = new ForgeRound();
				round.Score = GameClient.GetGameClient().GetForgeScoreString(i);
				if (nDayIndex == i)
				{
					round.Refresh = GameClient.GetGameClient().GetForgeRefresh(i);
				}

				m_ForgeRoundList.Add(round);
			}
			// The rank rebuild reads only the client's arrays, so it does not depend on the group
			// ID stored above.
			UpdateForgeRank();
		}
		else
		{
			Debug.LogError("ArenaDataBridge.SyncDataFromGameClient fail, ForgeRace is null!");
		}

		if (GameClient.GetGameClient().IncomeRace != null)
		{
			//財產競賽部分
			m_nIncomeGroupID = GameClient.GetGameClient().IncomeRace.PlayerIncomeRace.GroupId;
			UpdateIncomeRank();
		}
		else
		{
			Debug.LogError("ArenaDataBridge.SyncDataFromGameClient fail, IncomeRace is null!");
		}

		if (GameClient.GetGameClient().AssetRace != null)
		{
			// 擺攤競賽部分
			m_nAssetGroupID = GameClient.GetGameClient().AssetRace.PlayerAssetRace.GroupId;
			UpdateAssetRank();
		}
		else
		{
			Debug.LogError("ArenaDataBridge.SyncDataFromGameClient fail, AssetRace is null!");
		}

		if (GameClient.GetGameClient().CardRace != null)
		{
			// The rank lists are rebuilt before the card group ID changes, because they come only
			// from the client's arrays.
			UpdateCardRank();
			APIResult.PlayerCardRace playerData = GameClient.GetGameClient().CardRace.PlayerCardRace;
			
			m_nCardGroupID = playerData.GroupId;
			m_CardRaceCurrentScore = new ArenaCurrentScore();
			m_CardRaceCurrentScore.Rank = playerData.NowRank.ToString();
			m_CardRaceCurrentScore.RankPercent = playerData.RankPercent.ToString();
			m_CardRaceCurrentScore.Score = playerData.Total.ToString();
			
			// The group ID stored above must already be set here, because the reward lookup
			// filters the reward rows by it.
			CardRaceRewardTemplate rewardTemp = GetMyCardRaceReward(playerData.NowRank, playerData.RankPercent);
			if (rewardTemp == null)
			{
				// An invalid rank or an unmatched row ends the sync here. The score keeps rank,
				// percent and total but gets no reward fields. Card is the last section, so no
				// other race is skipped.
				return;
			}
			m_CardRaceCurrentScore.Reward1Sprite = GetItemSpriteName(rewardTemp.RewardID1);
			m_CardRaceCurrentScore.Reward1Count = rewardTemp.RewardNUM1;
			m_CardRaceCurrentScore.Reward2Sprite = GetItemSpriteName(rewardTemp.RewardID2);
			m_CardRaceCurrentScore.Reward2Count = rewardTemp.RewardNUM2;
			m_CardRaceCurrentScore.Reward3Sprite = GetItemSpriteName(rewardTemp.RewardID3);
			m_CardRaceCurrentScore.Reward3Count = rewardTemp.RewardNUM3;
			// The raw item IDs are stored beside the sprite names. A sprite name is empty when its
			// item is not in the item table.
			m_CardRaceCurrentScore.RewardItemID1 = rewardTemp.RewardID1;
			m_CardRaceCurrentScore.RewardItemID2 = rewardTemp.RewardID2;
			m_CardRaceCurrentScore.RewardItemID3 = rewardTemp.RewardID3;
		}
		else
		{
			Debug.LogError("ArenaDataBridge.SyncDataFromGameClient fail, CardRace is null!");
		}

	}

	// API 收回卡片略競賽必須重新匯入兩項
	public void SyncCardDataFromGameClient()
	{
		// Card-only refresh. It follows the same steps as the card part of SyncDataFromGameClient,
		// but returns early when CardRace is missing.
		string ErrorTitle = LOG_SCOPE + "SyncCardDataFromGameClient:";

		if (GameClient.GetGameClient().CardRace == null)
		{
			Debug.LogError(ErrorTitle + "CardRace is null!");
			return;
		}

		APIResult.PlayerCardRace playerData = GameClient.GetGameClient().CardRace.PlayerCardRace;

		if (_CheckRankInvalid(playerData.NowRank, playerData.RankPercent))
		{
			// do nothing.
		}

		UpdateCardRank();
		
		m_nCardGroupID = playerData.GroupId;
		m_CardRaceCurrentScore = new ArenaCurrentScore();
		m_CardRaceCurrentScore.Rank = playerData.NowRank.ToString();
		m_CardRaceCurrentScore.RankPercent = playerData.RankPercent.ToString();
		m_CardRaceCurrentScore.Score = playerData.Total.ToString();
		
		// As in the full sync, a null reward leaves the score without reward fields.
		CardRaceRewardTemplate rewardTemp = GetMyCardRaceReward(playerData.NowRank, playerData.RankPercent);
		if (rewardTemp == null)
		{
			return;
		}
		m_CardRaceCurrentScore.Reward1Sprite = GetItemSpriteName(rewardTemp.RewardID1);
		m_CardRaceCurrentScore.Reward1Count = rewardTemp.RewardNUM1;
		m_CardRaceCurrentScore.Reward2Sprite = GetItemSpriteName(rewardTemp.RewardID2);
		m_CardRaceCurrentScore.Reward2Count = rewardTemp.RewardNUM2;
		m_CardRaceCurrentScore.Reward3Sprite = GetItemSpriteName(rewardTemp.RewardID3);
		m_CardRaceCurrentScore.Reward3Count = rewardTemp.RewardNUM3;
		m_CardRaceCurrentScore.RewardItemID1 = rewardTemp.RewardID1;
		m_CardRaceCurrentScore.RewardItemID2 = rewardTemp.RewardID2;
		m_CardRaceCurrentScore.RewardItemID3 = rewardTemp.RewardID3;
	}

	/// <summary>
	/// Forge-only refresh. It follows the same steps as the forge part of the full sync, including
	/// the topic key and the three rounds.
	/// </summary>
	public void SyncForgeDataFromGameClient()
	{
		string ErrorTitle = LOG_SCOPE + "SyncForgeDataFromGameClient:";

		if (GameClient.GetGameClient().ForgeRace == null)
		{
			Debug.LogError(ErrorTitle + "ForgeRace is null!");
			return;
		}

		APIResult.PlayerForgeRace playerData = GameClient.GetGameClient().ForgeRace.PlayerForgeRace;
		if (_CheckRankInvalid(playerData.NowRank, playerData.RankPercent))
		{
			// do nothing.
		}
		
		m_nForgeGroupID = playerData.GroupId;
		m_nForgeRaceTopicID = m_nForgeGroupID * 100 + playerData.Topic;
		m_ForgeRoundList = new List<ForgeRound>();
		int nDayIndex = GameClient.GetGameClient().GetDayIndex();
		for (int i = 0; i < 3; ++i)
		{
			ForgeRound round = new ForgeRound();
			round.Score = GameClient.GetGameClient().GetForgeScoreString(i);
			if (nDayIndex == i)
			{
				round.Refresh = GameClient.GetGameClient().GetForgeRefresh(i);
			}
			
			m_ForgeRoundList.Add(round);
		}
		UpdateForgeRank();
	}
	
	/// <summary>
	/// Income-only refresh. It stores the group ID and rebuilds the income rank lists; the reward
	/// rows follow the new group on their next lookup.
	/// </summary>
	public void SyncIncomeDataFromGameClient()
	{
		string ErrorTitle = LOG_SCOPE + "SyncIncomeDataFromGameClient:";
		
		if (GameClient.GetGameClient().IncomeRace == null)
		{
			Debug.LogError(ErrorTitle + "IncomeRace is null!");
			return;
		}
		
		APIResult.PlayerIncomeRace playerData = GameClient.GetGameClient().IncomeRace.PlayerIncomeRace;
		if (_CheckRankInvalid(playerData.NowRank, playerData.RankPercent))
		{
			// do nothing.
		}
		
		m_nIncomeGroupID = playerData.GroupId;
		UpdateIncomeRank();
	}
	
	/// <summary>
	/// Asset-only refresh. It stores the group ID and rebuilds the asset rank lists; the reward
	/// rows follow the new group on their next lookup.
	/// </summary>
	public void SyncAssetDataFromGameClient()
	{
		string ErrorTitle = LOG_SCOPE + "SyncAssetDataFromGameClient:";
		
		if (GameClient.GetGameClient().AssetRace == null)
		{
			Debug.LogError(ErrorTitle + "AssetRace is null!");
			return;
		}
		
		APIResult.PlayerAssetRace playerData = GameClient.GetGameClient().AssetRace.PlayerAssetRace;
		if (_CheckRankInvalid(playerData.NowRank, playerData.RankPercent))
		{
			// do nothing.
		}
		
		m_nAssetGroupID = playerData.GroupId;
		UpdateAssetRank();
	}
	
	/// <summary>
	/// Rebuilds both forge rank lists from scratch. A row is flagged IsMyRank when its Uid equals
	/// the local player's Uid. Requires ForgeRace and both of its arrays to be non-null; both
	/// callers check ForgeRace first.
	/// </summary>
	private void UpdateForgeRank()
	{
		m_ForgeRankTop10List = new List<Rank>();
		
		APIResult.ForgeRaceTopTen[] TopTenArray = GameClient.GetGameClient().ForgeRace.ForgeRaceTopTen;
		for (int i = 0; i < TopTenArray.Length; ++i)
		{
			Rank rankTemp = new Rank();
			rankTemp.RankID = TopTenArray[i].NowRank.ToString();
			rankTemp.Score = TopTenArray[i].Total.ToString();
			rankTemp.ShopName = _FilterEmptyName(TopTenArray[i].ShopName);
			rankTemp.Score = TopTenArray[i].Total.ToString();
			rankTemp.ConnectId = TopTenArray[i].ConnectId;
			
			// The row is added before the flag is set. The flag still shows because the list holds
			// the same object.
			m_ForgeRankTop10List.Add(rankTemp);
			
			if (TopTenArray[i].Uid == GameClient.GetGameClient().PlayerInfoData.Uid)
			{
				rankTemp.IsMyRank = true;
			}
		}
		
		m_ForgeRankMyRankList = new List<Rank>();
		APIResult.ForgeRaceMyRank[] MyRankArray = GameClient.GetGameClient().ForgeRace.ForgeRaceMyRank;
		for (int i = 0; i < MyRankArray.Length; ++i)
		{
			Rank rankTemp = new Rank();
			rankTemp.RankID = MyRankArray[i].NowRank.ToString();
			rankTemp.Score = MyRankArray[i].Total.ToString();
			rankTemp.ShopName = _FilterEmptyName(MyRankArray[i].ShopName);
			rankTemp.Score = MyRankArray[i].Total.ToString();
			rankTemp.ConnectId = MyRankArray[i].ConnectId;
			
			m_ForgeRankMyRankList.Add(rankTemp);
			
			if (MyRankArray[i].Uid == GameClient.GetGameClient().PlayerInfoData.Uid)
			{
				rankTemp.IsMyRank = true;
			}
		}
		
		// Sort uses Rank's default comparer, so Rank must implement IComparable, or List.Sort
		// throws InvalidOperationException. The top-ten list is not sorted.
		m_ForgeRankMyRankList.Sort();
	}
	
	/// <summary>
	/// Same steps as UpdateForgeRank, applied to IncomeRace's arrays.
	/// </summary>
	private void UpdateIncomeRank()
	{
		m_IncomeRankTop10List = new List<Rank>();
		
		APIResult.IncomeTopTen[] TopTenArray = GameClient.GetGameClient().IncomeRace.IncomeTopTen;
		for (int i = 0; i < TopTenArray.Length; ++i)
		{
			Rank rankTemp = new Rank();
			rankTemp.RankID = TopTenArray[i].NowRank.ToString();
			rankTemp.Score = TopTenArray[i].Total.ToString();
			rankTemp.ShopName = _FilterEmptyName(TopTenArray[i].ShopName);
			rankTemp.Score = TopTenArray[i].Total.ToString();
			rankTemp.ConnectId = TopTenArray[i].ConnectId;
			
			m_IncomeRankTop10List.Add(rankTemp);
			
			if (TopTenArray[i].Uid == GameClient.GetGameClient().PlayerInfoData.Uid)
			{
				rankTemp.IsMyRank = true;
			}
		}
		
		m_IncomeRankMyRankList = new List<Rank>();
		APIResult.IncomeMyRank[] MyRankArray = GameClient.GetGameClient().IncomeRace.IncomeMyRank;
		for (int i = 0; i < MyRankArray.Length; ++i)
		{
			Rank rankTemp = new Rank();
			rankTemp.RankID = MyRankArray[i].NowRank.ToString();
			rankTemp.Score = MyRankArray[i].Total.ToString();
			rankTemp.ShopName = _FilterEmptyName(MyRankArray[i].ShopName);
			rankTemp.Score = MyRankArray[i].Total.ToString();
			rankTemp.ConnectId = MyRankArray[i].ConnectId;
			
			m_IncomeRankMyRankList.Add(rankTemp);
			
			if (MyRankArray[i].Uid == GameClient.GetGameClient().PlayerInfoData.Uid)
			{
				rankTemp.IsMyRank = true;
			}
		}
		
		m_IncomeRankMyRankList.Sort();
	}
	
	/// <summary>
	/// Same steps as UpdateForgeRank, applied to AssetRace's arrays.
	/// </summary>
	private void UpdateAssetRank()
	{
		m_AssetRankTop10List = new List<Rank>();
		
		APIResult.AssetTopTen[] TopTenArray = GameClient.GetGameClient().AssetRace.AssetTopTen;
		for (int i = 0; i < TopTenArray.Length; ++i)
		{
			Rank rankTemp = new Rank();
			rankTemp.RankID = TopTenArray[i].NowRank.ToString();
			rankTemp.Score = TopTenArray[i].Total.ToString();
			rankTemp.ShopName = _FilterEmptyName(TopTenArray[i].ShopName);
			rankTemp.Score = TopTenArray[i].Total.ToString();
			rankTemp.ConnectId = TopTenArray[i].ConnectId;
			
			m_AssetRankTop10List.Add(rankTemp);
			
			if (TopTenArray[i].Uid == GameClient.GetGameClient().PlayerInfoData.Uid)
			{
				rankTemp.IsMyRank = true;
			}
		}
		
		m_AssetRankMyRankList = new List<Rank>();
		APIResult.AssetMyRank[] MyRankArray = GameClient.GetGameClient().AssetRace.AssetMyRank;
		for (int i = 0; i < MyRankArray.Length; ++i)
		{
			Rank rankTemp = new Rank();
			rankTemp.RankID = MyRankArray[i].NowRank.ToString();
			rankTemp.Score = MyRankArray[i].Total.ToString();
			rankTemp.ShopName = _FilterEmptyName(MyRankArray[i].ShopName);
			rankTemp.Score = MyRankArray[i].Total.ToString();
			rankTemp.ConnectId = MyRankArray[i].ConnectId;
			
			m_AssetRankMyRankList.Add(rankTemp);
			
			if (MyRankArray[i].Uid == GameClient.GetGameClient().PlayerInfoData.Uid)
			{
				rankTemp.IsMyRank = true;
			}
		}
		
		m_AssetRankMyRankList.Sort();
	}
	
	/// <summary>
	/// The card version uses ArenaRank. It keeps Total as is and adds win and loss counts plus a
	/// streak label. Only the my-rank rows get the IsMyRank flag.
	/// </summary>
	private void UpdateCardRank()
	{
		m_CardRankTop10List = new List<ArenaRank>();
		APIResult.CardTopTen[] TopTenArray = GameClient.GetGameClient().CardRace.CardTopTen;
		for (int i = 0; i < TopTenArray.Length; ++i)
		{
			ArenaRank rankTemp = new ArenaRank();
			rankTemp.Rank = TopTenArray[i].NowRank.ToString();
			rankTemp.Score = TopTenArray[i].Total;
			rankTemp.ShopName = _FilterEmptyName(TopTenArray[i].ShopName);
			rankTemp.Win = TopTenArray[i].WinCount.ToString();
			rankTemp.Lose = TopTenArray[i].LoseCount.ToString();
			// The streak label is empty when KeepWin is 0 or less.
			rankTemp.Straight = GetStraightWin(TopTenArray[i].KeepWin);
			rankTemp.ConnectId = TopTenArray[i].ConnectId;
			
			m_CardRankTop10List.Add(rankTemp);
		}
		
		m_CardRankMyRankList = new List<ArenaRank>();
		APIResult.CardMyRank[] MyRankArray = GameClient.GetGameClient().CardRace.CardMyRank;
		for (int i = 0; i < MyRankArray.Length; ++i)
		{
			ArenaRank rankTemp = new ArenaRank();
			rankTemp.Rank = MyRankArray[i].NowRank.ToString();
			rankTemp.Score = MyRankArray[i].Total;
			rankTemp.ShopName = _FilterEmptyName(MyRankArray[i].ShopName);
			rankTemp.Win = MyRankArray[i].WinCount.ToString();
			rankTemp.Lose = MyRankArray[i].LoseCount.ToString();
			rankTemp.Straight = GetStraightWin(MyRankArray[i].KeepWin);
			rankTemp.ConnectId = MyRankArray[i].ConnectId;
			
			m_CardRankMyRankList.Add(rankTemp);
			
			if (MyRankArray[i].Uid == GameClient.GetGameClient().PlayerInfoData.Uid)
			{
				rankTemp.IsMyRank = true;
			}
		}
		
		// Sorted with ArenaRank's default comparer, which has the same IComparable requirement.
		m_CardRankMyRankList.Sort();
	}
	
	/// <summary>
	/// Only an exact empty string becomes "..", so the name cell is never blank; null is returned
	/// unchanged.
	/// </summary>
	private string _FilterEmptyName(string sName)
	{
		if (sName == string.Empty)
		{
			return "..";
		}
		return sName;
	}
	
	/// <summary>
	/// Returns true, and logs, when rank and percent do not fit together. A rank must be at least
	/// 1. Ranks 1 to 10 must carry percent -1. Rank 11 and above needs a percent from 0 to 100.
	/// Examples: (5, -1) is valid, (5, 20) is invalid, (15, 101) is invalid, (15, 30) is valid.
	/// </summary>
	private bool _CheckRankInvalid(int Rank, int RankPercent)
	{
		string ErrorTitle = LOG_SCOPE + "OpenArenaRewardUI:";
		if (Rank <= 0)
		{
			Debug.LogError(ErrorTitle + "名次必為>=1, Rank=" + Rank + ", Per=" + RankPercent);
			return true;
		}
		else
		{
			if (Rank >= 1 && Rank <= 10 && RankPercent != -1)
			{
				Debug.LogError(ErrorTitle + "前10名, 沒有%數(-1), Rank=" + Rank + ", Per=" + RankPercent);
				return true;
			}
			else if (Rank >= 11)
			{
				if (RankPercent < 0 || RankPercent > 100)
				{
					Debug.LogError(ErrorTitle + " >10名, 0%~100%, Rank=" + Rank + ", Per=" + RankPercent);
					return true;
				}
			}
		}
		return false;
	}
	
	// Races Rewards
	public ForgeRaceRewardTemplate GetMyForgeRaceReward(int Rank, int RankPercent)
	{
		// Finds the first reward row for the forge group that covers this rank. Invalid input
		// returns null before the table is touched.
		if (_CheckRankInvalid(Rank, RankPercent) )
		{
			return null;
		}
		// Rebuilds the cached rows if the forge group changed since the last lookup.
		UpdateForgeRaceRewardList();
		for (int i = 0; i < m_ForgeRaceRewardList.Count; ++i)
		{
			ForgeRaceRewardTemplate RewardTemp = m_ForgeRaceRewardList[i];
			bool bFound = false;
			// A row with both ranks at -1 matches on percent, inclusive. Example: BeginPercent 0
			// and EndPercent 10 match a player at rank 40 with percent 8. A top-ten player has
			// percent -1, so such a row reaches them only if its BeginPercent is -1 or lower.
			if (RewardTemp.BeginRank == -1 && RewardTemp.EndRank == -1)
			{
				if (RankPercent >= RewardTemp.BeginPercent && RankPercent <= RewardTemp.EndPercent)
				{
					bFound = true;
				}
			}
			else if (RewardTemp.BeginRank == RewardTemp.EndRank)
			{
				// When begin equals end, the row covers a single rank: row 1..1 matches only rank
				// 1.
				if (Rank == m_ForgeRaceRewardList[i].BeginRank)
				{
					bFound = true;
				}
			}
			else if (Rank >= RewardTemp.BeginRank && Rank <= RewardTemp.EndRank)
			{
				// Otherwise the row is an inclusive range: row 4..10 matches rank 7.
				bFound = true;
			}
			
			if (bFound)
			{
				// The first match wins, so when rows overlap, the table's iteration order decides
				// which one is returned.
				return RewardTemp;
			}
		}
		// Reached when no row covers the rank.
		return null;
	}
	
	/// <summary>
	/// Same matching rules as GetMyForgeRaceReward, applied to the income rows for
	/// m_nIncomeGroupID.
	/// </summary>
	public IncomeRaceRewardTemplate GetMyIncomeRaceReward(int Rank, int RankPercent)
	{
		if (_CheckRankInvalid(Rank, RankPercent) )
		{
			return null;
		}
		UpdateIncomeRaceRewardList();
		for (int i = 0; i < m_IncomeRaceRewardList.Count; ++i)
		{
			IncomeRaceRewardTemplate RewardTemp = m_IncomeRaceRewardList[i];
			bool bFound = false;
			if (RewardTemp.BeginRank == -1 && RewardTemp.EndRank == -1)
			{
				if (RankPercent >= RewardTemp.BeginPercent && RankPercent <= RewardTemp.EndPercent)
				{
					bFound = true;
				}
			}
			else if (RewardTemp.BeginRank == RewardTemp.EndRank)
			{
				if (Rank == m_IncomeRaceRewardList[i].BeginRank)
				{
					bFound = true;
				}
			}
			else if (Rank >= RewardTemp.BeginRank && Rank <= RewardTemp.EndRank)
			{
				bFound = true;
			}
			
			if (bFound)
			{
				return RewardTemp;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Same matching rules as GetMyForgeRaceReward, applied to the asset rows for m_nAssetGroupID.
	/// </summary>
	public AssetRaceRewardTemplate GetMyAssetRaceReward(int Rank, int RankPercent)
	{
		if (_CheckRankInvalid(Rank, RankPercent) )
		{
			return null;
		}
		UpdateAssetRaceRewardList();
		for (int i = 0; i < m_AssetRaceRewardList.Count; ++i)
		{
			AssetRaceRewardTemplate RewardTemp = m_AssetRaceRewardList[i];
			bool bFound = false;
			if (RewardTemp.BeginRank == -1 && RewardTemp.EndRank == -1)
			{
				if (RankPercent >= RewardTemp.BeginPercent && RankPercent <= RewardTemp.EndPercent)
				{
					bFound = true;
				}
			}
			else if (RewardTemp.BeginRank == RewardTemp.EndRank)
			{
				if (Rank == m_AssetRaceRewardList[i].BeginRank)
				{
					bFound = true;
				}
			}
			else if (Rank >= RewardTemp.BeginRank && Rank <= RewardTemp.EndRank)
			{
				bFound = true;
			}
			
			if (bFound)
			{
				return RewardTemp;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Same matching rules, applied to the card rows. Card rows are selected by the group type of
	/// the player's card group.
	/// </summary>
	public CardRaceRewardTemplate GetMyCardRaceReward(int Rank, int RankPercent)
	{
		if (_CheckRankInvalid(Rank, RankPercent) )
		{
			return null;
		}
		UpdateCardRaceRewardList();
		for (int i = 0; i < m_CardRaceRewardList.Count; ++i)
		{
			CardRaceRewardTemplate RewardTemp = m_CardRaceRewardList[i];
			bool bFound = false;
			if (RewardTemp.BeginRank == -1 && RewardTemp.EndRank == -1)
			{
				if (RankPercent >= RewardTemp.BeginPercent && RankPercent <= RewardTemp.EndPercent)
				{
					bFound = true;
				}
			}
			else if (RewardTemp.BeginRank == RewardTemp.EndRank)
			{
				if (Rank == m_CardRaceRewardList[i].BeginRank)
				{
					bFound = true;
				}
			}
			else if (Rank >= RewardTemp.BeginRank && Rank <= RewardTemp.EndRank)
			{
				bFound = true;
			}
			
			if (bFound)
			{
				return RewardTemp;
			}
		}
		return null;
	}
	
	//Forge methods
	public uint GetForgeRaceTopicID()
	{
		// Cast to uint to match the schedule table's key type.
		return (uint)m_nForgeRaceTopicID;
	}

	public ForgeRaceScheduleTemplate GetForgeScheduleTemplate()
	{
		// Returns null when no schedule exists for the topic key; GetForgeTargetWeapon handles
		// that case.
		return TableManager.GetForgeRaceScheduleTemplate(GetForgeRaceTopicID());
	}

	/// <summary>
	/// Refreshes the asset rows first, then returns the display row at Index. An out-of-range Index
	/// falls back to row 0, which throws ArgumentOutOfRangeException when the group has no rows.
	/// </summary>
	public ArenaReward GetAssetReward(int Index)
	{
		UpdateAssetRaceRewardList();
		if (m_AssetRewardList == null)
		{
			return null;
		}
		if (Index >= 0 && Index < m_AssetRewardList.Count)
		{
			return m_AssetRewardList[Index];
		}
		return m_AssetRewardList[0];
	}

	/// <summary>
	/// Same steps as GetAssetReward, applied to the income display rows.
	/// </summary>
	public ArenaReward GetIncomeReward(int Index)
	{
		UpdateIncomeRaceRewardList();
		if (m_IncomeArenaRewardList == null)
		{
			return null;
		}
		if (Index >= 0 && Index < m_IncomeArenaRewardList.Count)
		{
			return m_IncomeArenaRewardList[Index];
		}
		return m_IncomeArenaRewardList[0];
	}

	/// <summary>
	/// Same steps as GetAssetReward, applied to the forge display rows.
	/// </summary>
	public ArenaReward GetForgeReward(int Index)
	{
		UpdateForgeRaceRewardList();
		if (m_ForgeArenaRewardList == null)
		{
			return null;
		}
		if (Index >= 0 && Index < m_ForgeArenaRewardList.Count)
		{
			return m_ForgeArenaRewardList[Index];
		}
		return m_ForgeArenaRewardList[0];
	}
	
	/// <summary>
	/// The rank getters return null for an unsynced race or an out-of-range index. The reward
	/// getters differ: they fall back to row 0.
	/// </summary>
	public Rank GetForgeRankTop10(int Index)
	{
		if (m_ForgeRankTop10List == null)
		{
			return null;
		}
		if (Index >= 0 && Index < m_ForgeRankTop10List.Count)
		{
			return m_ForgeRankTop10List[Index];
		}
		return null;
	}
	
	public Rank GetForgeRankMyRank(int Index)
	{
		if (m_ForgeRankMyRankList == null)
		{
			return null;
		}
		if (Index >= 0 && Index < m_ForgeRankMyRankList.Count)
		{
			return m_ForgeRankMyRankList[Index];
		}
		return null;
	}
	
	public Rank GetIncomeRankTop10(int Index)
	{
		if (m_IncomeRankTop10List == null)
		{
			return null;
		}
		if (Index >= 0 && Index < m_IncomeRankTop10List.Count)
		{
			return m_IncomeRankTop10List[Index];
		}
		return null;
	}
	
	public Rank GetIncomeRankMyRank(int Index)
	{
		if (m_IncomeRankMyRankList == null)
		{
			return null;
		}
		if (Index >= 0 && Index < m_IncomeRankMyRankList.Count)
		{
			return m_IncomeRankMyRankList[Index];
		}
		return null;
	}
	
	public Rank GetAssetRankTop10(int Index)
	{
		if (m_AssetRankTop10List == null)
		{
			return null;
		}
		if (Index >= 0 && Index < m_AssetRankTop10List.Count)
		{
			return m_AssetRankTop10List[Index];
		}
		return null;
	}
	
	public Rank GetAssetRankMyRank(int Index)
	{
		if (m_AssetRankMyRankList == null)
		{
			return null;
		}
		if (Index >= 0 && Index < m_AssetRankMyRankList.Count)
		{
			return m_AssetRankMyRankList[Index];
		}
		return null;
	}
	
	/// <summary>
	/// An out-of-range index falls back to the first round.
	/// </summary>
	public ForgeRound GetForgeRound(int Index)
	{
		if (m_ForgeRoundList == null)
		{
			return null;
		}
		if (Index >= 0 && Index < m_ForgeRoundList.Count)
		{
			return m_ForgeRoundList[Index];
		}
		return m_ForgeRoundList[0];
	}
	
	/// <summary>
	/// Rebuilds the weapon summary on each call. With no schedule for the topic key, every text
	/// field is "Unknown" and a fixed sprite is used. Otherwise MatchArm1 gives the weapon type for
	/// the name and attribute text, and rank and score come from the client.
	/// </summary>
	public ForgeTargetWeapon GetForgeTargetWeapon()
	{
		ForgeRaceScheduleTemplate ScheduleTemp = GetForgeScheduleTemplate();
		if (ScheduleTemp == null)
		{
			m_ForgeTargetWeapon = new ForgeTargetWeapon();
			m_ForgeTargetWeapon.Requirement = "Unknown";
			m_ForgeTargetWeapon.WeaponName = "Unknown";
			m_ForgeTargetWeapon.SpriteName = "CollectWB02";
			m_ForgeTargetWeapon.Rank = "Unknown";
			m_ForgeTargetWeapon.Score = "Unknown";
		}
		else
		{
			EWeaponType wType = WeaponSystem.GetInstance().GetEWeaponType(ScheduleTemp.MatchArm1);
			m_ForgeTargetWeapon = new ForgeTargetWeapon();
			m_ForgeTargetWeapon.Requirement = QuamezoHelper.GetWeaponAttributeName(wType);
			m_ForgeTargetWeapon.WeaponName = QuamezoHelper.GetWeaponName(wType);
			m_ForgeTargetWeapon.SpriteName = ScheduleTemp.PIC;
			m_ForgeTargetWeapon.Rank = GameClient.GetGameClient().GetForgeNowRankString();
			m_ForgeTargetWeapon.Score = GameClient.GetGameClient().GetForgeTotalScore().ToString();
		}

		return m_ForgeTargetWeapon;
	}
	
	/// <summary>
	/// ReportID is an index into the list, not the record Id that is stored as RevengeID.
	/// </summary>
	public BattleReport GetBattleReport(int ReportID)
	{
		if (m_BattleReportList == null)
		{
			return null;
		}
		if (ReportID >= 0 && ReportID < m_BattleReportList.Count)
		{
			return m_BattleReportList[ReportID];
		}
		return null;
	}
	
	/// <summary>
	/// Replaces the report list only when records exist. When they are null, the previous list
	/// stays in place.
	/// </summary>
	public void UpdateCardRaceRecords()
	{
		if (GameClient.GetGameClient().CardRaceRecords != null)
		{
			m_BattleReportList = new List<BattleReport>();
			APIResult.Record[] recordArray = GameClient.GetGameClient().CardRaceRecords;
			for (int i = 0; i < recordArray.Length; ++i)
			{
				BattleReport rpt = new BattleReport();
				rpt.Info = GetInstance().GetBattleInfo(recordArray[i]);
				// The flags arrive as strings; only "1" counts as true.
				rpt.Win = recordArray[i].WinFlag == "1";
				rpt.Revenge = recordArray[i].AvengeFlag == "1";
				rpt.RevengeID = recordArray[i].Id;
				
				m_BattleReportList.Add(rpt);
			}
		}
		
	}
	
	/// <summary>
	/// Null until a card sync has run.
	/// </summary>
	public ArenaCurrentScore GetArenaCurrentScore()
	{
		return m_CardRaceCurrentScore;
	}

	/// <summary>
	/// Rank here is a row index into the reward display list, not a player's rank.
	/// </summary>
	public ArenaReward GetCardReward(int Rank)
	{
		UpdateCardRaceRewardList();
		// The display list is built from whatever card reward rows are loaded at that moment.
		// Later calls reuse it until those rows are rebuilt.
		if (m_CardRewardList == null)
		{
			m_CardRewardList = new List<ArenaReward>();
			for (int i = 0; i < m_CardRaceRewardList.Count; ++i)
			{
				CardRaceRewardTemplate Template = m_CardRaceRewardList[i];
				ArenaReward reward = new ArenaReward();
				reward.Rank = GetRankString(Template.BeginRank, Template.EndRank, Template.BeginPercent, Template.EndPercent);
				reward.Reward1Sprite = GetItemSpriteName(Template.RewardID1);
				reward.Reward1Count = Template.RewardNUM1.ToString();
				reward.Reward2Sprite = GetItemSpriteName(Template.RewardID2);
				reward.Reward2Count = Template.RewardNUM2.ToString();
				reward.Reward3Sprite = GetItemSpriteName(Template.RewardID3);
				reward.Reward3Count = Template.RewardNUM3.ToString();
				m_CardRewardList.Add(reward);
			}
		}
		if (Rank >= 0 && Rank < m_CardRewardList.Count)
		{
			return m_CardRewardList[Rank];
		}
		// An out-of-range index falls back to row 0, which throws when no card rows exist.
		return m_CardRewardList[0];
	}

	public ArenaRank GetArenaRankTop10(int Rank)
	{
		if (m_CardRankTop10List == null)
		{
			return null;
		}
		if (Rank >= 0 && Rank < m_CardRankTop10List.Count)
		{
			return m_CardRankTop10List[Rank];
		}
		Debug.LogError("ArenaDataBridge.GetArenaRankTop10 error, rank ouf of range. rank = " + Rank);
		// An out-of-range index is logged and then answered with the first entry, or null when empty.
		return m_CardRankTop10List.Count > 0 ? m_CardRankTop10List[0] : null;
	}
	/// <summary>
	/// Returns null for an out-of-range index.
	/// </summary>
	public ArenaRank GetMyArenaRank(int Rank)
	{
		if (m_CardRankMyRankList == null)
		{
			return null;
		}
		if (Rank >= 0 && Rank < m_CardRankMyRankList.Count)
		{
			return m_CardRankMyRankList[Rank];
		}
		return null;
	}
	
	public int GetCardGroupID()
	{
		return m_nCardGroupID;
	}
	
	/// <summary>
	/// Loads the card reward rows whose GroupType equals the GroupType of the player's card group,
	/// so groups that share a type also share rewards.
	/// </summary>
	private void UpdateCardRaceRewardList()
	{
		string ErrorTitle = LOG_SCOPE + "UpdateCardRaceRewardList:";
		// create vector
		if (m_CardRaceRewardList == null)
		{
			m_CardRaceRewardList = new List<CardRaceRewardTemplate>();
		}
		// already updated
		if (m_CardRaceRewardList.Count > 0 && (long)m_CardRaceRewardList[0].ID == m_nCardGroupID)
		{
			// Returns early when the first cached row's ID equals the card group ID. Otherwise the
			// whole table is scanned again.
			return;
		}
		
		// 1 is the value of eGroupType.DEFAULT_TEAM, and it is kept when the group template is
		// missing.
		uint nGroupType = 1;
		CardRaceGroupTemplate _GroupTemp = TableManager.GetCardRaceGroupTemplate((uint)m_nCardGroupID);
		if (_GroupTemp == null)
		{
			Debug.LogError(ErrorTitle + "_GroupTemp == null, id=" + m_nCardGroupID);
		}
		else
		{
			nGroupType = _GroupTemp.GroupType;
		}
		
		
		m_CardRaceRewardList.Clear();
		// Drops the display rows so GetCardReward rebuilds them from the new templates.
		m_CardRewardList = null;
		foreach(KeyValuePair<Peldevio.TableKey, EntityLibrary.CardRaceRewardTemplate> template in TableManager.GetCardRaceRewardTemplateTable().m_Container)
		{
			if (template.Value.GroupType == nGroupType)
			{
				m_CardRaceRewardList.Add(template.Value);
			}
		}
		
		// An empty result is only logged. The count stays 0, so the next call scans the table
		// again.
		if (m_CardRaceRewardList.Count == 0)
		{
			Debug.LogError(ErrorTitle + "m_CardRaceRewardList is empty, groupid = " + m_nCardGroupID);
		}
	}
	
	/// <summary>
	/// Refreshes first so the count matches the current group.
	/// </summary>
	public int GetCardRewardCount()
	{
		UpdateCardRaceRewardList();
		return m_CardRaceRewardList.Count;
	}

	/// <summary>
	/// Counts the group templates that share the GroupType of the player's group. Example: groups
	/// of types 1, 1, 1 and 2, with the player in a type-1 group, give 3. A missing template for
	/// the player's group returns 1.
	/// </summary>
	public int GetArenaCardGroupCount()
	{
		CardRaceGroupTemplate _GroupTemp = TableManager.GetCardRaceGroupTemplate((uint)m_nCardGroupID);
		if (_GroupTemp == null)
		{
			return 1;
		}
		int nGroupCount = 0;
		foreach(KeyValuePair<Peldevio.TableKey, EntityLibrary.CardRaceGroupTemplate> template in TableManager.GetCardRaceGroupTemplateTable().m_Container)
		{
			nGroupCount += template.Value.GroupType == _GroupTemp.GroupType? 1: 0;
		}
		return nGroupCount;
	}

	/// <summary>
	/// Converts one forge reward row into display strings. The sprite names are empty for unknown
	/// items.
	/// </summary>
	public ArenaReward GetArenaRewardFromTable(ForgeRaceRewardTemplate Template)
	{
		ArenaReward reward = new ArenaReward();
		reward.Rank = GetRankString(Template.BeginRank, Template.EndRank, Template.BeginPercent, Template.EndPercent);
		reward.Reward1Sprite = GetItemSpriteName(Template.RewardID1);
		reward.Reward1Count = Template.RewardNUM1.ToString();
		reward.Reward2Sprite = GetItemSpriteName(Template.RewardID2);
		reward.Reward2Count = Template.RewardNUM2.ToString();
		reward.Reward3Sprite = GetItemSpriteName(Template.RewardID3);
		reward.Reward3Count = Template.RewardNUM3.ToString();

		return reward;
	}

	/// <summary>
	/// Rebuilds the forge rows and their display rows when the cache is empty or the first row's
	/// GroupType no longer equals m_nForgeGroupID. Here the group ID is compared with GroupType
	/// directly, with no group-template lookup step.
	/// </summary>
	private void UpdateForgeRaceRewardList()
	{
		// create vector
		if (m_ForgeRaceRewardList == null)
		{
			m_ForgeRaceRewardList = new List<ForgeRaceRewardTemplate>();
		}
		// already updated
		if (m_ForgeRaceRewardList.Count > 0 && (long)m_ForgeRaceRewardList[0].GroupType == m_nForgeGroupID)
		{
			return;
		}
		
		m_ForgeRaceRewardList.Clear();
		foreach(KeyValuePair<Peldevio.TableKey, EntityLibrary.ForgeRaceRewardTemplate> template in TableManager.GetForgeRaceRewardTemplateTable().m_Container)
		{
			if ((long)template.Value.GroupType == m_nForgeGroupID)
			{
				m_ForgeRaceRewardList.Add(template.Value);
			}
		}

		// The display rows are rebuilt together with the templates, so GetForgeReward's indexes
		// line up with m_ForgeRaceRewardList.
		m_ForgeArenaRewardList = new List<ArenaReward>();
		for (int i = 0; i < m_ForgeRaceRewardList.Count; ++i)
		{
			m_ForgeArenaRewardList.Add(GetArenaRewardFromTable(m_ForgeRaceRewardList[i]));
		}
	}
	
	public int GetForgeRewardCount()
	{
		UpdateForgeRaceRewardList();
		return m_ForgeRaceRewardList.Count;
	}
	
	/// <summary>
	/// Same cache rule as the forge version, keyed on m_nIncomeGroupID.
	/// </summary>
	private void UpdateIncomeRaceRewardList()
	{
		// create vector
		if (m_IncomeRaceRewardList == null)
		{
			m_IncomeRaceRewardList = new List<IncomeRaceRewardTemplate>();
		}
		// already updated
		if (m_IncomeRaceRewardList.Count > 0 && (long)m_IncomeRaceRewardList[0].GroupType == m_nIncomeGroupID)
		{
			return;
		}
		
		m_IncomeRaceRewardList.Clear();
		foreach(KeyValuePair<Peldevio.TableKey, EntityLibrary.IncomeRaceRewardTemplate> template in TableManager.GetIncomeRaceRewardTemplateTable().m_Container)
		{
			if ((long)template.Value.GroupType == m_nIncomeGroupID)
			{
				m_IncomeRaceRewardList.Add(template.Value);
			}
		}
		
		// Display rows are rebuilt alongside the templates, so the indexes match GetIncomeReward.
		m_IncomeArenaRewardList = new List<ArenaReward>();
		for (int i = 0; i < m_IncomeRaceRewardList.Count; ++i)
		{
			IncomeRaceRewardTemplate Template = m_IncomeRaceRewardList[i];
			ArenaReward reward = new ArenaReward();
			reward.Rank = GetRankString(Template.BeginRank, Template.EndRank, Template.BeginPercent, Template.EndPercent);
			reward.Reward1Sprite = GetItemSpriteName(Template.RewardID1);
			reward.Reward1Count = Template.RewardNUM1.ToString();
			reward.Reward2Sprite = GetItemSpriteName(Template.RewardID2);
			reward.Reward2Count = Template.RewardNUM2.ToString();
			reward.Reward3Sprite = GetItemSpriteName(Template.RewardID3);
			reward.Reward3Count = Template.RewardNUM3.ToString();
			m_IncomeArenaRewardList.Add(reward);
		}

	}
	
	public int GetIncomeRewardCount()
	{
		UpdateIncomeRaceRewardList();
		return m_IncomeRaceRewardList.Count;
	}
	
	/// <summary>
	/// Same cache rule as the forge version, keyed on m_nAssetGroupID; the display rows are rebuilt
	/// together with the templates.
	/// </summary>
	private void UpdateAssetRaceRewardList()
	{
		// create vector
		if (m_AssetRaceRewardList == null)
		{
			m_AssetRaceRewardList = new List<AssetRaceRewardTemplate>();
		}
		// already updated
		if (m_AssetRaceRewardList.Count > 0 && (long)m_AssetRaceRewardList[0].GroupType == m_nAssetGroupID)
		{
			return;
		}
		
		m_AssetRaceRewardList.Clear();
		foreach(KeyValuePair<Peldevio.TableKey, EntityLibrary.AssetRaceRewardTemplate> template in TableManager.GetAssetRaceRewardTemplateTable().m_Container)
		{
			if ((long)template.Value.GroupType == m_nAssetGroupID)
			{
				m_AssetRaceRewardList.Add(template.Value);
			}
		}
		
		m_AssetRewardList = new List<ArenaReward>();
		for (int i = 0; i < m_AssetRaceRewardList.Count; ++i)
		{
			AssetRaceRewardTemplate Template = m_AssetRaceRewardList[i];
			ArenaReward reward = new ArenaReward();
			reward.Rank = GetRankString(Template.BeginRank, Template.EndRank, Template.BeginPercent, Template.EndPercent);
			reward.Reward1Sprite = GetItemSpriteName(Template.RewardID1);
			reward.Reward1Count = Template.RewardNUM1.ToString();
			reward.Reward2Sprite = GetItemSpriteName(Template.RewardID2);
			reward.Reward2Count = Template.RewardNUM2.ToString();
			reward.Reward3Sprite = GetItemSpriteName(Template.RewardID3);
			reward.Reward3Count = Template.RewardNUM3.ToString();
			m_AssetRewardList.Add(reward);
		}
	}
	
	public int GetAssetRewardCount()
	{
		UpdateAssetRaceRewardList();
		return m_AssetRaceRewardList.Count;
	}

	
	/// <summary>
	/// Used by UpdateCardRaceRecords. It picks a text key by QueryType from 1 to 8 and fills in
	/// rival name, rival rank and score. Any other value returns a fixed fallback string.
	/// </summary>
	private string GetBattleInfo(APIResult.Record RaceRecord)
	{
		if (RaceRecord.QueryType == 1)
		{
			return StringTranslator.GetText("CARD_ARENA_WIN", RaceRecord.RivalName, RaceRecord.RivalRank, RaceRecord.Score);
		}
		else if (RaceRecord.QueryType == 2)
		{
			return StringTranslator.GetText("CARD_ARENA_LOSE", RaceRecord.RivalName, RaceRecord.RivalRank, RaceRecord.Score);
		}
		else if (RaceRecord.QueryType == 3)
		{
			return StringTranslator.GetText("CARD_ARENA_DEFEAT", RaceRecord.RivalName, RaceRecord.RivalRank, RaceRecord.Score);
		}
		else if (RaceRecord.QueryType == 4)
		{
			return StringTranslator.GetText("CARD_ARENA_DEFEMD", RaceRecord.RivalName, RaceRecord.RivalRank, RaceRecord.Score);
		}
		else if (RaceRecord.QueryType == 5)
		{
			return StringTranslator.GetText("CARD_ARENA_REV_WIN", RaceRecord.RivalName, RaceRecord.RivalRank, RaceRecord.Score);
		}
		else if (RaceRecord.QueryType == 6)
		{
			return StringTranslator.GetText("CARD_ARENA_REV_LOSE", RaceRecord.RivalName, RaceRecord.RivalRank, RaceRecord.Score);
		}
		else if (RaceRecord.QueryType == 7)
		{
			return StringTranslator.GetText("CARD_ARENA_REV_DEFEAT", RaceRecord.RivalName, RaceRecord.RivalRank, RaceRecord.Score);
		}
		else if (RaceRecord.QueryType == 8)
		{
			return StringTranslator.GetText("CARD_ARENA_REV_DEFEND", RaceRecord.RivalName, RaceRecord.RivalRank, RaceRecord.Score);
		}

		return "Unkonw!";
	}
	
	private string GetStraightWin(int StraightWin)
	{
		if (StraightWin > 0)
		{
			return StringTranslator.GetText("CARD_ARENA_STRAIGHTWIN", StraightWin.ToString());
		}
		return string.Empty;
	}

	/// <summary>
	/// Formats a reward row's range using the same three shapes as the reward lookup. (-1, -1, 10,
	/// 30) gives the percentage text with 10 and 30. (3, 3, ...) gives a single rank. (4, 10, ...)
	/// gives a rank range.
	/// </summary>
	public string GetRankString(int BeginRank, int EndRank, int BeginPercent, int EndPercent)
	{
		if (BeginRank == -1 && EndRank == -1)
		{
			return StringTranslator.GetText("CARD_ARENA_RANK_PERCENTAGE", BeginPercent.ToString(), EndPercent.ToString());
		}
		else if (BeginRank == EndRank)
		{
			return StringTranslator.GetText("CARD_ARENA_RANK", BeginRank.ToString());
		}
		else
		{
			return StringTranslator.GetText("CARD_ARENA_RANK_RANK", BeginRank.ToString(), EndRank.ToString());
		}
	}

	/// <summary>
	/// Returns an empty string when the item is missing, and UpdateRewardSprite treats an empty
	/// name as hidden.
	/// </summary>
	public string GetItemSpriteName(uint ItemID)
	{
		ItemTemplate itemTemp = TableManager.GetItemTemplate(ItemID);
		if (itemTemp != null)
		{
			return itemTemp.Pic;
		}
		return string.Empty;
	}

	/// <summary>
	/// An empty sprite name hides both the sprite and the label, so a reward with an unknown item
	/// shows nothing. Otherwise both are enabled and filled in.
	/// </summary>
	public static void UpdateRewardSprite(UISprite RewardSprite, UILabel RewardLabel, string SpriteName, string Count)
	{
		if (SpriteName == string.Empty)
		{
			RewardSprite.enabled = false;
			RewardLabel.enabled = false;
		}
		else
		{
			RewardSprite.enabled = true;
			RewardLabel.enabled = true;
			RewardSprite.spriteName = SpriteName;
			RewardLabel.text = Count;
		}
	}

	/// <summary>
	/// Returns the Pic of the card group template, or an empty string with a log when the template
	/// is missing.
	/// </summary>
	public string GetArenaCardGroupTextSprite()
	{
		string ErrorTitle = LOG_SCOPE + "GetArenaCardGroupSprite:";
		CardRaceGroupTemplate _Template = TableManager.GetCardRaceGroupTemplate((uint)m_nCardGroupID);
		if (_Template == null)
		{
			Debug.LogError(ErrorTitle + "_Table is null, id=" + m_nCardGroupID);
			return string.Empty;
		}
		
		return _Template.Pic;
	}
}
