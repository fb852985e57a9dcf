/*
 * Stores the hint count in PlayerPrefs, starting at 5 when unset, and posts "HintsCountUpdated"
 * after each change.
 */
using UnityEngine;

public static class Hints
{
	private const string kHintsKey = "Hints";

	private const int defaultHintsCount = 5;

	public static int GetHints ()
	{
		return PlayerPrefs.GetInt (kHintsKey, defaultHintsCount);
	}

	public static void AddHints (int value)
	{
		PlayerPrefs.SetInt (kHintsKey, GetHints () + value);
		NotificationCenter.DefaultCenter ().PostNotification ("HintsCountUpdated");
	}
}
