/*
 * Reads the best score and coin count from PlayerPrefs, giving 0 for an unset key.
 */
using UnityEngine;

namespace TalroDor.BallX;

public static class Utils
{
	public static int GetBestScore ()
	{
		return PlayerPrefs.GetInt ("BestScore", 0);
	}
	public static int GetCoins ()
	{
		return PlayerPrefs.GetInt ("Coins", 0);
	}
}
