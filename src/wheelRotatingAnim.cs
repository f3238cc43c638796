/*
 * Spins the object about its local x axis, spd degrees per second.
 */
using UnityEngine;

public class wheelRotatingAnim : MonoBehaviour {

	public float spd = 300f;

	
	void Start () {
	
	}
	
	void Update () {
		transform.Rotate(Time.deltaTime * spd,0,0);
	}
}
