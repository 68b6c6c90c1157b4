// Plain stand-in for the AdColony ad plug-in: each configured zone holds one video, which finishes at once.
using System.Collections.Generic;

public static class AdColony {
	public delegate void VideoFinishedDelegate(bool ad_was_shown);
	public static VideoFinishedDelegate OnVideoFinished;
	static HashSet<string> zonesWithVideo = new();

	public static void Configure(string appVersion, string appId, string[] zoneIds) => zonesWithVideo = new HashSet<string>(zoneIds);
	public static bool IsVideoAvailable(string zoneId) => zonesWithVideo.Contains(zoneId);
	public static void ShowVideoAd(string zoneId) => OnVideoFinished(zonesWithVideo.Remove(zoneId));
}
