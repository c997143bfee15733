using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Ad mediation on one object kept across levels: creates and starts one adapter for each network
/// that its ad scenes name, and shows each scene's ads through its networks in turn. Analytics and
/// the AdMob banner belong to outside services; here they write a log line.
/// </summary>
public class ConsoliAds : MonoBehaviour
{
	public static ConsoliAds Instance;
	public CAScene[] adScenes;
	public string appKey;
	public string heyzapAppKey;
	public string startAppKey;
	public Dictionary<string, string> revmobAppIds;
	public string packageName;
	public string asMoreAppsURL;
	public bool admobBanner;
	Dictionary<AdNetworkType, AdNetwork> networks = new Dictionary<AdNetworkType, AdNetwork>();

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		foreach (CAScene scene in adScenes)
		{
			List<AdNetworkType> types = new List<AdNetworkType>(scene.adNetworkList);
			types.Add(scene.failOver);
			foreach (AdNetworkType type in types)
			{
				if (type != AdNetworkType.EMPTY && !networks.ContainsKey(type))
				{
					networks[type] = CreateNetwork(type);
					networks[type].initialize(gameObject.name, SystemInfo.deviceUniqueIdentifier);
				}
			}
		}
	}

	AdNetwork CreateNetwork(AdNetworkType type)
	{
		AdNetwork network;
		switch (type)
		{
			case AdNetworkType.CAINTERSTITIAL:
				network = new CAInterstitial();
				network.appKey = appKey;
				break;
			case AdNetworkType.HEYZAPINTERSTITIAL:
				network = new CAHeyzapInterstitial();
				network.appKey = heyzapAppKey;
				break;
			case AdNetworkType.HEYZAPVIDEO:
				network = new CAHeyzapVideo();
				network.appKey = heyzapAppKey;
				break;
			case AdNetworkType.REVMOBVIDEO:
				CARevmobVideo video = new CARevmobVideo();
				video.appIds = revmobAppIds;
				network = video;
				break;
			case AdNetworkType.REVMOBREWARDEDVIDEO:
				CARevmobRewardedVideo rewardedVideo = new CARevmobRewardedVideo();
				rewardedVideo.appIds = revmobAppIds;
				network = rewardedVideo;
				break;
			default:
				network = new CAStartAppInterstitial();
				network.appKey = startAppKey;
				break;
		}
		return network;
	}

	// With skipFirst the scene's first call shows nothing; each later one shows through the next
	// network of its list, and one that answers false hands over to the scene's failOver.
	public void ShowAd(int sceneID)
	{
		foreach (CAScene scene in adScenes)
		{
			if ((int)scene.sceneType == sceneID)
			{
				if (scene.skipFirst && scene.IsFirst)
				{
					return;
				}
				AdNetworkType type = scene.adNetworkList[scene.Count % scene.adNetworkList.Length];
				scene.Count++;
				if (!networks[type].showAd(sceneID) && scene.failOver != AdNetworkType.EMPTY)
				{
					networks[scene.failOver].showAd(sceneID);
				}
				return;
			}
		}
	}

	public void LogScreen(string screenName)
	{
		Debug.Log("ConsoliAds: screen " + screenName);
	}

	public void LogEvent(string category, string action, string label, long value)
	{
		Debug.Log("ConsoliAds: event " + category + ", " + action + ", " + label + ", " + value);
	}

	public void HideBanner()
	{
		Debug.Log("ConsoliAds: banner hidden");
	}

	// This app's store page.
	public string RateUsURL()
	{
		return "market://details?id=" + packageName;
	}
}
