/*
 * Runs the garage scene: i picks which of Cars is shown and n which of Cameras the view eases
 * toward. Start restores i from SystemManager and builds the display copy. Each Update shows use
 * or buy, price and lock depending on SystemManager.Cars[i], hides the menu while n is above 0,
 * and moves toward Cameras[n] looking at centerLook.
 */
using UnityEngine;
public class GarageCamera : MonoBehaviour {
	
	float _mouseX;
	public float rightZ = 50f;
	public float leftZ = -50f;
	public float middleZ = 10f;
	public GameObject[] Cameras;
	public GameObject centerLook;
	public GameObject[] buttons = new GameObject[1];
	public GameObject LockChain;
	public GameObject _now;
	public GameObject[] Cars;
	public GameObject Use;
	public GameObject Buy;
	public GameObject Sell;
	public GameObject TextHightScore;
	public GameObject goldIcon;
	public GameObject goldText;
	// Use this for initialization
	void Start () {
		locked = true;
		
		i = SystemManager._selectedCar;
		
		CreateCar();
	}
	public int i;
	public int n = 0;
	
	public static bool locked;
	
	void Update () {
		if(GameObject.FindWithTag("InsideCam")){
			GameObject.FindWithTag("InsideCam").SetActive(false);
		}		
		if(SystemManager.Cars[i]){
			Sell.renderer.enabled = false;
			LockChain.renderer.enabled = false;
			Use.renderer.enabled = true;
			Buy.renderer.enabled = false;
			Buy.collider.enabled = false;
		}else{
			// Price is shown with a leading minus, e.g. "-500".
			Sell.GetComponent<TextMesh>().text = "-" + Cars[i].GetComponent<Car>().money.ToString();
			Sell.renderer.enabled = true;
			LockChain.renderer.enabled = true;
			Use.renderer.enabled = false;
			Buy.renderer.enabled = true;
			Buy.collider.enabled = true;
		}
		i = Mathf.Clamp(i,0,Cars.Length-1);
		
		if(n > 0){
			Use.renderer.enabled = false;
			Buy.renderer.enabled = false;
			Buy.collider.enabled = false;
			buttons[0].renderer.enabled = false;
			buttons[1].renderer.enabled = false;
			LockChain.renderer.enabled = false;
			TextHightScore.renderer.enabled = false;
			goldIcon.renderer.enabled = false;
			goldText.renderer.enabled = false;
		}else if(n < 1){
			TextHightScore.renderer.enabled = true;
			buttons[0].renderer.enabled = true;
			buttons[1].renderer.enabled = true;
			goldIcon.renderer.enabled = true;
			goldText.renderer.enabled = true;
		}
	
	n = Mathf.Clamp(n,0,Cameras.Length-1);
		transform.LookAt(centerLook.transform);
		// Each frame covers 5% of the remaining distance, so the move slows as it nears the
		// target.
		transform.position = Vector3.Slerp(transform.position, Cameras[n].transform.position, 0.05f);
	}
	public void CreateCar(){
		// The copy sits at x 5.5 on leftZ, scaled 3.5 times the prefab; i is saved as a byte, so
		// an index of 256 would store 0.
		_now = Instantiate(Cars[i].gameObject, new Vector3(5.5f, 0.26f, leftZ), Cars[i].transform.rotation) as GameObject;
		
		
		_now.transform.localScale = new Vector3(3.5f * Cars[i].transform.localScale.x, 3.5f * Cars[i].transform.localScale.y,3.5f * Cars[i].transform.localScale.z);
				_now.AddComponent<GeneralCar>();	
		SystemManager._selectedCar = (byte)i;
	}
}
