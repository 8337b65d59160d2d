/*
 * Clicking the object named eng or tr stores that language in PlayerPrefs and reloads CarSelect.
 */
using UnityEngine;

public class LanguageButton : MonoBehaviour {

	void OnMouseDown(){
	
		if(this.gameObject.name == "eng"){
	PlayerPrefs.SetString("language","en");
	
	Application.LoadLevel("CarSelect");
}
		if(this.gameObject.name == "tr"){
			PlayerPrefs.SetString("language","tr");
	
			Application.LoadLevel("CarSelect");
}
	}
}
