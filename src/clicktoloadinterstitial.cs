/*
 * Finds the AdmobVNTIS_Interstitial component at Start and calls its showInterstitial on click.
 * That call needs the component's Awake to have already built its Java object.
 */
using UnityEngine;

public class clicktoloadinterstitial : MonoBehaviour {
	
	AdmobVNTIS_Interstitial AdmobVNTISInterstitialObject;
	
	// Use this for initialization
	void Start () {
		AdmobVNTISInterstitialObject=(AdmobVNTIS_Interstitial) GameObject.Find("AdmobVNTISInterstitialObject").GetComponent("AdmobVNTIS_Interstitial");
	}
	
	void OnMouseDown() {
		AdmobVNTISInterstitialObject.showInterstitial();
	}
}
