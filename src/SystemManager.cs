using UnityEngine;

/// <summary>
/// Gold, the owned cars and the language, kept in PlayerPrefs between scenes and runs.
/// </summary>
public class SystemManager : MonoBehaviour {
	public static int gold;
	public static int lastDistance;
	// One flag per car index that _selectedCar can hold.
	public static bool[] Cars = new bool[256];
	public static byte _selectedCar;
	public static GameObject selectedCar;
	public static string SystemLanguageName;
	
	GameObject goldText;
	GameObject textHightScore;
	
	void Awake () {
		gold = PlayerPrefs.GetInt("gold");
		// Car 0 is owned from the start, since gold only comes from driving.
		for(int i = 0; i < Cars.Length; i++)
			Cars[i] = i == 0 || PlayerPrefs.GetInt("car" + i) == 1;
		SystemLanguageName = PlayerPrefs.GetString("language");
	}
	
	void Start () {
		goldText = GameObject.Find("goldText");
		textHightScore = GameObject.Find("TextHightScore");
	}
	
	// Only the garage has these texts.
	void Update () {
		if(goldText)
			goldText.GetComponent<TextMesh>().text = gold.ToString();
		if(textHightScore)
			textHightScore.GetComponent<TextMesh>().text = PlayerPrefs.GetInt("HightScore") + " M";
	}
	
	/// <summary>
	/// Stores gold, and lastDistance when it beats the best distance.
	/// </summary>
	public static void Save () {
		PlayerPrefs.SetInt("gold", gold);
		if(lastDistance > PlayerPrefs.GetInt("HightScore"))
			PlayerPrefs.SetInt("HightScore", lastDistance);
		PlayerPrefs.Save();
	}
	
	public static void BoolSave (int i) {
		Cars[i] = true;
		PlayerPrefs.SetInt("car" + i, 1);
		PlayerPrefs.Save();
	}
}
