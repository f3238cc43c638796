/*
 * Routes OUYA controller button events through a static menu state machine: title menu, a browsing
 * menu with previous and next buttons, pre-race start, racing, pause, race finished and win
 * screen. Most menu actions send OnMouseDown to named scene buttons, so controller presses reuse
 * those buttons' own handlers. It also listens for OUYA product, purchase and receipt callbacks. A
 * full-game purchase or receipt sets the static fullGameBought flag and stores it in PlayerPrefs,
 * and a slow-motion purchase adds 90 seconds of bullet time. hideButtons runs in Start, every
 * Update and after purchases to adjust the buy and next-race buttons; the listeners added in Start
 * are removed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using IGetProductsListener = OuyaSDK.IGetProductsListener;
using IPurchaseListener = OuyaSDK.IPurchaseListener;
using IGetReceiptsListener = OuyaSDK.IGetReceiptsListener;
using OuyaPlayer = OuyaSDK.OuyaPlayer;
using Product = OuyaSDK.Product;
using Receipt = OuyaSDK.Receipt;
using KeyEnum = OuyaSDK.KeyEnum;
using InputAction = OuyaSDK.InputAction;


public class MainMenuInputHandler : MonoBehaviour, IGetProductsListener
, IPurchaseListener
, IGetReceiptsListener
{

	public OuyaPlayer player;
	private enum menuState
	{
		 firstMenu

		,secondMenu
		,thirdMenu
		,fourthMenu
		,fifthMenu
		,sixthMenu
		,seventhMenu
	}
	
	/// <summary>
	/// Static, so the state survives scene loads and is shared by every instance; Start only
	/// overwrites it on the WinScreen level, otherwise it keeps its last value, starting at
	/// firstMenu.
	/// </summary>
	private static menuState state;
	/// <summary>
	/// Loaded from PlayerPrefs in Start; any stored value other than 0 counts as bought.
	/// </summary>
	public static bool fullGameBought;
	public GameObject buyFullGame;
	public GameObject nextRace;
	public static GameObject backMirror;
	public GameObject helpMenu;
	public bool showHelpMenu;
	public GameObject helpText;
	public GameObject helpTextShadow;
	
	/// <summary>
	/// Compared against product and receipt identifiers; the slow-motion identifier is also what
	/// the A button passes to requestPurchase.
	/// </summary>
	public static string m_fullGameIdentifier = "fog_street_racing_full_game";
	public static string m_90sSlowMotionIdentifier = "fog_street_racing_90s_slow_motion";

	// if playerFinish is smaller or equal to this number, game loads next race if not, restart this race
	public int neededPosition;
	
	/// <summary>
	/// Replaced wholesale on each successful product-list callback and exposed read-only through
	/// Products.
	/// </summary>
	private List<Product> m_products = new List<Product>();
	public List<Product> Products
	{
		get{ return m_products;}
	}
	
	private List<Receipt> m_receipts = new List<Receipt>();
	public GameObject playerCar;
	
	public GameObject debugText;

	// Use this for initialization
	void Start ()
	{
		playerCar = GameObject.Find("Car_player");
		backMirror = GameObject.Find("backMirror");
		
		debugText = GameObject.Find("debugText");
		
		fullGameBought = (PlayerPrefs.GetInt("fullGameBought", 0) == 0) ? false : true;
		
		// Button events reach HandleButtonEvent from here on, so state must already be meaningful.
		OuyaInputManager.OuyaButtonEvent.addButtonEventListener( HandleButtonEvent );
	
		// The win screen starts in seventhMenu, where only the main-menu button responds.
		if (Application.loadedLevelName == "WinScreen")
		{
			state = menuState.seventhMenu;
		}
		
		OuyaSDK.registerGetProductsListener( this );
		OuyaSDK.registerPurchaseListener( this );
		OuyaSDK.registerGetReceiptsListener( this );
		
		// The receipt request is skipped when the purchase is already recorded locally; its
		// callback can still set the flag later.
		if (fullGameBought == false)
		{
			OuyaSDK.requestReceiptList();
		}
		
		hideButtons();
	}
	
	/// <summary>
	/// Awake runs before Start, so both buttons are already looked up when Start calls hideButtons.
	/// </summary>
	void Awake()
	{
		buyFullGame = GameObject.Find("btnBuyFullGame");
		nextRace = GameObject.Find("btnNextRace");		
	}
	
	void FixedUpdate()
	{}

    /// <summary>
    /// Mirrors every registration made in Start.
    /// </summary>
    void OnDestroy()
    {
        OuyaSDK.unregisterGetProductsListener( this );
        OuyaSDK.unregisterPurchaseListener( this );
		OuyaSDK.unregisterGetReceiptsListener( this );
		OuyaInputManager.OuyaButtonEvent.removeButtonEventListener( HandleButtonEvent );
    }

	// Update is called once per frame
	void Update ()
	{
		// While Globals.playerFinished stays true, this forces sixthMenu every frame, overriding
		// any state the button handler set in between.
		if(Globals.playerFinished == true)
		{
			state = menuState.sixthMenu;
		}
		hideButtons();
	}

    public void OuyaGetProductsOnSuccess(List<Product> products)
    {
        m_products.Clear();
	   	foreach( Product product in products )
	   	{
	   		m_products.Add(product);
	   	}
    }

    public void OuyaGetProductsOnFailure(int errorCode, string errorMessage)
    {
		Debug.LogError(string.Format("OuyaGetProductsOnFailure: error={0} errorMessage={1}", errorCode, errorMessage));
    }

    public void OuyaGetProductsOnCancel()
    {
		Debug.LogError("OuyaGetProductsOnCancel:");
    }

   /// <summary>
   /// A full-game purchase persists the flag and refreshes the buttons; a slow-motion purchase adds
   /// 90 seconds, e.g. 10 left becomes 100, and saves it.
   /// </summary>
   public void OuyaPurchaseOnSuccess(Product product)
   {
      if (product.identifier == m_fullGameIdentifier)
         {
            fullGameBought = true;
            PlayerPrefs.SetInt("fullGameBought", 1);
            debugText.guiText.text = "" + PlayerPrefs.GetInt("fullGameBought");
            hideButtons();
         }

      if (product.identifier == m_90sSlowMotionIdentifier)
         {
            BulletTime.m_bulletTimeLeftInSeconds += 90f;
            BulletTime.saveBulletTimeUses();
         }
      }


    public void OuyaPurchaseOnFailure(int errorCode, string errorMessage)
    {
		Debug.LogError(string.Format("OuyaPurchaseOnFailure: error={0} errorMessage={1}", errorCode, errorMessage));
    }

    public void OuyaPurchaseOnCancel()
    {
		Debug.LogError("OuyaPurchaseOnCancel:");
    }

   /// <summary>
   /// Only the full-game identifier is looked for; any other receipt is ignored.
   /// </summary>
   public void OuyaGetReceiptsOnSuccess(List<Receipt> receipts)
   {
            if (receipts.Exists((Receipt receipt) => {
                return receipt.identifier == m_fullGameIdentifier;
            }))
   			{
      		fullGameBought = true;
      		PlayerPrefs.SetInt("fullGameBought", 1);
            	PlayerPrefs.Save();
            	hideButtons();
   			}
	  }

    public void OuyaGetReceiptsOnFailure(int errorCode, string errorMessage)
    {
		Debug.LogError(string.Format("OuyaGetReceiptsOnFailure: error={0} errorMessage={1}", errorCode, errorMessage));
    }

    public void OuyaGetReceiptsOnCancel()
    {
		Debug.LogError("OuyaGetReceiptsOnCancel:");
    }

	/// <summary>
	/// The player argument is ignored; each event is checked against the current state only, and
	/// nearly all branches react to KeyDown alone.
	/// </summary>
	void HandleButtonEvent(OuyaPlayer p, KeyEnum b, InputAction bs)
	{
		if (state == menuState.firstMenu)
		{
			if (b.Equals(KeyEnum.BUTTON_O) && bs.Equals(InputAction.KeyDown))
			{
				// animation.Play with no clip name plays this object's default animation.
				GameObject.Find("btn_1_start").SendMessage("OnMouseDown");
				animation.Play();
				state = menuState.secondMenu;
			}
			// Buying is only offered while the full game is not recorded as bought.
			if(fullGameBought == false)
			{
				if(b.Equals(KeyEnum.BUTTON_Y) && bs.Equals(InputAction.KeyDown))
				{
					GameObject.Find("btnBuyFullGame").SendMessage("OnMouseDown");
				}
			}
		}
		else if (state == menuState.secondMenu)
		{
			if (b.Equals(KeyEnum.BUTTON_O) && bs.Equals(InputAction.KeyDown))
			{
				GameObject.Find("btn_1_play").SendMessage("OnMouseDown");
				state = menuState.thirdMenu;
				Debug.Log(state);
			}
			if(b.Equals(KeyEnum.BUTTON_DPAD_LEFT) && bs.Equals(InputAction.KeyDown))
			{
				GameObject.Find("btn_1_prev").SendMessage("OnMouseDown");
			}
			if(b.Equals(KeyEnum.BUTTON_DPAD_RIGHT) && bs.Equals(InputAction.KeyDown))
			{
				GameObject.Find("btn_1_next").SendMessage("OnMouseDown");
			}

		}
		else if (state == menuState.thirdMenu)
		{
			// Start inputs are accepted only while Globals.introCameraView is true.
			if(Globals.introCameraView)
			{
				if ((b.Equals(KeyEnum.BUTTON_O) 
					                    || b.Equals(KeyEnum.BUTTON_U) 
					                    || b.Equals(KeyEnum.BUTTON_Y)) 
					                    && bs.Equals(InputAction.KeyDown))
				{
					GameObject.Find("GUI camera").GetComponent<PauseRestart>().startCountDown();
					
					// Starts engines for indices 0 to 4, so RaceData.players must hold at least
					// five entries.
					for(int i = 0; i < 5; i++)
					{
						GameObject.Find("WaypointMaster").GetComponent<RaceData>().players[i].startEngine();
					}
					state = menuState.fourthMenu;
				}
				
				if(b.Equals(KeyEnum.BUTTON_A) && bs.Equals(InputAction.KeyDown))
				{
					// The outcome arrives asynchronously through OuyaPurchaseOnSuccess or the
					// failure and cancel callbacks.
					OuyaSDK.requestPurchase(m_90sSlowMotionIdentifier);
				}
			}
		}
		else if (state == menuState.fourthMenu)
		{
			// Down sets and up clears, so the car accelerates or reverses only while the trigger
			// is held.
			if(b.Equals(KeyEnum.BUTTON_RT) && bs.Equals(InputAction.KeyDown))
			{
				playerCar.GetComponent<Car>().iAccelerate = true;
			}
			else if(b.Equals(KeyEnum.BUTTON_RT) && bs.Equals(InputAction.KeyUp))
			{
				playerCar.GetComponent<Car>().iAccelerate = false;
			}
			
			if(b.Equals(KeyEnum.BUTTON_LT) && bs.Equals(InputAction.KeyDown))
			{
				playerCar.GetComponent<Car>().iReverse = true;
			}
			else if(b.Equals(KeyEnum.BUTTON_LT) && bs.Equals(InputAction.KeyUp))
			{
				playerCar.GetComponent<Car>().iReverse = false;
			}

			// Pausing is ignored unless the race is running, and it turns slow motion off.
			if(b.Equals(KeyEnum.BUTTON_O) && bs.Equals(InputAction.KeyDown))
			{
				if(Globals.raceIsOn)
				{
					Globals.pause();
					
					if (Globals.slomo == true)
					{
						Globals.slomo = false;
					}
					state = menuState.fifthMenu;
				}
			}

			// The outer check allows exactly 0 seconds but the inner one needs more than 0 to
			// enable, so at 0 the button can still end slow motion but not start it.
			if(b.Equals(KeyEnum.BUTTON_A) && bs.Equals(InputAction.KeyDown) && Globals.raceIsOn 
			   && BulletTime.m_bulletTimeLeftInSeconds >= 0)
			{
				if(Globals.slomo == true)
				{
					Globals.slomo = false;
				}
				else if (Globals.slomo == false  && BulletTime.m_bulletTimeLeftInSeconds > 0)
				{
               BulletTime.m_startTime = Time.time;
					Globals.slomo = true;
				}
			}

			if(b.Equals(KeyEnum.BUTTON_U) && bs.Equals(InputAction.KeyDown))
			{
				Debug.Log("Reset Car");
				GameObject.Find("Car_player").GetComponent<Car>().resetOnTrack();
			}
			// Toggles the back mirror camera each press while the race is on.
			if(b.Equals(KeyEnum.BUTTON_LB) && bs.Equals(InputAction.KeyDown) && Globals.raceIsOn == true)
			{
				if(backMirror.camera.enabled == false)
				{
					backMirror.camera.enabled = true;
				}
				else
				{
					backMirror.camera.enabled = false;
				}
			}
			
			// showHelpMenu records which animation plays next; the label text and its shadow are
			// kept identical.
			if(b.Equals(KeyEnum.BUTTON_RB) && bs.Equals(InputAction.KeyDown)
			   && Globals.raceIsOn == true && helpMenu)
			{
				if(showHelpMenu == false)
				{
					helpMenu.animation.Play("showHelpMenu");	
					showHelpMenu = true;
					helpText.GetComponent<TextMesh>().text = "- hide controlls";
					helpTextShadow.GetComponent<TextMesh>().text = "- hide controlls";
				}
				else
				{
					helpMenu.animation.Play("hideHelpmenu");	
					showHelpMenu = false;
					helpText.GetComponent<TextMesh>().text = "- show controlls";
					helpTextShadow.GetComponent<TextMesh>().text = "- show controlls";
				}
			}
		}
		else if (state == menuState.fifthMenu)
		{
			if(b.Equals(KeyEnum.BUTTON_O) && bs.Equals(InputAction.KeyDown))
			{
				GameObject.Find("btn_1_resume").SendMessage("OnMouseDown");
				state = menuState.fourthMenu;
			}

			// Remaining bullet time is saved before restarting or leaving to the main menu.
			if(b.Equals(KeyEnum.BUTTON_U) && bs.Equals(InputAction.KeyDown))
			{
				BulletTime.saveBulletTimeUses();
				GameObject.Find("btn_2_restart").SendMessage("OnMouseDown");
				state = menuState.thirdMenu;
				}

			if(b.Equals(KeyEnum.BUTTON_Y) && bs.Equals(InputAction.KeyDown))
			{
				BulletTime.saveBulletTimeUses();
				GameObject.Find("btn_3_main").SendMessage("OnMouseDown");
				state = menuState.firstMenu;
			}
			
			if(b.Equals(KeyEnum.BUTTON_A) && bs.Equals(InputAction.KeyDown))
			{
				GameObject.Find("btn_4_sound").SendMessage("OnMouseDown");
			}
		}
		else if (state == menuState.sixthMenu)
		{
			//has player bought the full game and is position good enough to advance to next race
			if(fullGameBought == true && Globals.playerFinishPosition <= neededPosition)
			{
				// With neededPosition 3, finishing third allows the next race and fourth does not.
				if (b.Equals(KeyEnum.BUTTON_O) && bs.Equals(InputAction.KeyDown))
				{
					GameObject.Find("btnNextRace").SendMessage("OnMouseDown");
					state = menuState.thirdMenu;
				}
			}
			
			if(fullGameBought == false)
			{
				if(b.Equals(KeyEnum.BUTTON_Y) && bs.Equals(InputAction.KeyDown))
				{
					GameObject.Find("btnBuyFullGame").SendMessage("OnMouseDown");
				}
			}
			
			// Restart is available regardless of purchase or finishing position.
			if (b.Equals(KeyEnum.BUTTON_U) && bs.Equals(InputAction.KeyDown))
			{
				GameObject.Find("btnRestartRace").SendMessage("OnMouseDown");
				state = menuState.thirdMenu;
			}
		}
		else if (state == menuState.seventhMenu)
		{
			if (b.Equals(KeyEnum.BUTTON_Y) && bs.Equals(InputAction.KeyDown))
			{
				GameObject.Find("btn_3_main").SendMessage("OnMouseDown");
				state = menuState.firstMenu;
			}
		}
	}
	
	/// <summary>
	/// Called every frame from Update as well as after purchases, so its effects are reapplied
	/// continuously.
	/// </summary>
	public void hideButtons()
	{
		if(fullGameBought == true)
		{
         Debug.Log("game bought");
			if(buyFullGame)
			{
				// Raises the buy button by 10 units on each call, so while bought it keeps
				// climbing every frame until it is destroyed in firstMenu.
				buyFullGame.transform.position = new Vector3(
					buyFullGame.transform.position.x,
						buyFullGame.transform.position.y + 10,
					buyFullGame.transform.position.z
				);
               if(state == menuState.firstMenu)
               {
					Destroy(buyFullGame);
               }
			}
		
			if(nextRace != null)
			{
				// The next-race button is shown only when the finishing position meets
				// neededPosition, by toggling its child mesh renderers.
				if(Globals.playerFinishPosition <= neededPosition)
				{
					foreach (MeshRenderer mr in nextRace.GetComponentsInChildren<MeshRenderer>())
					{
						mr.enabled = true;
					}
				}
				else
				{
					foreach (MeshRenderer mr in nextRace.GetComponentsInChildren<MeshRenderer>())
					{
						mr.enabled = false;
					}
				}
			}
		}
		else
		{
			if(buyFullGame != null)
			{
				buyFullGame.transform.position = new Vector3(
					buyFullGame.transform.position.x,
						buyFullGame.transform.position.y,
					buyFullGame.transform.position.z
				);
			}

			// Without the full game the next-race button is always hidden.
			if(nextRace != null)
			{
				foreach (MeshRenderer mr in nextRace.GetComponentsInChildren<MeshRenderer>())
				{
					mr.enabled = false;
				}
			}
		}
	}
}
