// Stand-in for the ad service: it shows no ad and only prints a line that one was asked for.
using UnityEngine;

public class AdmobIntestritial_JavaScript : MonoBehaviour {
	public static void showInterstitial() {
		Debug.Log("ad: an interstitial was asked for (stand-in, none shown)");
	}
}
