/*
 * Every reader goes through Extract, so a null table gives the default just as a missing key does.
 * The numeric readers accept a double, float, int or long and convert it.
 */
using System;
using System.Collections;

/// <summary>
/// Reads a value from a decoded JSON table. A missing key, a null value or a value of another kind
/// gives the default; numbers arrive as double.
/// </summary>
public class JsonUtil
{
	private static object Extract(Hashtable table, string key)
	{
		return table == null ? null : table[key];
	}

	private static bool IsNumber(object value)
	{
		// A numeric string such as "5" is not a number here, so it gives the default.
		return value is double || value is float || value is int || value is long;
	}

	public static string ExtractString(Hashtable table, string key, string defaultValue)
	{
		return Extract(table, key) as string ?? defaultValue;
	}

	public static float ExtractFloat(Hashtable table, string key, float defaultValue)
	{
		object value = Extract(table, key);
		return IsNumber(value) ? Convert.ToSingle(value) : defaultValue;
	}

	public static int ExtractInt(Hashtable table, string key, int defaultValue)
	{
		object value = Extract(table, key);
		// Convert.ToInt32 rounds a double to the nearest integer, with halves going to even: 2.5
		// gives 2 and 3.5 gives 4. Outside int range it throws OverflowException.
		return IsNumber(value) ? Convert.ToInt32(value) : defaultValue;
	}

	public static long ExtractLong(Hashtable table, string key, long defaultValue)
	{
		object value = Extract(table, key);
		return IsNumber(value) ? Convert.ToInt64(value) : defaultValue;
	}

	public static bool ExtractBool(Hashtable table, string key, bool defaultValue)
	{
		object value = Extract(table, key);
		// Only a boxed bool counts; 1 or "true" gives the default.
		return value is bool ? (bool)value : defaultValue;
	}

	public static Hashtable ExtractHashtable(Hashtable table, string key, Hashtable defaultValue)
	{
		return Extract(table, key) as Hashtable ?? defaultValue;
	}

	public static ArrayList ExtractArrayList(Hashtable table, string key, ArrayList defaultValue)
	{
		return Extract(table, key) as ArrayList ?? defaultValue;
	}
}
