/*
 * Moves a traffic car forward along z and slows it behind another AI-tagged car. It awards 100
 * points once on overlapping MainCar and destroys itself 5 units behind the player, whose
 * transform Start reads from GameManager.CarController.
 */
using UnityEngine;

public class CarAI : MonoBehaviour {
	public float speedX;
	public float speedZ;
	public float minSpeed = 0.05f;
	public Transform TheCar;
	float _distanceForward = 6.5f;
	bool _gived;
	// Use this for initialization
	void Start () {
		TheCar = GameManager.CarController.transform;
		speedZ = Random.Range(4f, 7f);
	}
	
	// Update is called once per frame
	void Update () {
		RayController();
		// With speedZ 5 the car advances 17.5 units per second.
		transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z + speedZ * Time.deltaTime * 3.5f);
		if(transform.position.z < TheCar.position.z - 5f)
		{
			Destroy(gameObject);
		}
		
	}
	
	void RayController()
	{
		ForwardRay();
	}
	
	void OnTriggerEnter(Collider c)
	{
		if(c.name == "MainCar" && !_gived)
		{
			_gived = true;
			GameManager.point += 100;
		}
	}
	
	void ForwardRay()
	{
		RaycastHit hit;
		Physics.Raycast(new Vector3(transform.position.x, transform.position.y + 1, transform.position.z),Vector3.forward, out hit, _distanceForward);
		 Debug.DrawRay(new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), Vector3.forward * _distanceForward,Color.green);
		 if(hit.transform != null)
		 {
			if(hit.transform.tag == "AI")
			{
				// Each frame the ray hits, speed is reset to the leader's minus 0.1 to 0.2, so the
				// follower drifts back without slowing cumulatively.
				speedZ = hit.transform.gameObject.GetComponent<CarAI>().speedZ -
				Random.Range(0.1f, 0.2f);
			}				
		}
	}
	
	void OnGUI()
	{
		
	}
}
