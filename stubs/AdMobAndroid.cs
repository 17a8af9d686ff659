// A stand-in for the AdMob plugin, not the plugin: showing an interstitial shows on standard output.
using UnityEngine;

public static class AdMobAndroid {
	public static void DisplayInterstital(){
		Debug.Log("AdMob: interstitial shown");
	}
}
