using UnityEngine;

/// <summary>
/// Menu button that highlights on pointer or touch, plays optional sounds when sound is enabled,
/// and passes clickAction to MenuBtnActions.doAction on press.
/// </summary>
public class btnScript : MonoBehaviour
{
	public string txt = string.Empty;
	public TextMesh txtMesh;
	public Transform btn;
	public bool switchBtn;
	public string clickAction = string.Empty;

	public bool switchState = true;

	public bool customColors;
	public Color txtColor;
	public Color txtHLcolor;

	public string swchBtnString = "Switch: ";
	public string swchBtnString_true = "On";
	public string swchBtnString_false = "Off";

	/// <summary>
	/// Seconds left of the click flash; set to 0.25 on press and counted down in Update.
	/// </summary>
	protected float clicked;
	protected Color defaultTxtColor;
	public Color myCustomColor = new Color(0.96f, 0.72f, 0.0f);

	protected bool selected;

	public AudioClip overSnd;
	public AudioClip clickSnd;

	public OuyaSDK.KeyEnum button;
	
	void Start()
	{
		OuyaInputManager.OuyaButtonEvent.addButtonEventListener (HandleButtonEvent);

		if (GetComponent<AudioSource>() != null)
		{
			GetComponent<AudioSource>().volume = 0.3f;
		}

		if (customColors)
		{
			transform.FindChild("txt").renderer.material.color = txtColor;
		}

		defaultTxtColor = new Color(0.96f, 0.72f, 0.0f);
	}
	/// <summary>
	/// Touches that begin are raycast through the last camera in Camera.allCameras, so the GUI
	/// camera must be last in that list.
	/// </summary>
	void Update()
	{
		// On Android we do not get an OnMouseDown, so identify touches
		RaycastHit hit = new RaycastHit();

		for (int i = 0; i < Input.touchCount; i++)
		{
			if ( Input.GetTouch(i).phase.Equals(TouchPhase.Began)) 
			{
				Ray ray = Camera.allCameras[Camera.allCameras.Length-1].ScreenPointToRay(Input.GetTouch(i).position);
				if (Physics.Raycast(ray, out hit))
				{                       
					// Only the hit object gets OnMouseDown, yet this button receives OnMouseEnter
					// on any hit and OnMouseExit on a miss.
					if (hit.transform == transform)
						hit.transform.gameObject.SendMessage("OnMouseDown");
					transform.gameObject.SendMessage("OnMouseEnter");
				}else
				{
					transform.gameObject.SendMessage("OnMouseExit");
				}
			}
		}

		if (clicked > 0.0f)
		{
			clicked -= Time.deltaTime;
			if (clicked <= 0.0f)
			{
				clicked = 0.0f;
				if (customColors)
				{
					transform.FindChild("txt").renderer.material.color = txtColor;
					transform.FindChild("plane1x1").renderer.material.color = Color.black;
				}else
				{
					transform.FindChild("txt").renderer.material.color = defaultTxtColor;
				}
			}else
			{
				if (customColors)
				{
					// clicked*4 maps the 0.25 second flash to a blend of 1 down to 0, fading from
					// the highlight back to the base colour.
					transform.FindChild("txt").renderer.material.color = Color.Lerp(txtColor, txtHLcolor, clicked*4);
					transform.FindChild("plane1x1").renderer.material.color = Color.Lerp(Color.black, txtHLcolor, clicked*4);
				}else
				{
					transform.FindChild("txt").renderer.material.color = Color.Lerp(defaultTxtColor, myCustomColor, clicked*4);
				}
			}
		}
	}

	void HandleButtonEvent (OuyaSDK.OuyaPlayer p, OuyaSDK.KeyEnum b, OuyaSDK.InputAction bs)
	{

	}

	void OnMouseEnter()
	{

		if (customColors)
		{
			transform.FindChild("txt").renderer.material.color = txtHLcolor;
		}else
		{
			transform.FindChild("plane1x1").renderer.material.color = defaultTxtColor;
			transform.FindChild("txt").renderer.material.color = myCustomColor;
		}

		selected = true;

		if (Globals.soundEnabled && overSnd != null)
		{
			GetComponent<AudioSource>().clip = overSnd;
			GetComponent<AudioSource>().Play();
		}
	}

	void OnMouseExit()
	{

		if (customColors)
		{
			transform.FindChild("txt").renderer.material.color = txtColor;
		}else
		{
			transform.FindChild("plane1x1").renderer.material.color = myCustomColor;
			transform.FindChild("txt").renderer.material.color = defaultTxtColor;
		}
		selected = false;
	}

	void OnMouseDown()
	{
		if (switchBtn)
		{
			// Switch buttons flip state before the action runs, so doAction receives the new
			// state.
			if (switchState)
				switchState = false;
			else
				switchState = true;

			MenuBtnActions.doAction(clickAction, switchState);

			string state = string.Empty;
			if (switchState)
				state = swchBtnString_true;
			else
				state = swchBtnString_false;

			transform.FindChild("txt").GetComponent<TextMesh>().text = swchBtnString +  state;
		}else
		{
			MenuBtnActions.doAction(clickAction, false);
		}

		if (Globals.soundEnabled && clickSnd != null)
		{
			GetComponent<AudioSource>().clip = clickSnd;
			GetComponent<AudioSource>().Play();
		}

		// Starts the flash that Update fades out over 0.25 seconds.
		clicked = 0.25f;
	}
}
