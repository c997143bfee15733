/*
 * Adapts CAHeyzapAdManager to AdNetwork for interstitials: initialize hands it the inherited
 * appKey, and showAd returns its interstitial result, ignoring sceneID.
 */
using System;
using UnityEngine;

class CAHeyzapInterstitial : AdNetwork
{
    public CAHeyzapInterstitial()
        : base()
    {

    }

    public override void initialize(string gameObjectName, string uniqueDeviceID)
    {
        Debug.Log("ADNETWORK: INITIALIZE HeyzapInterstitial");
        // Any exception from the manager is logged and swallowed, so initialize does not throw.
        try
        {
            CAHeyzapAdManager.initialize(appKey);
        }
        catch (Exception exception)
        {

            Debug.Log("Leadbolt Exception: " + exception.Message + " " + exception.StackTrace);
        }
    }


    public override bool showAd(int sceneID)
    {
        Debug.Log("ADNETWORK: SHOWAD HeyzapInterstitial");
        return CAHeyzapAdManager.showInterstitial();
    }  
}
