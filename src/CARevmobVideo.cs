/*
 * Plain-video twin of the rewarded adapter: initialize configures CARevmobAdManager.Instance with
 * appIds and creates a video; showAd shows one and creates the next.
 */
using UnityEngine;
using System.Collections.Generic;

class CARevmobVideo : AdNetwork
{
    public Dictionary<string, string> appIds;
    public CARevmobVideo()
        : base()
    {
        
    }

    public override void initialize(string gameObjectName, string uniqueDeviceID)
    {
        Debug.Log("ADNETWORK: INITIALIZE REVMOBVIDEO");
        CARevmobAdManager.Instance.initialize(appIds, gameObjectName);
        CARevmobAdManager.Instance.createVideo();
    }

    public override bool showAd(int sceneID)
    {
        
        // The show result is saved before createVideo runs and returned afterwards.
        bool ret =  CARevmobAdManager.Instance.showVideo();
        CARevmobAdManager.Instance.createVideo();
        return ret; 
    }

    public override void requestAd()
    {
        CARevmobAdManager.Instance.createVideo();
    }
}
