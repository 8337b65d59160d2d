using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Once StartRoads is called, keeps road pieces laid ahead of MainCar and sends AI cars into
/// random lanes ahead of it, one per stretch driven.
/// </summary>
public class RoadManager : MonoBehaviour {
	public GameObject road;
	public GameObject aiCar;
	public float roadLength = 40f;
	public float stretch = 40f;
	public float aheadRoad = 200f;
	public float aheadCar = 100f;
	// Lanes lie within the +-6.9 that CarController keeps the car in.
	public float[] lanes = {-4f, 0f, 4f};
	
	List<GameObject> _roads = new List<GameObject>();
	float _nextRoadZ;
	float _nextCarZ;
	bool _started;
	
	public void StartRoads()
	{
		_started = true;
	}
	
	void Update()
	{
		if(!_started)
			return;
		float z = GameManager.CarController.transform.position.z;
		while(_nextRoadZ < z + aheadRoad)
		{
			_roads.Add(Instantiate(road, new Vector3(0, 0, _nextRoadZ), road.transform.rotation) as GameObject);
			_nextRoadZ += roadLength;
		}
		// Pieces more than two lengths behind are dropped.
		while(_roads[0].transform.position.z < z - roadLength * 2)
		{
			Destroy(_roads[0]);
			_roads.RemoveAt(0);
		}
		if(z >= _nextCarZ)
		{
			Instantiate(aiCar, new Vector3(lanes[Random.Range(0, lanes.Length)], 0, z + aheadCar), aiCar.transform.rotation);
			_nextCarZ = z + stretch;
		}
	}
}
