using UnityEngine;

/// <summary>
/// Radar that scrolls a map texture under the player car and shows up to four rival cars within
/// range.
/// </summary>
public class gpsMinimap : MonoBehaviour
{
	Transform target;
	float mapscl = 2000;
	public float mapzoom = 0.25f ;
	float radarScl = 0.053f;
	protected float maprotlast;

	private Transform circ;
	private Transform ai1;
	private Transform ai2;
	private Transform ai3;
	private Transform ai4;

	private GameObject car1;
	private GameObject car2;
	private GameObject car3;
	private GameObject car4;

	
	// Use this for initialization
	void Start ()
	{
		circ = this.transform.FindChild("circle");
		ai1 = this.transform.FindChild("ai1");
		ai2 = this.transform.FindChild("ai2");
		ai3 = this.transform.FindChild("ai3");
		ai4 = this.transform.FindChild("ai4");

		// Needs objects named Car_player and Car1 to Car4 in the scene when Start runs; car1 to
		// car4 are not null-checked in Update.
		target = GameObject.Find("Car_player").transform;
		car1 = GameObject.Find("Car1");
		car2 = GameObject.Find("Car2");
		car3 = GameObject.Find("Car3");
		car4 = GameObject.Find("Car4");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (target != null)
		{
			//we invert it so it is relative to the car and not lagging behind
			float mapOffsetZ = target.position.z/ mapscl;
			float mapOffsetX = target.position.x/ mapscl;

			//we are moving the green area, because higher X moves the image lower and higher Y moves to the left,
			//we need a reverse :(
			//green texture is opasity so whatever is outside this can still be neon and other colors, how cool is that ? =)
			
			float diff = (1-mapzoom)/2;
			// Centres the zoomed window: with mapzoom 0.25 the offset starts at 0.375, then shifts
			// by world position divided by 2000.
			circ.renderer.materials[0].SetTextureOffset("_MainTex", new Vector2(diff+mapOffsetX, diff+mapOffsetZ));
			circ.renderer.materials[0].SetTextureScale("_MainTex", new Vector2(mapzoom, mapzoom));
			
			//compas
			float ogRot = target.eulerAngles.y;
			// Turns the map opposite to the car's heading so the car's forward always points up.
			circ.transform.localEulerAngles = new Vector3(0,0, -ogRot);
			
			//ai1
			if (Vector3.Distance(target.position, car1.transform.position) < 190)
			{
				ai1.renderer.enabled = true; 

				Vector3 diffPos = target.transform.InverseTransformPoint(car1.transform.position);
				// Local x is negated and z becomes radar y, scaled by 0.053, so 190 units sits
				// about 10 local units from the centre.
				ai1.localPosition = new Vector3(-diffPos.x*radarScl, diffPos.z*radarScl, 0);
			}else
			{
				ai1.renderer.enabled = false;
			}
			//ai2
			if (Vector3.Distance(target.position, car2.transform.position) < 190)
			{
				ai2.renderer.enabled = true; 

				Vector3 diffPos = target.transform.InverseTransformPoint(car2.transform.position);
				ai2.localPosition = new Vector3(-diffPos.x*radarScl, diffPos.z*radarScl, 0);
			}else
			{
				ai2.renderer.enabled = false;
			}
			//ai3
			if (Vector3.Distance(target.position, car3.transform.position) < 190)
			{
				ai3.renderer.enabled = true; 

				Vector3 diffPos = target.transform.InverseTransformPoint(car3.transform.position);
				ai3.localPosition = new Vector3(-diffPos.x*radarScl, diffPos.z*radarScl, 0);
			}else
			{
				ai3.renderer.enabled = false;
			}

			//ai4
			if (Vector3.Distance(target.position, car4.transform.position) < 190)
			{
				ai4.renderer.enabled = true; 

				Vector3 diffPos = target.transform.InverseTransformPoint(car4.transform.position);
				ai4.localPosition = new Vector3(-diffPos.x*radarScl, diffPos.z*radarScl, 0);
			}else
			{
				ai4.renderer.enabled = false;
			}
		}
	}
}
