// Stand-in for the AdColony plug-in: there is no ad network here. A zone named in Configure has a video,
// and showing it is only logged.
using System;
using UnityEngine;

public static class AdColony {
	static string[] zones = new string[0];

	public static void Configure(string appVersion, string appId, params string[] zoneIds) {
		zones = zoneIds;
	}

	public static bool IsVideoAvailable(string zoneId) {
		return Array.IndexOf(zones, zoneId) >= 0;
	}

	public static void ShowVideoAd(string zoneId) {
		Debug.Log("Ad video shown for zone " + zoneId);
	}
}
