/*
 * Loads the by-loading string table into a key-to-text map for one chosen language, serves
 * translations by key with <1> to <4> placeholders, and lists all texts whose keys share a name
 * prefix. The language passed to ParserTable is kept in m_Langu, which GetText(uint) also uses.
 * m_Langu starts as English, while OnInit parses Traditional Chinese.
 */
using System.Collections.Generic;
using UnityEngine;

public class StringTranslatorByLoading
{
	private const string LOG_SCOPE = "StringTranslatorByLoading ";
	private static Dictionary<string, string> m_Map = new Dictionary<string, string>();
	static private bool m_IsShowLog = false;
	public enum Language
	{
		CHINESE_TRADITIONAL,
		ENGLISH
	};
	private static Language m_Langu = Language.ENGLISH;


	// ------------------------------------------------------------
	// public function
	// ------------------------------------------------------------
	public static void OnInit()
	{
		ParserTable(Language.CHINESE_TRADITIONAL);
	}
	public static void OnRelease()
	{
		m_Map.Clear();
	}

	public static void ParserTable(Language Langu)
	{
		// Stored before parsing so that the ID lookup in GetText(uint) follows the same language
		// as the map.
		m_Langu = Langu;
		m_Map.Clear();

		foreach (KeyValuePair<Peldevio.TableKey, EntityLibrary.StaticStringByLoading> s in EntityLibrary.TableManager.GetStaticStringByLoadingTable().m_Container)
		{
			if(m_IsShowLog)	Debug.Log(LOG_SCOPE + "ParserTable , Key:" + s.Value.Key);

			// The first occurrence of a key wins; duplicates are logged and skipped.
			if(m_Map.ContainsKey(s.Value.Key))
			{
				Debug.LogError(LOG_SCOPE + "ParserTable , Key:" + s.Value.Key + " already exist");
			}
			else
			{
				switch(Langu)
				{
					case Language.CHINESE_TRADITIONAL: m_Map.Add(s.Value.Key, s.Value.TraditionalText); break;
					case Language.ENGLISH: m_Map.Add(s.Value.Key, s.Value.EnglishText); break;
				} // switch
			} // if(m_Map.ContainsKey(s.Value.Key))
		}
	}

	// 會把有一樣的名稱都取出來
	// Key 取出來是 key_1, key_2, key_3
	public static List<string> GetSameNameList(string Name)
	{
		List<string> rReturnList = new List<string>();
		foreach (KeyValuePair<string, string> Itemp in m_Map)
		{
			// Matches Name plus an underscore anywhere in the key, not just at its start: for Name
			// "tip", keys "tip_1" and "tip_2" both match. Results come in the map's enumeration
			// order, which is not guaranteed to follow the suffix numbers.
			if(Itemp.Key.Contains(Name + "_"))
				rReturnList.Add(Itemp.Value);
		}
		return rReturnList;
	}

	public static string GetText(uint ID)
	{
		EntityLibrary.StaticStringByLoading d = EntityLibrary.TableManager.GetStaticStringByLoading(ID);
		string _Text = string.Empty;
		switch(m_Langu)
		{
			case Language.CHINESE_TRADITIONAL: _Text = d.TraditionalText; break;
			case Language.ENGLISH: _Text = d.EnglishText; break;
		}
		return _Text;
	}

	public static string GetText(string Key)
	{
		if(Key == string.Empty)
		{
			Debug.LogError(LOG_SCOPE + "GetText , Key is empty");
			return Key;
		}

		string _Text = string.Empty;
		// Unlike the key lookup in StringTranslator, a missing key is logged as an error before
		// the key itself is returned.
		if (!m_Map.TryGetValue(Key, out _Text))
		{
			Debug.LogError(LOG_SCOPE + "GetText , Key:" + Key + " is not exist");
			return Key;
		}

		if(m_IsShowLog)	Debug.Log(LOG_SCOPE + "GetText , Key:" + Key + ", _Text:" + _Text);
		return _Text;
	}

	public static string GetText(string Key, string Argu1)
	{
		// An empty argument aborts with the raw key before any lookup, so the caller gets neither
		// translation nor substitution.
		if(Argu1 == string.Empty)
		{
			Debug.LogError(LOG_SCOPE + "GetText , sArgu1 is empty");
			return Key;
		}

		string _Text = GetText(Key);
		if(_Text == string.Empty)
		{
			return Key;
		}
		string _Result = _Text.Replace("<1>", Argu1);

		return _Result;
	}

	public static string GetText(string Key, string Argu1, string Argu2)
	{
		if(Argu2 == string.Empty)
		{
			Debug.LogError(LOG_SCOPE + "GetText , Argu2 is empty");
			return Key;
		}

		// The narrower overload returns the bare key when any lower argument is empty; that key is
		// then run through this Replace too.
		string _Text = GetText(Key, Argu1);
		if(_Text == string.Empty)
		{
			return Key;
		}
		string _Result = _Text.Replace("<2>", Argu2);

		return _Result;
	}
	
	public static string GetText(string Key, string Argu1, string Argu2, string Argu3)
	{
		if(Argu3 == string.Empty)
		{
			Debug.LogError(LOG_SCOPE + "GetText , sArgu3 is empty");
			return Key;
		}
		
		string _Text = GetText(Key, Argu1, Argu2);
		if(_Text == string.Empty)
		{
			return Key;
		}
		string _Result = _Text.Replace("<3>", Argu3);

        return _Result;
    }
    
    public static string GetText(string Key, string Argu1, string Argu2, string Argu3, string Argu4)
	{
		if(Argu4 == string.Empty)
		{
			Debug.LogError(LOG_SCOPE + "GetText , Argu4 is empty");
			return Key;
		}
		
		string _Text = GetText(Key, Argu1, Argu2, Argu3);
		if(_Text == string.Empty)
		{
			return Key;
		}
		string _Result = _Text.Replace("<4>", Argu4);

		return _Result;
	}
}
