/*
 * Finds the AdmobVNTIS on the AdmobVNTISObject object at Start and hides its banner on click.
 */
using UnityEngine;

public class clickToHideBanner : MonoBehaviour {
	
	AdmobVNTIS AdmobVNTISObject;
	
	
	void Start() {
		
		AdmobVNTISObject=(AdmobVNTIS) GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");
	}
	
	
	void OnMouseDown() {
		AdmobVNTISObject.hideBanner();
	}
	
}
