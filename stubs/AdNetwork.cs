// Stand-in for the ad network: it serves no ad, and writes one log line a request.
using UnityEngine;

public static class AdNetwork
{
	public static void ShowBanner() { Debug.Log("ad: banner"); }
	public static void ShowFullscreen(string placement) { Debug.Log("ad: fullscreen " + placement); }
}
