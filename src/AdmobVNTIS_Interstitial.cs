/*
 * Builds an Android Java object in Awake from the three inspector fields and forwards
 * showInterstitial to it. That call only works once Awake has run.
 */
using UnityEngine;

public class AdmobVNTIS_Interstitial : MonoBehaviour {
	
	public string PublisherID = "YOUR_AD_UNIT_ID";
	
	public string TestDeviceID = string.Empty;
	
	public bool ShowInterstitialOnLoad = false;
	
	//Our java object to call functions from.
	private AndroidJavaObject jo;
	
	void Awake() {
		initializeInterstitial();
	}
	
	private void initializeInterstitial() {
		jo=new AndroidJavaObject("admob.admob",PublisherID, TestDeviceID, ShowInterstitialOnLoad);
	}
	
	//Shows interstitial.
	public void showInterstitial() {
		jo.Call("showInterstitial");
	}
}
