// Stand-in for the ad service (outside code, no ad SDK): each call logs the ad it would show or hide.
using UnityEngine;

public class AdsManager {

	public static readonly AdsManager Instance = new AdsManager();

	public void failedads() {
		Debug.Log("ad: failed interstitial shown");
	}

	public void completeads() {
		Debug.Log("ad: complete interstitial shown");
	}

	public void HideBannner() {
		Debug.Log("ad: banner hidden");
	}
}
