/*
 * An AdNetwork whose initialize only logs and whose showAd returns false for every sceneID,
 * showing nothing.
 */
using UnityEngine;

class CAStartAppInterstitial : AdNetwork
{

    public CAStartAppInterstitial()
        : base()
    {

    }

    public override void initialize(string gameObjectName, string uniqueDeviceID)
    {
        Debug.Log("ADNETWORK: INITIALIZE StartAppInterstitial");
    }

    public override bool showAd(int sceneID)
    {
        return false;
    }

}
