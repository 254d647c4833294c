/*
 * Ranking row whose RankID string is parsed once into a cached number, which is used to sort rows
 * in ascending order.
 */
using System;

public class Rank :  IEquatable <Rank>, IComparable<Rank>  
{
	public bool IsMyRank = false;
	public string RankID = String.Empty;
	public string ShopName = String.Empty;
	public string Score = String.Empty;
	public string LastRank = String.Empty;
	public string ConnectId = String.Empty;
	int m_RankValue = -1;

	/// <summary>
	/// -1 means not parsed yet. A RankID that fails to parse caches 0, so that row sorts before
	/// rank 1.
	/// </summary>
	public int GetRankValue()
	{
		if(m_RankValue == -1)
		{
			Int32.TryParse(RankID, out m_RankValue);
		}
		return m_RankValue;
	}
	
	public bool  Equals( Rank Other )  
	{ 
		if(Other == null)  
			return false;  
		return this.RankID == Other.RankID; 
	}
	
	public int CompareTo(Rank Other)
	{
		if(Other == null)
			return -1;
		// Ascending: rank 3 against rank 7 gives -4, so rank 3 comes first.
		return this.GetRankValue() - Other.GetRankValue();
	}
	
	public string GetFBUID()
	{
		if(ShopName == String.Empty)
		{
			return String.Empty;
		}
		return ConnectId;
	}
}
