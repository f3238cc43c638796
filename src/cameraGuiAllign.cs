/*
 * On start, optionally moves the object sideways to a fraction of the view's half-width at its
 * depth, derived from field of view and screen aspect.
 */
using UnityEngine;

public class cameraGuiAllign : MonoBehaviour {

	public bool doHorisontal;
	public float horisontal;
	public bool doVertical;
	public float vertical;
	public float camFOV = 30;
	public float horisontalShift;
	public float verticalShift;


	void Start () 
	{
		Vector3 controllerPos =  transform.localPosition;
		float aspect = (Screen.width*1.0f/(Screen.height*1.0f));

		if (doHorisontal)
		{
			// Half-height visible at depth z: FOV 30, z 10 gives tan(15°)·10 ≈ 2.68.
			float HorizonAmplitude = Mathf.Tan(camFOV*Mathf.Deg2Rad / 2) * controllerPos.z;
			HorizonAmplitude *= aspect;
			HorizonAmplitude *= horisontal;
			HorizonAmplitude += horisontalShift;

			transform.localPosition = new Vector3 (HorizonAmplitude, controllerPos.y, controllerPos.z);
		}
	}

}
