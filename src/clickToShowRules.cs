/*
 * On click applies two placement rules, parent left and vertical centre, passing a count of 2 that
 * matches the array length.
 */
using UnityEngine;

public class clickToShowRules : MonoBehaviour {

	AdmobVNTIS AdmobVNTISObject;
	

	void Start() {
		
		AdmobVNTISObject=(AdmobVNTIS) GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");
	}
	

	void OnMouseDown() {
		AdmobVNTIS.Rules[] rules ={AdmobVNTIS.Rules.ALIGN_PARENT_LEFT,   AdmobVNTIS.Rules.CENTER_VERTICAL};
		AdmobVNTISObject.setRules(rules,2);
	}

}
