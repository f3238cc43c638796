using System;

[Serializable]
public class controllerInputTest : UnityEngine.MonoBehaviour {
	public string myGuiText = "Test string";

	public virtual void Start() {
	}

	public virtual void Update() {
		guiText.text = myGuiText;
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick1Button0)) {
			myGuiText = "Ouya O key pressed";
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick1Button1)) {
			myGuiText = "Ouya U key pressed";
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick1Button2)) {
			myGuiText = "Ouya Y key pressed";
		}
		// If several buttons go down in the same frame, the last check wins.
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick1Button3)) {
			myGuiText = "Ouya A key pressed";
		}
	}

	public virtual void Main() {
	}
}
