// Stands in for the Revmob SDK, an outside ad service: a video shows, with a log line, only after
// initialize, and only while one created is not yet shown.
using System.Collections.Generic;
using UnityEngine;

public class CARevmobAdManager
{
	public static readonly CARevmobAdManager Instance = new CARevmobAdManager();
	bool started;
	bool video;
	bool rewardedVideo;

	public void initialize(Dictionary<string, string> appIds, string gameObjectName)
	{
		started = true;
	}

	public void createVideo()
	{
		video = started;
	}

	public bool showVideo()
	{
		return Show(ref video, "video");
	}

	public void createRewardedVideo()
	{
		rewardedVideo = started;
	}

	public bool showRewardedVideo()
	{
		return Show(ref rewardedVideo, "rewarded video");
	}

	static bool Show(ref bool created, string kind)
	{
		bool shown = created;
		created = false;
		if (shown)
		{
			Debug.Log("Revmob: " + kind + " shown");
		}
		return shown;
	}
}
