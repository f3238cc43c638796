using UnityEngine;

public class dontDestroyMe : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps this object alive across scene loads, so a scene that also has it will hold more
		// than one copy.
		DontDestroyOnLoad(gameObject);
	}
}
