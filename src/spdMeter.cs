using UnityEngine;

public class spdMeter : MonoBehaviour
{
	Car targetCar;
	float rot = 10;
	// Use this for initialization
	void Start ()
	{
		targetCar = GameObject.Find("Car_player").GetComponent<Car>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (targetCar)
		{
			// Needle angle falls 1.5 degrees per displayed speed unit from 10, e.g. speed 100
			// gives -140 degrees.
			rot = 10 - targetCar.spdDisp*1.5f;
		}

		transform.localEulerAngles = new Vector3(0,0,rot);
	}

}
