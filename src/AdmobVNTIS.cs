using UnityEngine;

/// <summary>
/// The banner counterpart of AdmobVNTIS_Interstitial: the Java object is made in Awake, so it
/// already exists when a crash or a click calls it.
/// </summary>
public class AdmobVNTIS : MonoBehaviour {
	
	public enum Rules { ALIGN_PARENT_BOTTOM, ALIGN_PARENT_LEFT, CENTER_VERTICAL }
	
	public string PublisherID = "YOUR_AD_UNIT_ID";
	
	public string TestDeviceID = string.Empty;
	
	//Our java object to call functions from.
	private AndroidJavaObject jo;
	
	void Awake() {
		initializeBanner();
	}
	
	private void initializeBanner() {
		jo=new AndroidJavaObject("admob.admob",PublisherID, TestDeviceID);
	}
	
	public void showBanner() {
		jo.Call("showBanner");
	}
	
	public void hideBanner() {
		jo.Call("hideBanner");
	}
	
	public void setMargins(float left, float top) {
		jo.Call("setMargins", left, top);
	}
	
	//The rules go to Java as their numbers; count tells how many of them to use.
	public void setRules(Rules[] rules, int count) {
		jo.Call("setRules", System.Array.ConvertAll(rules, r => (int)r), count);
	}
}
