/*
 * Holds shared strings: server endpoints for device sync, network stats and app config, request
 * status tags, a version string and a network error message.
 */
using UnityEngine;

public static class CAConstants {
	
	public const string ObveRiaBaseURL = "http://www.mediation-hub.example/admin";
  public const string ObveRiaSyncURL = "http://www.mediation-hub.example/admin/analytics/syncUserDevice";
  public const string sendNetworkStatsURL = "http://www.mediation-hub.example/admin/analytics/saveNetworkStats";
  public const string ObveRiaConfigURL = "http://www.mediation-hub.example/admin/json/syncApp";
  /// <summary>
  /// Tags naming whether a request loaded or failed.
  /// </summary>
  public const string REQUEEST_LOADED = "loaded";
  public const string REQUEEST_FAILED = "failed";

  public const string ObveRiaVersion = "1.1.0";
  public static string networkErrorMsg = "Sorry! There was a Netwotk Error";
}
