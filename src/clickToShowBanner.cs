/*
 * On click shows the banner of the AdmobVNTIS found at Start and writes 30 percent of the screen
 * width and height to guiText.
 */
using UnityEngine;

public class clickToShowBanner : MonoBehaviour {

	AdmobVNTIS AdmobVNTISObject;


	void Start() {
		
		AdmobVNTISObject=(AdmobVNTIS) GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");
	}


	void OnMouseDown() {
		AdmobVNTISObject.showBanner();
		guiText.text = Screen.width*0.3 +" "+ Screen.height*0.3;
	}

}
