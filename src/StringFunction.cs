/*
 * Static text and file helpers: turns escaped \n sequences into real line feeds, splits delimited
 * strings with an optional field-count check, formats the current time as log or file-name stamps,
 * reads a UI label's printed size, and writes text files under the working directory or the
 * persistent data folder. No state is shared beyond constants and the log switch.
 */
using System;
using System.IO;
using UnityEngine;

public class StringFunction
{
	const string LOG_SCOPE = "StringFunction ";
	/// <summary>
	/// Two characters, backslash then n, as they appear in raw table text; ReplaceNewLineChar swaps
	/// each one for the single line feed held in m_sNewLineChar.
	/// </summary>
	const string m_sNewLineString = "\\n";
	public static string m_sNewLineChar = (char)0x0a + "";
	static private bool m_IsShowLog = false;

	// 處理字串換行
	public static string ReplaceNewLineChar(string sOrigin)
	{
		string sErrMessage = LOG_SCOPE + "ReplaceNewLineChar";
		if (m_IsShowLog) { Debug.Log(sErrMessage + "sOrigin=" + sOrigin); }

		string sTarget = sOrigin.Replace(m_sNewLineString, m_sNewLineChar);
		return sTarget;
	}

	// 下面[辨識參數], 常用在 StringTranslator.GetText 的參數
	// 分割字串 ByChar, 會檢查有幾個參數
	// byFieldNum 可填 1~255, 為 0 時, 就只分割字串, 而不檢查個數
	public static string[] SplitStringByChar(string sOrigin, char cSeparateChar, byte byFieldNum)
	{
		string sErrMessage = LOG_SCOPE + "SplitStringByChar";

		if (m_IsShowLog) { Debug.Log(sErrMessage + "sOrigin=" + sOrigin + ", cSeparateChar=" + cSeparateChar + ", byFieldNum=" + byFieldNum); }

		// Example: "a,b,c" split on ',' with byFieldNum 3 gives three fields; with byFieldNum 2
		// the length check fails, an error is logged and null is returned, so callers must test
		// for null whenever byFieldNum is nonzero.
		string[] sValues = sOrigin.Split(new char[]{cSeparateChar});
		if (m_IsShowLog) { Debug.Log(sErrMessage + "Length=" + sValues.Length); }

		// 檢查有幾個參數
		if (byFieldNum == 0) {
			return sValues;
		}
		else if (sValues.Length != byFieldNum) {
			Debug.LogError(sErrMessage + "split error, sOrigin=" + sOrigin + ", cSeparateChar=" + cSeparateChar);
			return null;
		}

		return sValues;
	}

	// 前面[辨識參數]

	public static string Time
	{
		get {
			// Yields a bracketed clock stamp with a trailing space, such as "[14:05:09] ", ready
			// to prefix a log line.
			return string.Format("[{0:HH:mm:ss}]", DateTime.Now) + " ";
		}
	}

	public static string GetDateTime
	{
		get {
			return string.Format ("{0:yyyyMMdd_HHmmss}", DateTime.Now);
		}
	}

	// 計算字串的「寬度」
	public static float CalcStringWidth(UILabel LabelObj)
	{
		string sErrMessage = LOG_SCOPE + "CalcStringWidth";

		float fLength = 0;

		// 沒有 Label
		if (null == LabelObj) {
			Debug.LogError(sErrMessage + "CalcStringWidth: LabelObj = null");
			return fLength;
		}

		// printedSize is the label's rendered size, so the result follows its current text and
		// font; a null label gives 0 instead.
		fLength = LabelObj.printedSize.x;
		return fLength;
	}

	// 計算字串的「高度」
	public static float CalcStringHeight(UILabel LabelObj)
	{
		string sErrMessage = LOG_SCOPE + "CalcStringHeight";

		float fLength = 0;

		// 沒有 Label
		if (null == LabelObj) {
			Debug.LogError(sErrMessage + "CalcStringHeight: LabelObj = null");
			return fLength;
		}

		fLength = LabelObj.printedSize.y;
		return fLength;
	}

	public static void SavePCFile(string sPathFile, string sContent)
	{
		string sErrMessage = LOG_SCOPE + "SavePCFile:";

		string sPath = System.Environment.CurrentDirectory; // PC 開啟
		if (sPath == string.Empty) {
			Debug.LogError(sErrMessage + "path empty");
			return;
		}

		// The relative path is appended with no separator, so sPathFile must begin with its own
		// separator to land inside the directory; File.WriteAllText replaces any existing file.
		sPath += sPathFile;
		Debug.Log(sErrMessage + "sFullPathFile=" + sPath);
		File.WriteAllText(sPath, sContent);
	}

	public static void SaveMobileFile(string sPathFile, string sContent)
	{
		string sErrMessage = LOG_SCOPE + "SaveMobileFile:";

		string sPath = Application.persistentDataPath; // Mobile 開啟
		if (sPath == string.Empty) {
			Debug.LogError(sErrMessage + "path empty");
			return;
		}

		sPath += sPathFile;
		Debug.Log(sErrMessage + "sFullPathFile=" + sPath);
		File.WriteAllText(sPath, sContent);
	}
}
