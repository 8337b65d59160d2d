using UnityEngine;

public class CrashObject : MonoBehaviour {
	public float speed;
	public float speedAcc;
	
	// Update is called once per frame
	void Update () {
		// Uses the same 3.25 scale as CarController, so the crash speed carries over.
		if(speed > 0)
			transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + speed * Time.deltaTime * 3.25f);
	}
}
