/*
 * Sets up the Main scene. Awake publishes this instance and its RoadManager through statics. Start
 * uses SystemManager.selectedCar as the model when set, forces landscape, adds SmoothFollow,
 * spawns the car and starts the roads. Spawn must precede CarSettings, because CarController joins
 * the empty MainCar root whose first child is the model copy.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {
	public static CarState CarState; 
	public static CarController CarController;
	public static SmoothFollow SmoothFollow;
	public static RoadManager RoadManager;
	public static GameManager MainManager;
	public static int point;
	
	public Texture2D texture2D;
	
	public GameObject selectedCarModel;
	public GameObject mainCamera;
	public List<AudioSource> clips = new List<AudioSource>();
	
	GameObject _selectedCar;
	void Awake()
	{		
		RoadManager = GetComponent<RoadManager>();
		MainManager = this;
	}
	/// <summary>
	/// Mutes every clip and unmutes one by a 1-based index clamped to the list: 0 plays clips[0],
	/// and 9 with seven clips plays clips[6].
	/// </summary>
	public void Play(int sound)
	{
		for(int i = 0; i < clips.Count; i++)
		{
			clips[i].volume = 0;
		}
		sound = Mathf.Clamp(sound, 1, clips.Count);
		clips[sound -1].volume = 1;
	}
	void Start(){
		if(SystemManager.selectedCar != null){
			selectedCarModel = SystemManager.selectedCar;
		}
		PhoneSettings();
		CameraSettings();
		Spawn();
		CarSettings();
		RoadSettings();
	}
	void RoadSettings()
	{
		RoadManager.StartRoads();
	}
	void PhoneSettings()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}
	
	public void ChangeCam()
	{
	}
	void Spawn()
	{
		_selectedCar = Instantiate(new GameObject(), new Vector3(0,0,5), selectedCarModel.transform.rotation) as GameObject;
		GameObject obj = Instantiate(selectedCarModel, new Vector3(0,0,5), selectedCarModel.transform.rotation) as GameObject;
		obj.transform.parent = _selectedCar.transform;		
		_selectedCar.name = "MainCar";
	}
	void CarSettings()
	{
			// Statics survive scene loads, so the state is reset to GOING each run.
			CarState = CarState.GOING;
		CarController = _selectedCar.AddComponent<CarController>();

	}
	void CameraSettings()
	{
		SmoothFollow = mainCamera.AddComponent<SmoothFollow>();
	}
}
