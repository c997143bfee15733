/*
 * Same shape as the interstitial adapter but for video: initialize hands CAHeyzapAdManager the
 * inherited appKey, and showAd returns its video result, ignoring sceneID.
 */
using System;
using UnityEngine;

class CAHeyzapVideo : AdNetwork
{

    public CAHeyzapVideo()
        : base()
    {

    }

    public override void initialize(string gameObjectName, string uniqueDeviceID)
    {
        Debug.Log("ADNETWORK: INITIALIZE HEYZAPVIDEO");

        // Exceptions are logged and swallowed rather than thrown.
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
        Debug.Log("ADNETWORK: SHOWAD HEYZAPVIDEO");
       return CAHeyzapAdManager.showVideo();
    }

  



}
