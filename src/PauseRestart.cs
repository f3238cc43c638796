using UnityEngine;

/// <summary>
/// Ends the intro view and counts the race in; at zero the race is on.
/// </summary>
public class PauseRestart : MonoBehaviour
{
	public float countDownSeconds = 3;
	float countDown;

	public void startCountDown()
	{
		Globals.introCameraView = false;
		countDown = countDownSeconds;
	}

	void Update()
	{
		if (countDown > 0)
		{
			countDown -= Time.deltaTime;
			if (countDown <= 0)
			{
				Globals.raceIsOn = true;
			}
		}
	}
}
