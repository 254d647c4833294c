/*
 * Builds a key-to-text map from the static string table in the language chosen by
 * LanguageFunction.LangType, then serves translations by key and fills <1> to <4> placeholders.
 * ParserTable, run through OnInit, must come before key lookups and must run again after the
 * language changes, since the map holds one language only. GetText(uint) reads the table directly
 * instead. Unknown keys fall back to the key itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class StringTranslator
{
	public const string LOG_SCOPE = "StringTranslator:";
	private static Dictionary<string, string> m_Map = new Dictionary<string, string>();
	static private bool m_IsShowLog = false;

	public static void OnInit()
	{
		ParserTable();
	}
	public static void OnRelease()
	{
		m_Map.Clear();
	}

	public static void ParserTable()
	{
		// Cleared first so that a reparse after a language switch leaves no entries from the
		// previous language.
		m_Map.Clear();

		foreach (KeyValuePair<Peldevio.TableKey, EntityLibrary.StaticString> s in EntityLibrary.TableManager.GetStaticStringTable().m_Container)
		{
			if(m_IsShowLog)	Debug.Log(LOG_SCOPE + "ParserTable , Key:" + s.Value.Key);

			// On a duplicate key the first entry wins and later ones are only logged; a language
			// outside the two cases adds nothing, so every lookup then falls back to its key.
			if(m_Map.ContainsKey(s.Value.Key))
			{
				Debug.LogError(LOG_SCOPE + "ParserTable , Key:" + s.Value.Key + " already exist");
			}
			else
			{
				switch(LanguageFunction.LangType)
				{
					// The table stores line breaks as the two characters backslash and n; Replace
					// turns them into real line feeds.
					case ELanguageType.ELT_CHINESE_TRADITIONAL: m_Map.Add(s.Value.Key, s.Value.TraditionalText.Replace("\\n", "\n")); break;
					case ELanguageType.ELT_ENGLISH: m_Map.Add(s.Value.Key, s.Value.EnglishText.Replace("\\n", "\n")); break;
				}
			} // if(m_Map.ContainsKey(s.Value.Key))
		}
	}

	public static string GetText(uint ID)
	{
		EntityLibrary.StaticString d = EntityLibrary.TableManager.GetStaticString(ID);
		string _Text = string.Empty;
		switch(LanguageFunction.LangType)
		{
			case ELanguageType.ELT_CHINESE_TRADITIONAL: _Text = d.TraditionalText.Replace("\\n", "\n"); break;
			case ELanguageType.ELT_ENGLISH: _Text = d.EnglishText.Replace("\\n", "\n"); break;
		}
		return _Text;
	}

	public static string GetText(string Key)
	{
		string sErrMessage = LOG_SCOPE + "GetText:";

		if(Key == string.Empty)
		{
			Debug.LogError(sErrMessage + "GetText , Key is empty");
			return Key;
		}

		string _Text = string.Empty;
		// An unknown key is returned unchanged and without logging, so untranslated text shows its
		// key on screen.
		if (!m_Map.TryGetValue(Key, out _Text))
		{
			return Key;
		}

		if(m_IsShowLog)	Debug.Log(sErrMessage + "GetText , Key:" + Key + ", _Text:" + _Text);
		return _Text;
	}

	public static string GetText(string Key, string Argu1)
	{
		string sErrMessage = LOG_SCOPE + "GetText_2:";

		// 針對有明確需要填 string 情況,
		// 程式就算給空字串, 也不需要印出錯誤訊息
		if (Argu1 == string.Empty) {
			Debug.LogWarning(sErrMessage + "Argu1 is empty, key=" + Key);
		}

		string _Text = GetText(Key);
		// GetText returns the key when it is missing, so this branch only catches a key mapped to
		// empty text.
		if(_Text == string.Empty)
		{
			return Key;
		}
		// Example: a key mapped to "Hi <1>" with Argu1 "Bob" gives "Hi Bob"; every occurrence of
		// <1> is replaced.
		string _Result = _Text.Replace("<1>", Argu1);

		return _Result;
	}

	public static string GetText(string Key, string Argu1, string Argu2)
	{
		string sErrMessage = LOG_SCOPE + "GetText_3:";

		if (Argu2 == string.Empty) {
			Debug.LogWarning (sErrMessage + "Argu2 is empty, key=" + Key);
		}

		// Each wider overload fills the lower placeholders through the next narrower one, then
		// replaces its own; an empty argument only logs a warning and is still substituted.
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
		string sErrMessage = LOG_SCOPE + "GetText_4:";

		if (Argu3 == string.Empty) {
			Debug.LogWarning (sErrMessage + "Argu3 is empty, key=" + Key);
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
		string sErrMessage = LOG_SCOPE + "GetText_5:";

		if (Argu4 == string.Empty) {
			Debug.LogWarning (sErrMessage + "Argu4 is empty, key=" + Key);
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
