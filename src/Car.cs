using UnityEngine;

public class Car : MonoBehaviour {
	 public float maximumSpeed;
	 public float breaking;
	 public float carShunt;
	 public int money;
	 string distanceText;
	 public static float distance;
	 GameObject g;
	GameObject _Car;
	public Texture2D texture2D;
	 // Use this for initialization
	 void Start () {
		_Car = GameObject.Find("MainCar");
	 }
	
	// Update is called once per frame
	void Update () {
		// distance is static and shared by every Car; ScoreCalc reads whichever instance wrote last.
		distance = transform.position.z;
		distanceText = Mathf.Round(distance).ToString();
		if(Application.loadedLevelName != "CarSelect"){
		texture2D = GameObject.Find("GameManager").GetComponent<GameManager>().texture2D;
	}
	}
	void OnGUI(){
		if(Application.loadedLevelName == "Main"){
			
			if(GUI.Button(new Rect(0f,0f,Screen.width/10,Screen.height/9), texture2D))
		{
			Application.LoadLevel("CarSelect");
		}
			float speed = _Car.GetComponent<CarController>().speed;
			GUI.skin.label.fontSize = 35;
			// The speed shown is speed times eight, truncated.
			GUI.Label(new Rect(Screen.width/2.4f,0,Screen.width,Screen.height/5),distanceText+" M         "+ (int)(speed*8)+" KM/S" );
		}
	}
	public static void ScoreCalc(){
		// Every 100 metres earns 20 gold: distance 1250 gives hundreds 12 and 240 gold.
		int hundreds = (int)distance/100;
		SystemManager.gold += hundreds * 20;
		SystemManager.lastDistance = (int)distance;
		
		SystemManager.Save();
	}
}
