// Stands in for the Heyzap SDK, an outside ad service: an ad shows, with a log line, only after
// initialize.
using UnityEngine;

public static class CAHeyzapAdManager
{
	static bool started;

	public static void initialize(string appKey)
	{
		started = true;
	}

	public static bool showInterstitial()
	{
		return Show("interstitial");
	}

	public static bool showVideo()
	{
		return Show("video");
	}

	static bool Show(string kind)
	{
		if (started)
		{
			Debug.Log("Heyzap: " + kind + " shown");
		}
		return started;
	}
}
