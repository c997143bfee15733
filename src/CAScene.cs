/*
 * Serializable per-scene ad settings: scene type, network list, fallback network, skip-first flag
 * and a counter.
 */
using System;
[System.Serializable]
public class CAScene
{
    int count = 0;
    bool isFirst = true;
    public SceneTypes sceneType;
    public AdNetworkType[] adNetworkList;
    public AdNetworkType failOver = AdNetworkType.EMPTY;
    public bool skipFirst = true;
    /// <summary>
    /// Reading it consumes it: true on the first get only, false after.
    /// </summary>
    public bool IsFirst
    {
        get
        {
            bool ret = isFirst;
            this.isFirst = false;
            return ret;
        }
    }
    public int Count
    {
        get { return count; }
        set { count = value; }
    }
}
