/*
 * Drives the player car. Awake moves the collider and rigidbody from the model child onto this
 * root, and Start copies limits from the child's Car. Each Update steers and tilts from
 * accelerometer x, moves forward by speed, and runs SetSpeed for brake, gas, drag and automatic
 * gears, where every gear change cues GameManager's engine sound. Hitting an AI-tagged car ends
 * the run once.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Car controller.
/// </summary>
public class CarController : MonoBehaviour {
	public float baseSpeed = 4f;
	public float maxSpeed = 20f; 
	public float tiltFactor = 10f;
	public float turnFactor = 4f;
	public float braking = 7f;
	public float carShunt = 1f;
	
	public float acc;
	public float speed;
	public float axis;
	public float forwardTilt;
	public float sideTilt;
	public float turnTilt;
	public float vertical;
	public float horizontal;
	
	Transform[] _wheels = new Transform[4];
	float _tiltAngle;
	float _turnAngle;
	Quaternion _toRotation;
	
	bool _isBrakePressed;
	bool _isGasPressed;
	bool _isChangingGear;
	float maxAcceleration;
	private int currentGear = 1;
	
	/// <summary>
	/// The setter ignores a repeated value; otherwise it passes the gear being left, not the new
	/// one, to Play before storing the new gear.
	/// </summary>
	int currentGearProperty
	{
		get { return currentGear; }
		set
		{
			if(currentGear  == value) return;
			GameManager.MainManager.Play(currentGear);
			currentGear = value;
		}
	}
	void Awake()
	{
		gameObject.layer = 8;
		Transform model  = transform.GetChild(0);
		
		_wheels[0] = model.GetChild(0);
		_wheels[1] = model.GetChild(1);
		_wheels[2] = model.GetChild(2);
		_wheels[3] = model.GetChild(3);
		
		// Destroy is deferred to the end of the frame, so colOld's center and size can still be
		// copied after the call; rigidbod's constraints below rely on the same delay.
		BoxCollider colOld = (BoxCollider)model.collider;
		Destroy(colOld);
		BoxCollider col = gameObject.AddComponent<BoxCollider>();
		col.center = colOld.center;
		col.size = colOld.size;
		
		Rigidbody rigidbod = model.rigidbody;
		Destroy(rigidbod);
		Rigidbody rigid = gameObject.AddComponent<Rigidbody>();
		rigid.useGravity = false;
		rigid.constraints = rigidbod.constraints;
		
		
	}
	// Use this for initialization
	void Start () 
	{
		speed = baseSpeed;
		// Start relies on the model being child 0 with a Car component, as GameManager.Spawn
		// arranges.
		maxSpeed = transform.GetChild(0).GetComponent<Car>().maximumSpeed;
		carShunt = transform.GetChild(0).GetComponent<Car>().carShunt;
		braking = transform.GetChild(0).GetComponent<Car>().breaking;
		// Grows with the square of top speed: maxSpeed 20 gives 400 / 70 ≈ 5.7 speed per second in
		// first gear.
		maxAcceleration = maxSpeed * maxSpeed / 70f;

	}
	
	void OnCollisionEnter(Collision c)
	{
		
		// The CRASHED check keeps later contacts from scoring again or adding a second
		// CrashObject.
		if(c.gameObject.tag == "AI" && GameManager.CarState != CarState.CRASHED)
		{
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			GameManager.CarState = CarState.CRASHED;
			Car.ScoreCalc();
			Destroy(GameObject.Find("SystemManager"));
			Dead();
			CrashObject obj = gameObject.AddComponent<CrashObject>();
			obj.speed = speed;
			obj.speedAcc = 0.1f;			
			// The model is detached before the root loses its collider and rigidbody, so
			// CrashObject carries only the root forward at the crash speed.
			transform.GetChild(0).parent = null;
			Destroy(collider);
			Destroy(rigidbody);
		}
	}
	// Update is called once per frame
	void Update ()
	{		
		if(GameManager.CarState == CarState.CRASHED)
			return;
		for(int i = 0; i < 4; i++)
			_wheels[i].Rotate(speed, 0,0, Space.Self);
		
		
		acc = Input.acceleration.x;
		
		SetSpeed();

		axis = Mathf.Clamp(acc, -1f,1f);
		horizontal = axis;
		// At speed 10 the roll target is 11 degrees and the turn target 4.35 degrees per unit of
		// tilt input.
		_tiltAngle = tiltFactor + speed * 0.1f;
		_turnAngle = turnFactor + speed * 0.035f;
		forwardTilt = vertical * 3.15f * carShunt;
		sideTilt = horizontal * _tiltAngle;
		turnTilt = horizontal  * _turnAngle;
		_toRotation = Quaternion.Euler(-forwardTilt, turnTilt, sideTilt);
		
		transform.rotation = Quaternion.Slerp(transform.rotation, _toRotation, Time.deltaTime * 10);
		// Sideways motion uses the rotation quaternion's z component, so rolling further into a
		// turn drifts the car faster; the next line clamps x to ±6.9.
		transform.Translate(new Vector3(transform.rotation.z *750 * Time.deltaTime, 0,0), Space.World);
		transform.Translate(new Vector3(0,0,speed) * Time.deltaTime * 3.25f, Space.World);
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, -6.9f, 6.9f), transform.position.y, transform.position.z);

	}
	void Dead(){
				
		GameObject.Find("GUIEkMesafe").renderer.enabled = true;
		GameObject.Find("YenidenBasla").collider.enabled = true;
		GameObject.Find("MenuyeDon").collider.enabled = true;
		GameObject.Find("GUIAraba").renderer.enabled = true;
		GameObject.Find("GUIEkGold").renderer.enabled = true;
		
		float distance = transform.position.z;
		// Same payout as Car.ScoreCalc: 1250 metres gives 12 hundreds and 240 gold.
		int hundreds = (int)distance / 100;
		
		GameObject.Find("GUIEkGold").GetComponent<TextMesh>().text = (hundreds * 20).ToString();
		
		GameObject.Find("GUIEkMesafe").GetComponent<TextMesh>().text = Mathf.Round(distance).ToString()+" M";
		AdmobVNTIS AdmobVNTISObject = FindObjectOfType<AdmobVNTIS>();
		AdmobVNTISObject.showBanner();
		
	}
	void OnGUI()
	{

	}
	
	public float GetSpeed()
	{
		return speed;
	}
	public float GetPosZ()
	{
		return transform.position.z;
	}
	public void SetSpeed()
	{
		// Brakes only above speed 4, flooring at 4 while HIT and at baseSpeed otherwise.
		if(_isBrakePressed && speed > 4f)
		{
			vertical = -1;			
			speed -= braking * Time.deltaTime;
			if(GameManager.CarState == CarState.HIT)
			speed = Mathf.Max(speed, 4f); 
			else
			speed = Mathf.Max(speed, baseSpeed); 
		}
		else if(_isGasPressed && !_isChangingGear)
		{
			// Gas adds deltaTime times maxAcceleration divided by a per-gear factor rising from 1
			// in gear 1 to 2.8 in gear 7, and adds nothing during a shift.
			if(currentGearProperty == 1)
			speed += Time.deltaTime * maxAcceleration;
			else if(currentGearProperty == 2)
			speed += Time.deltaTime * (maxAcceleration/1.2f);
			else if(currentGearProperty == 3)
			speed += Time.deltaTime * (maxAcceleration/1.3f);
			else if(currentGearProperty == 4)
			speed += Time.deltaTime * (maxAcceleration/1.5f);
			else if(currentGearProperty == 5)
			speed += Time.deltaTime * (maxAcceleration/1.8f);
			else if(currentGearProperty == 6)
			speed += Time.deltaTime * (maxAcceleration/2f);
			else if(currentGearProperty == 7)
			speed += Time.deltaTime * (maxAcceleration/2.8f);
			
			if(speed >= maxSpeed)
				speed = maxSpeed;
			vertical = 1f;
		}
	
		
		
		else
		{
			vertical = 0;
		}
		
		// Drag of 1.5 per second applies above baseSpeed, except during a shift.
		if(speed > baseSpeed && !_isChangingGear)
			speed -= 1.5f * Time.deltaTime;
		// Upshift thresholds sit above the matching downshift ones, e.g. gear 3 goes up past 11
		// but down only below 7.3, so speeds between hold the gear. The else-if chain allows one
		// change per frame, and downshifts apply at once.
		if(currentGearProperty == 1 && speed > 5f)
		{
			StartCoroutine(changeGear(2));
		}
		else if(currentGearProperty == 2 && speed > 8f)
		{
			StartCoroutine(changeGear(3));
		}
		else if(currentGearProperty == 3 && speed > 11f)
		{
			StartCoroutine(changeGear(4));
		}
		else if(currentGearProperty == 4 && speed > 13f)
		{
			StartCoroutine(changeGear(5));
		}
		else if(currentGearProperty == 5 && speed > 15f)
		{
			StartCoroutine(changeGear(6));
		}
		else if(currentGearProperty == 6 && speed > 17.5f)
		{
			StartCoroutine(changeGear(7));
		}
		else if(currentGearProperty == 7 && speed < 17.3f)
		{
			currentGearProperty = 6;
		}
		else if(currentGearProperty == 6 && speed < 14.3f)
		{
			currentGearProperty = 5;
		}
		else if(currentGearProperty == 5 && speed < 12.3f)
		{
			currentGearProperty = 4;
		}
		else if(currentGearProperty == 4 && speed < 10.3f)
		{
			currentGearProperty = 3;
		}
		else if(currentGearProperty == 3 && speed < 7.3f)
		{
			currentGearProperty = 2;
		}
		else if(currentGearProperty == 2 && speed < 4.3f)
		{
			currentGearProperty = 1;
		}
	}
	/// <summary>
	/// During the 0.2 s shift, gas adds nothing and drag pauses. SetSpeed asks for the shift every
	/// frame until it is done; only the first call shifts.
	/// </summary>
	public IEnumerator changeGear(int gear){
		if(_isChangingGear) yield break;
		_isChangingGear = true;
		yield return new WaitForSeconds(0.2f);
		currentGearProperty = gear;
		_isChangingGear = false;
	}
	
	public void SetBrake(bool press)
	{
		_isBrakePressed = press;
	}
	public void SetGas(bool press)
	{
		_isGasPressed = press;
	}
}
