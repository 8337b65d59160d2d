/*
 * Drives garage and end-of-run buttons according to their object's name: hover tints the arrows,
 * and clicks load scenes, buy or pick a car, or step the garage view. Most clicks act on the
 * GarageCamera on Camera, whose i is the shown car and n the viewpoint.
 */
using UnityEngine;

public class Button : MonoBehaviour {
	
	public GameObject Camera;
	public Texture2D eng;
	// Use this for initialization
	void Start () {
			if(this.gameObject.name == "use" || this.gameObject.name == "buy" || this.gameObject.name == "GUIAraba"){
		// Only the three named buttons switch texture, and only for language "en"; otherwise the
		// material keeps its own texture.
		if(SystemManager.SystemLanguageName == "en"){
				renderer.material.mainTexture = eng;
			}
		}
	}
	
	void OnMouseEnter()
	{
		switch(this.gameObject.name)
		{
		case "change":
			break;
		case "left":
			renderer.material.color = Color.red;
			break;
		case "right":
			renderer.material.color = Color.red;
			break;
		}
	}
	void OnMouseExit()
	{
		switch(this.gameObject.name)
		{
		case "left":
			renderer.material.color = Color.white;
			break;
		case "right":
			renderer.material.color = Color.white;
			break;
		}
	}

	void OnMouseDown(){
		switch(this.gameObject.name)
		{
		case "MenuyeDon":
			Application.LoadLevel("CarSelect");
			break;
		case "YenidenBasla":
			Application.LoadLevel(Application.loadedLevelName);
			break;
		case "buy":
			// renderer.enabled acts as the gate: GarageCamera.Update hides buy when the shown car
			// is owned, so clicks on it do nothing.
			if(renderer.enabled){
				// Equal gold is enough: with 500 gold and a price of 500 the purchase goes through
				// and leaves 0.
				if(SystemManager.gold >= Camera.GetComponent<GarageCamera>().Cars[Camera.GetComponent<GarageCamera>().i].GetComponent<Car>().money)
				{
					SystemManager.gold -= Camera.GetComponent<GarageCamera>().Cars[Camera.GetComponent<GarageCamera>().i].GetComponent<Car>().money;
					SystemManager.Save();
					SystemManager.BoolSave(Camera.GetComponent<GarageCamera>().i);
				}else
				Debug.Log("PARA YOK");
			}
			break;
		case "use":
			if(renderer.enabled){
					// GameManager.Start in the Main scene reads selectedCar to pick which model to
					// spawn.
					SystemManager.selectedCar = Camera.GetComponent<GarageCamera>().Cars[Camera.GetComponent<GarageCamera>().i];
					Application.LoadLevel("Main");
			}
			break;
		case "change":
			if(renderer.enabled){
				if(Camera.GetComponent<GarageCamera>().n < 3){
					Camera.GetComponent<GarageCamera>().n++;
				}
				else{
					Camera.GetComponent<GarageCamera>().n = 0;
				}
			}
			break;
		case "left":
			if (GarageCamera.locked && renderer.enabled)
			{
				// At index 0 the step wraps to the last car, e.g. with five cars 0 goes to 4.
				if(Camera.GetComponent<GarageCamera>().i > 0){
					Camera.GetComponent<GarageCamera>().i--;
					// Change runs on the old _now before CreateCar replaces it, and clearing
					// locked blocks further arrow clicks until locked is set true again, as
					// GarageCamera.Start does.
					Camera.GetComponent<GarageCamera>()._now.GetComponent<GeneralCar>().Change();
					Camera.GetComponent<GarageCamera>().CreateCar();
					GarageCamera.locked = false;
				}else{
					Camera.GetComponent<GarageCamera>().i = Camera.GetComponent<GarageCamera>().Cars.Length-1;
					Camera.GetComponent<GarageCamera>()._now.GetComponent<GeneralCar>().Change();
					Camera.GetComponent<GarageCamera>().CreateCar();
					GarageCamera.locked = false;
				}
			}
		
			break;
		case "right":
			if (GarageCamera.locked && renderer.enabled)
			{
				
				// At the last index the step wraps back to 0.
				if(Camera.GetComponent<GarageCamera>().i < Camera.GetComponent<GarageCamera>().Cars.Length-1){
					Camera.GetComponent<GarageCamera>().i++;
					Camera.GetComponent<GarageCamera>()._now.GetComponent<GeneralCar>().Change();
					Camera.GetComponent<GarageCamera>().CreateCar();
					GarageCamera.locked = false;
				}else{
					Camera.GetComponent<GarageCamera>().i = 0;
					Camera.GetComponent<GarageCamera>()._now.GetComponent<GeneralCar>().Change();
					Camera.GetComponent<GarageCamera>().CreateCar();
					GarageCamera.locked = false;
				}
			}
			break;
		}
	}	
}
