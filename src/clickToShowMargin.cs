/*
 * On click sets the banner margins of the AdmobVNTIS found at Start to 0.3 and 0.3.
 */
using UnityEngine;

public class clickToShowMargin : MonoBehaviour {
	
	AdmobVNTIS AdmobVNTISObject;
	
	
	void Start() {
		
		AdmobVNTISObject=(AdmobVNTIS) GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");
	}
	
	
	void OnMouseDown() {
		AdmobVNTISObject.setMargins(0.3f,0.3f);
	}
	
}
