/*
 * Checks and cleans user text against the filtering table. ReplaceFilteringString removes the
 * first table entry found in the text, optionally limited to entries flagged for shop names.
 * IsFilteringString reports whether any entry occurs at all.
 */
using UnityEngine;
using System.Collections.Generic;
using EntityLibrary;
using Peldevio;

public class FilteringSystem
{
	private  static bool m_Showlog = false;

	public enum Type
	{
		ET_ALL,
		ET_SHOP_NAME,
	}
	
	/// <summary>
	/// Returns after the first matching entry, so only that entry's string is removed, though all
	/// of its occurrences are. With entries "ab" and "cd" in that order, "abcd" becomes "cd".
	/// </summary>
	public static string ReplaceFilteringString(string myText ,FilteringSystem.Type FilteringType)
	{
		if (m_Showlog)
		{
			Debug.Log("Filtering, ReplaceFilteringString Start Text:" + myText);
		}
		
		foreach(KeyValuePair<Peldevio.TableKey, EntityLibrary.Filtering> Filtering in TableManager.GetFilteringTable().m_Container)
		{
			bool IsFilteringTest = false;
			
			switch (FilteringType)
			{
				case FilteringSystem.Type.ET_ALL:
					IsFilteringTest = true;
					break;
				case FilteringSystem.Type.ET_SHOP_NAME:
					if (Filtering.Value.ShopName == true)
					{
						IsFilteringTest = true;
					}
					break;
				default:
					Debug.LogError("out of range");
					break;
			}
			
			if (IsFilteringTest)
			{
				if (myText.Contains(Filtering.Value.String))
				{
					if (m_Showlog)
					{
						Debug.Log("Filtering, ReplaceFilteringString End Text:" + myText);
					}
					myText = myText.Replace( Filtering.Value.String , string.Empty);
					return myText;
				}
			}

		}
		return myText;
	}
	
		/// <summary>
		/// Tests every table entry regardless of its ShopName flag, and stops at the first match.
		/// </summary>
		public static bool IsFilteringString(string myText)
	{
		if (m_Showlog)
		{
			Debug.Log("Filtering, ReplaceFilteringString Start Text:" + myText);
		}
		
		foreach(KeyValuePair<Peldevio.TableKey, EntityLibrary.Filtering> Filtering in TableManager.GetFilteringTable().m_Container)
		{
				if (myText.Contains(Filtering.Value.String))
				{
					return true;
				}
		}
		return false;
	}
}
