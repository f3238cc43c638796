using UnityEngine;

/// <summary>
/// The race's order. The WaypointMaster's children are the waypoints, in order: a car that reaches
/// its next waypoint moves on to the one after, and past the last one it has finished.
/// </summary>
public class RaceData : MonoBehaviour
{
	public Car[] players;
	public float waypointRadius = 10;

	int[] nextWaypoint;
	int finishedCars;

	void Start()
	{
		string[] names = { "Car_player", "Car1", "Car2", "Car3", "Car4" };
		players = new Car[names.Length];
		nextWaypoint = new int[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			players[i] = GameObject.Find(names[i]).GetComponent<Car>();
		}
	}

	void Update()
	{
		for (int i = 0; i < players.Length; i++)
		{
			if (nextWaypoint[i] < transform.childCount
			    && Vector3.Distance(players[i].transform.position, transform.GetChild(nextWaypoint[i]).position) < waypointRadius)
			{
				nextWaypoint[i]++;
				if (nextWaypoint[i] == transform.childCount)
				{
					finishedCars++;
					// players[0] is Car_player.
					if (i == 0)
					{
						Globals.playerFinished = true;
						Globals.playerFinishPosition = finishedCars;
						Globals.raceIsOn = false;
					}
				}
			}
		}
	}
}
