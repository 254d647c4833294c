/*
 * Plain data holders for arena ranking rows, per-rank rewards, the player's current standing and
 * battle reports. Only ArenaRank has behaviour: it orders rows by score from highest to lowest and
 * exposes ConnectId only when a shop name is set.
 */
using System;

public class ArenaRank : IEquatable <ArenaRank>, IComparable<ArenaRank> 
{
	public bool IsMyRank = false;
	public string Rank = String.Empty;
	public string ShopName = String.Empty;
	public string Straight = String.Empty;
	public string Win = String.Empty;
	public string Lose = String.Empty;
	public string ConnectId = String.Empty;
	public int Score ;
	
	/// <summary>
	/// Equality looks at Score alone, so two different players with the same score count as equal.
	/// </summary>
	public bool  Equals( ArenaRank  Other )  
	{ 
		if(Other == null)  
			return false;  
		return ( this.Score == Other.Score);
	}
	
	/// <summary>
	/// Sorts in descending order of score. If this row has 50 and Other has 80, the result is 30,
	/// so this row sorts after Other. A null Other returns -1, which puts non-null rows first.
	/// </summary>
	public int CompareTo(ArenaRank Other)
	{
		if(Other == null)
			return -1;
		return Other.Score - this.Score;
	}

	/// <summary>
	/// Returns an empty string when ShopName is empty, whatever ConnectId holds.
	/// </summary>
	public string GetFBUID()
	{
		if(ShopName == String.Empty)
		{
			return String.Empty;
		}
		return ConnectId;
	}
}

public class ArenaReward
{
	public string Rank = String.Empty;
	public string Reward1Sprite = String.Empty;
	public string Reward1Count = String.Empty;
	public string Reward2Sprite = String.Empty;
	public string Reward2Count = String.Empty;
	public string Reward3Sprite = String.Empty;
	public string Reward3Count = String.Empty;
}

public class ArenaCurrentScore
{
	public string Rank = String.Empty;
	public string RankPercent = String.Empty;
	public string Score = String.Empty; 
	public string TimeUp = String.Empty;

	public string Reward1Sprite = String.Empty;
	public uint Reward1Count;
	public string Reward2Sprite = String.Empty;
	public uint Reward2Count;
	public string Reward3Sprite = String.Empty;
	public uint Reward3Count;

	public uint RewardItemID1;
	public uint RewardItemID2;
	public uint RewardItemID3;
}

public class BattleReport
{

	public string Info;
	public bool Win  = false;
	public bool Revenge = false;
	public int RevengeID = 0;
}
