// Stands in for the mediation's own interstitial SDK, an outside ad service: an interstitial shows,
// with a log line, only after init.
using UnityEngine;

public static class CAWrapper
{
	public static bool initialized;

	public static void init(string appKey, string gameObjectName, string uniqueDeviceID)
	{
		initialized = true;
	}

	public static bool showInterstitial(int sceneID)
	{
		if (initialized)
		{
			Debug.Log("CAWrapper: interstitial shown for scene " + sceneID);
		}
		return initialized;
	}
}
