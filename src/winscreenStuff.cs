/*
 * On start, centers WinScreenMenu under the GUI camera by zeroing its local position.
 */
using UnityEngine;

public class winscreenStuff : MonoBehaviour 
{
	void Start ()
	{
		GameObject.Find("GUI camera").transform.FindChild("WinScreenMenu").transform.localPosition = Vector3.zero;
	}
}
