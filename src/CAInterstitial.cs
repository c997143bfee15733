/*
 * Adapts CAWrapper to AdNetwork: initialize starts the wrapper once with appKey, the object name
 * and the device ID, and showAd forwards sceneID to its interstitial call.
 */
using UnityEngine;

class CAInterstitial : AdNetwork
{

    public CAInterstitial()
        : base()
    {
       
    }

    public override void initialize(string gameObjectName , string uniqueDeviceID)
    {
        Debug.Log("ADNETWORK: INITIALIZE APPITUP");
            
            // Guards against running init a second time.
            if (!CAWrapper.initialized)
            {
                Debug.Log("App Key INIT:" + appKey);
                CAWrapper.init(appKey , gameObjectName , uniqueDeviceID);
            }

    }


    public override bool showAd(int sceneID)
    {
        return CAWrapper.showInterstitial(sceneID);
    }  
}
