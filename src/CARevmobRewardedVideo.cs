/*
 * Wraps the shared CARevmobAdManager instance for rewarded video: initialize configures it with
 * appIds and creates a rewarded video, showAd shows it and immediately creates the next, and
 * requestAd creates one on demand.
 */
using UnityEngine;
using System.Collections.Generic;

class CARevmobRewardedVideo : AdNetwork
{
    /// <summary>
    /// Read only inside initialize, so assign it before that call.
    /// </summary>
    public Dictionary<string, string> appIds;
    public CARevmobRewardedVideo()
        : base()
    {
        
    }

    public override void initialize(string gameObjectName, string uniqueDeviceID)
    {
        Debug.Log("ADNETWORK: INITIALIZE REVMOBVIDEO");
        CARevmobAdManager.Instance.initialize(appIds, gameObjectName);
        CARevmobAdManager.Instance.createRewardedVideo();
    }

    public override bool showAd(int sceneID)
    {
        
        bool ret =  CARevmobAdManager.Instance.showRewardedVideo();
        CARevmobAdManager.Instance.createRewardedVideo();
        return ret; 
    }

    public override void requestAd()
    {
        CARevmobAdManager.Instance.createRewardedVideo();
    }
}
