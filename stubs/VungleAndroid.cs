// Stand-in for the Vungle advertising plug-in's Android API. No ad network is reached here: an
// advert is available once init was called, and showing it only logs that it was shown.
using UnityEngine;

public static class VungleAndroid
{
	static bool initialised;

	public static void init(string appId) { initialised = true; }
	public static bool isVideoAvailable() { return initialised; }
	public static void displayAdvert() { Debug.Log("advert shown"); }
}
