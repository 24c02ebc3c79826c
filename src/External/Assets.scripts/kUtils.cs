/*
 * Static helpers: array joining, string checks, a cached right-to-left reversal, the screen
 * rectangle, and named timers measured against Time.time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class kUtils
{
	public static Array AddArrays(Type type, Array a, Array b)
	{
		// type sets the element type of the new array, so callers can cast the result, for example
		// to kCustomWindow[]. Joining arrays of 2 and 3 elements gives 5, with b starting at index
		// 2.
		Array result = Array.CreateInstance(type, a.Length + b.Length);
		a.CopyTo(result, 0);
		b.CopyTo(result, a.Length);
		return result;
	}

	public static bool StringEmpty(string s)
	{
		return String.IsNullOrEmpty(s);
	}

	public static bool StringsEqual(string a, string b)
	{
		return a == b;
	}
}

public class kConverter
{
	static Dictionary<string, string> converted = new Dictionary<string, string>();

	// The text in right-to-left display order, converted once and kept under its key.
	public static string TextToRTL(string text, string key)
	{
		// The cache checks only the key. A different text under a key already used returns the
		// first conversion: "abc" and then "xyz", both under "t", both give "cba".
		if (!converted.ContainsKey(key))
		{
			char[] chars = text.ToCharArray();
			Array.Reverse(chars);
			converted[key] = new string(chars);
		}
		return converted[key];
	}
}

public class kScreen
{
	public static Rect rect
	{
		get { return new Rect(0, 0, Screen.width, Screen.height); }
	}
}

public class TimerUtil
{
	static Dictionary<string, float> startTimes = new Dictionary<string, float>();

	public static void Start(string key)
	{
		startTimes[key] = Time.time;
	}

	// Seconds since Start(key), 0 when it is not running.
	public static float Check(string key)
	{
		return startTimes.ContainsKey(key) ? Time.time - startTimes[key] : 0f;
	}

	public static void End(string key)
	{
		startTimes.Remove(key);
	}
}
