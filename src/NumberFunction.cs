/*
 * Static helpers that turn bools into ints and back, check divisors for zero and log an error when
 * they are, wrap a value around a range, turn minutes, hours or days into seconds, and give a
 * date's week number.
 */
using System;

using System.Globalization;
using System.Security.Cryptography;
using UnityEngine;

public class NumberFunction
{
	private const int SECOND_PER_MINUTE = 60;
	private const int SECOND_PER_HOUR = 60*60;
	private const int SECOND_PER_DAY = 60*60*24;

	public NumberFunction()
	{
	}

	private static string LOG_SCOPE = "NumberFunction:";
	
	public static int ToInt(bool bValue)
	{
		if (bValue)
			return 1;
		return 0;
	}
	public static bool ToBool(int nValue)
	{
		if (nValue == 0)
			return false;
		return true;
	}
    public static bool ToBool(uint unValue)
    {
        if (unValue == 0)
            return false;
        return true;
    }
    /// <summary>
    /// Only the exact string "1" counts as true, so "true", " 1" and null all give false.
    /// </summary>
    public static bool ToBool(string sValue)
    {
        if ("1" == sValue)
        {
            return true;
        }
        return false;
    }
	/// <summary>
	/// Returns true and logs the scope-prefixed message when the divisor is zero, so callers test
	/// it before dividing.
	/// </summary>
	public static bool IsDivZero(int nValue)
	{
		string sLog = LOG_SCOPE + "IsDivZero:";
		if (nValue == 0)
		{
			Debug.LogError(sLog);
			return true;
		}
		return false;
	}
	public static bool IsDivZero(uint unValue)
	{
		string sLog = LOG_SCOPE + "IsDivZero:";
		if (unValue == 0)
		{
			Debug.LogError(sLog);
			return true;
		}
		return false;
	}
	public static void Inverse(ref bool bValue)
	{
		bValue = !bValue;
	}
	/// <summary>
	/// Wraps rather than clamps: with min 0 and max 9, 10 becomes 0 and -1 becomes 9; bounds
	/// themselves pass through unchanged.
	/// </summary>
	public static T CalcRangeLoop<T>(T tValue, T tMin, T tMax)
	     where T : IComparable<T>
	{
		if (tValue.CompareTo(tMax) > 0)
			return tMin;	//大于最大值，返回最小值
						
		if (tValue.CompareTo(tMin) < 0)
			return tMax;	//小于最小值，返回最大值
						
		return tValue;
	}
	public static int MinuteToSecond(int nValue)
	{
		int nResult = nValue * SECOND_PER_MINUTE;
		return nResult;
	}
	public static int HourToSecond(int nValue)
	{
		int nResult = nValue * SECOND_PER_HOUR;
		return nResult;
	}
	/// <summary>
	/// Results fit in int only up to 24855 days (86400 seconds each), so larger inputs overflow.
	/// </summary>
	public static int DayToSecond(int nValue)
	{
		int nResult = nValue * SECOND_PER_DAY;
		return nResult;
	}
	/// <summary>
	/// FirstDay with Monday makes week 1 the Monday-started week that holds January 1, so early
	/// days can share week 1 with the prior year's end.
	/// </summary>
	public static int GetWeekOfYear(DateTime SourceDate)
	{
		GregorianCalendar gregorianCalendar = new GregorianCalendar();
		int weekOfYear = gregorianCalendar.GetWeekOfYear(SourceDate, CalendarWeekRule.FirstDay, DayOfWeek.Monday);
		return weekOfYear;
	}
}
