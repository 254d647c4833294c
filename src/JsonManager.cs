/*
 * Loads a Resources text asset with one JSON object per line into a Hashtable keyed by country,
 * and answers lookups from that table once Start has run.
 */
using UnityEngine;
using System.Collections;

public class JsonManager : MonoBehaviour
{
	public string ResourcesPath = "CountryURL/Data";

	JsonType jsonObj;
	Hashtable urlMaps;
	// Use this for initialization
	void Start()
	{
			
			TextAsset text = (TextAsset)Resources.Load (ResourcesPath, typeof(TextAsset));
		
			if (text == null)
			{
				Debug.LogError ("error! file is not exist");
				return;
			}
		string[] tmpStrs = text.ToString().Split('\n');
		urlMaps = new Hashtable();

		// Skips the final split element, so three records ending in a newline give four pieces, of
		// which only three are parsed. Hashtable.Add throws on a repeated country.
		for (int i = 0 ; i < tmpStrs.Length-1 ; i++)
		{
			jsonObj = JsonHandler.JsonToObject<JsonType>(tmpStrs[i]);
			urlMaps.Add(jsonObj.country,jsonObj);
		}
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

public string GetUrlByCountry(string p_str)
	{
		// An absent country gives null from the Hashtable, and reading .url from it then throws.
		// GetUrlByTitle uses the same country key but returns the title.
		JsonType tmpJsonObj = (JsonType)urlMaps[p_str];
		return tmpJsonObj.url;
	}
public string GetUrlByTitle(string p_str)
	{
		JsonType tmpJsonObj = (JsonType)urlMaps[p_str];
		return tmpJsonObj.title;
	}

	void OnGUI()
	{
	}
}

public class JsonType
{
	public string country { get; set; }
	public string title { get; set; }
	public string url { get; set; }
}
