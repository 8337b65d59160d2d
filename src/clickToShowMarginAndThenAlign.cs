/*
 * On click sets margins 0.1 and 0, then applies the single rule ALIGN_PARENT_BOTTOM; the count 1
 * matches the array length.
 */
using UnityEngine;

public class clickToShowMarginAndThenAlign : MonoBehaviour {
	
	AdmobVNTIS AdmobVNTISObject;
	
	
	void Start() {
		
		AdmobVNTISObject=(AdmobVNTIS) GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");
	}
	
	
	void OnMouseDown() {
		AdmobVNTISObject.setMargins(0.1f,0.0f);
		AdmobVNTIS.Rules[] s1={AdmobVNTIS.Rules.ALIGN_PARENT_BOTTOM};
		AdmobVNTISObject.setRules(s1, 1);
	}
	
}
