using UnityEngine;

/// <summary>
/// Plain kinematic car: once its engine is started and while the race is on, it speeds up while
/// iAccelerate is held and reverses while iReverse is held; otherwise it rolls to a stop.
/// </summary>
public class Car : MonoBehaviour
{
	public bool iAccelerate;
	public bool iReverse;
	// Speed in the speedometer's units (km/h); the car moves spdDisp / 3.6 world units a second.
	public float spdDisp;
	public float topSpeed = 180;
	public float reverseSpeed = 30;
	public float acceleration = 40;

	bool engineOn;
	Vector3 startPosition;
	Vector3 startAngles;

	void Start()
	{
		startPosition = transform.position;
		startAngles = transform.eulerAngles;
	}

	public void startEngine()
	{
		engineOn = true;
	}

	public void resetOnTrack()
	{
		transform.position = startPosition;
		transform.eulerAngles = startAngles;
		spdDisp = 0;
	}

	void Update()
	{
		float targetSpeed = 0;
		if (engineOn && Globals.raceIsOn)
		{
			if (iAccelerate)
			{
				targetSpeed = topSpeed;
			}
			else if (iReverse)
			{
				targetSpeed = -reverseSpeed;
			}
		}
		spdDisp = Mathf.MoveTowards(spdDisp, targetSpeed, acceleration * Time.deltaTime);

		float heading = transform.eulerAngles.y * Mathf.Deg2Rad;
		transform.position = transform.position + new Vector3(Mathf.Sin(heading), 0, Mathf.Cos(heading)) * (spdDisp / 3.6f * Time.deltaTime);
	}
}
