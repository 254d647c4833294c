/*
 * Wraps Unity PlayerPrefs so callers can store ints, uints, bools and comma-joined string lists by
 * key. Each public method checks Main.ENABLE_FORGE_PREF_ENCODE at call time and picks either plain
 * storage or a string made by QuamezoHelper.Pref. Encoded values are always written as strings, so
 * a key must be read with the same flag setting it was written under. Every write calls
 * PlayerPrefs.Save at once, and a missing key reads as zero or false.
 */
using UnityEngine;


public class PlayerPrefsHelper
{
    public PlayerPrefsHelper()
    {
    }

    /// <summary>
    /// Appends to a comma-separated list: the first call stores Value alone, and appending "b" to
    /// "a" gives "a,b".
    /// </summary>
    public static void AddArrayString(string sName, string Value)
    {
        if (Main.ENABLE_FORGE_PREF_ENCODE)
        {
            AddArrayStringByEncode(sName, Value);
        }
        else
        {
            AddArrayStringNoEncode(sName, Value);
        }
    }
    private static void AddArrayStringNoEncode(string sName, string Value)
    {
        if (PlayerPrefs.HasKey(sName))
        {
            string strTemp = PlayerPrefs.GetString(sName);
            strTemp += ",";
            strTemp += Value;
            PlayerPrefs.SetString(sName, strTemp);
        }
        else
        {
            PlayerPrefs.SetString(sName, Value);
        }
        PlayerPrefs.Save();
    }
    /// <summary>
    /// The stored list is decoded in full, extended and encoded again as one string, so encoded
    /// pieces are never joined to each other.
    /// </summary>
    private static void AddArrayStringByEncode(string sName, string sValue)
    {
        if (PlayerPrefs.HasKey(sName))
        {
            string sCode = PlayerPrefs.GetString(sName);

            string sClear = QuamezoHelper.Pref.DecodeString(sCode);

            string sNewValue = sClear + "," + sValue;

            string encoded = QuamezoHelper.Pref.EncodeString(sNewValue);

            PlayerPrefs.SetString(sName, encoded);
        }
        else
        {
            string encoded = QuamezoHelper.Pref.EncodeString(sValue);
            PlayerPrefs.SetString(sName, encoded);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Adds to the stored total, with a missing key counting as 0: stored 5 plus Value 3 saves 8,
    /// and a negative Value subtracts.
    /// </summary>
    public static void AddValue(string sName, int Value)
    {
        if (Main.ENABLE_FORGE_PREF_ENCODE)
        {
            AddValueByEncode(sName, Value);
        }
        else
        {
            AddValueNoEncode(sName, Value);
        }
    }
    private static void AddValueNoEncode(string sName, int Value)
    {
        int nTempValue = 0;
        if (PlayerPrefs.HasKey(sName))
        {
            nTempValue = PlayerPrefs.GetInt(sName);
        }
        nTempValue += Value;
        PlayerPrefs.SetInt(sName, nTempValue);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Reads, changes and writes the key in one pass with no locking, so two callers adding at once
    /// can each overwrite the other's change.
    /// </summary>
    private static void AddValueByEncode(string sName, int nValue)
    {
        int sData = 0;
        if (PlayerPrefs.HasKey(sName))
        {
            string s = PlayerPrefs.GetString(sName);
            sData = QuamezoHelper.Pref.DecodeInt(s);
        }
        sData += nValue;
        string encoded = QuamezoHelper.Pref.EncodeInt(sData);
        PlayerPrefs.SetString(sName, encoded);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Bools go through SetInt as 1 or 0, so they use the same flag and encoding as ints.
    /// </summary>
    public static void SetBool(string sName, bool bValue)
    {
        int nValue = NumberFunction.ToInt(bValue);
        SetInt(sName, nValue);
    }
    /// <summary>
    /// Any nonzero stored int reads as true, and a missing key reads as false.
    /// </summary>
    public static bool GetBool(string sName)
    {
        int nValue = GetInt(sName);

        bool bool_value = NumberFunction.ToBool(nValue);
        
        return bool_value;
    }

    public static void SetInt(string sName, int Value)
    {
        if (Main.ENABLE_FORGE_PREF_ENCODE)
        {
            SetIntThenDecode(sName, Value);
        }
        else
        {
            SetIntNoDecode(sName, Value);
        }
    }
    private static void SetIntNoDecode(string sName, int Value)
    {
        PlayerPrefs.SetInt(sName, Value);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// The int is stored as an EncodeInt string, not with PlayerPrefs.SetInt, and GetIntThenDecode
    /// reads it back with GetString.
    /// </summary>
    private static void SetIntThenDecode(string sName, int Value)
    {
        string str = QuamezoHelper.Pref.EncodeInt(Value);
        PlayerPrefs.SetString(sName, str);
        PlayerPrefs.Save();
    }

    public static int GetInt(string sName)
    {
        if (Main.ENABLE_FORGE_PREF_ENCODE)
        {
            return GetIntThenDecode(sName);
        }
        return GetIntNoDecode(sName);
    }
    private static int GetIntNoDecode(string sName)
    {
        int nResult = 0;
        
        if (PlayerPrefs.HasKey(sName))
        {
            nResult = PlayerPrefs.GetInt(sName);
        }
        return nResult;
    }
    /// <summary>
    /// Reads the key as a string, because the encoded write path never stores a native int.
    /// </summary>
    private static int GetIntThenDecode(string sName)
    {
        int nResult = 0;
        if (PlayerPrefs.HasKey(sName))
        {
            string strEncoded = PlayerPrefs.GetString(sName);
            nResult = QuamezoHelper.Pref.DecodeInt(strEncoded);
        }
        
        return nResult;
    }

    /// <summary>
    /// PlayerPrefs has setters only for int, float and string, so uints are stored as strings in
    /// both modes.
    /// </summary>
    public static void SetUint(string sName, uint unValue)
    {
        if (Main.ENABLE_FORGE_PREF_ENCODE)
        {
            SetUintThenDecode(sName, unValue);
        }
        else
        {
            SetUintNoDecode(sName, unValue);
        }
    }
    /// <summary>
    /// Writes the decimal text of the value, which GetUintNoDecode turns back into a uint through
    /// QuamezoHelper.Pref.ParseUint.
    /// </summary>
    private static void SetUintNoDecode(string sName, uint unValue)
    {
        string str = unValue.ToString();
        PlayerPrefs.SetString(sName, str);
        PlayerPrefs.Save();
    }
    private static void SetUintThenDecode(string sName, uint unValue)
    {
        string hex = QuamezoHelper.Pref.EncodeUint(unValue);
        PlayerPrefs.SetString(sName, hex);
        PlayerPrefs.Save();
    }

    public static uint GetUint(string sName)
    {
        if (Main.ENABLE_FORGE_PREF_ENCODE)
        {
            return GetUintThenDecode(sName);
        }
        return GetUintNoDecode(sName);
    }
    private static uint GetUintNoDecode(string sName)
    {
        uint nResult = 0u;
        
        if (PlayerPrefs.HasKey(sName))
        {
            string encoded = PlayerPrefs.GetString(sName);
            nResult = QuamezoHelper.Pref.ParseUint(encoded);
        }

        return nResult;

    }
    /// <summary>
    /// Expects a string made by EncodeUint; a key written while the flag was off holds plain
    /// decimal text.
    /// </summary>
    private static uint GetUintThenDecode(string sName)
    {
        uint nResult = 0u;
        
        if (PlayerPrefs.HasKey(sName))
        {
            string encoded = PlayerPrefs.GetString(sName);
            nResult = QuamezoHelper.Pref.DecodeUint(encoded); 
        }

        return nResult;
    }
}
