/// <summary>
/// The base of the CA* adapters, each of which wraps one ad network's SDK.
/// </summary>
public abstract class AdNetwork
{
	public string appKey;

	public abstract void initialize(string gameObjectName, string uniqueDeviceID);

	public abstract bool showAd(int sceneID);

	public virtual void requestAd()
	{
	}
}
