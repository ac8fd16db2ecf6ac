// Purpose: Contains shared tutorial functions. 

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// MonoBehaviour that runs a step-by-step tutorial, where tutorialIndex selects the entry in every
/// per-step array, and level events from EventPublisher move the index forward. Each step can show
/// text, an image widget, a hand, a highlight, a camera pan and a ghost path.
/// </summary>
public class Tutorial : MonoBehaviour
{
	/// <summary>
	/// Event ID for events outside the tutorial steps; NextTutorial uses it to show the box or
	/// player error message instead of advancing.
	/// </summary>
	const int NON_TUTORIAL = -2;
	/// <summary>
	/// Event ID that passes the index check in NextTutorial for any step; IDs above it must equal
	/// tutorialIndex exactly.
	/// </summary>
	const int ALLOW_ANY_EVENT = -1;

	EventPublisher eventPublisher;
	InGameHUD inGameHUD;
	
	public KaiaDrawPathInput drawPathScript;
	public bool checkForInput = true;
	public bool[] tutorialCompleteArray;
	
	public Texture2D arrowTexture;
	
	public int tutorialIndex;
	
	//--------------
	//Tutorial stuff
	//--------------
	public GUISkin guiSkin;
	public bool displayTutorial = true;
	
	public string[] tutorialTextArray;				//All the tutorial text strings
	public GameObject tutorialTextBox;

	public ScrollCameraScript scrollCamera;
	
	/// <summary>
	/// One trigger per step; its Count sets how many steps the tutorial has, and the last entry
	/// ends the tutorial rather than advancing.
	/// </summary>
	public List<EventTriggerType> tutorialEventTriggerList = new List<EventTriggerType>();
	
	public GameObject[] tutorialImageWidgetArray;
	public GameObject[] tutorialObjectArray;		//Default array of camera targets.
	
	public GameObject[] tutorialHighlightArray;		//Array that shows which object during what tutorial time is to be highlighted.
	public GameObject tutorialHighlightPrefab;		//Just call this
	private GameObject tutorialHighlightTemp;		//Create this to handle instantiation

	public GameObject[] tutorialHandArray;			//Animated hands!
	
	public bool[] allowPlayerMoveArray = new bool[]{ true, true };	//Whether the player may move at each tutorial step
	
	public GameObject skipButton;

	public GameObject boxErrorMessage;
	public GameObject playerErrorMessage;
	public TutorialPath tutorialPath;
	
	/// <summary>
	/// True while the current step is on screen; ClearScreen clears it after a few seconds, and
	/// HideTutorial does nothing once it is false.
	/// </summary>
	private bool isDisplaying = true;
	
	protected virtual void Awake()
	{
		//Offline tutorials!
        if (IOSDocumentPrefs.HasKey(KQSceneManager.LoadedLevelName + "_tutorial"))
        {
			// The key exists only if OnDisable has run for this level before, so the tutorial was
			// already seen; ActivateTutorial then clicks the skip button once.
			TutorialDefaultActive = false;
        }
	}
	
	protected virtual void OnEnable()
	{
		EventPublisher.HUDLoaded += Initialize;
		// A re-enable after Initialize with steps left restores the current hand and image and
		// takes this panel off the top of the window manager.
		if (hasInitialized && tutorialIndex < tutorialEventTriggerList.Count)
		{
			ActivateHand();
			ActivateImage();
			
			if (WindowManager.ReturnCurrentWindow() != null && WindowManager.ReturnCurrentWindow().panel == GetComponent<UIPanel>())
			{
				WindowManager.RemoveCurrentWindow();
			}
			
			//Turn on tutorial endless path
			if (tutorialPath)
				tutorialPath.Activate();
		}
	}

	protected virtual void OnDisable()
	{
		// If tutorialIndex has run past the end of the array, the last entry is hidden instead of
		// the current one.
		if (tutorialHandArray.Length > 0)
		{
			if (tutorialIndex < tutorialHandArray.Length && tutorialHandArray[tutorialIndex] != null)
			{
				tutorialHandArray[tutorialIndex].SetActiveRecursively(false);
			}
			else if (tutorialHandArray[tutorialHandArray.Length-1] != null)
			{
				tutorialHandArray[tutorialHandArray.Length-1].SetActiveRecursively(false);
			}
		}
		if (tutorialImageWidgetArray.Length > 0)
		{
			if (tutorialIndex < tutorialImageWidgetArray.Length && tutorialImageWidgetArray[tutorialIndex] != null)
			{
				tutorialImageWidgetArray[tutorialIndex].active = false;
			}
			else if (tutorialImageWidgetArray[tutorialImageWidgetArray.Length-1] != null)
			{
				tutorialImageWidgetArray[tutorialImageWidgetArray.Length-1].active = false;
			}			
		}
		if (tutorialHighlightTemp)
		{
			DestroyObject(tutorialHighlightTemp);
		}
		//Stop for now
		if (oldTutorialActive)
			oldTutorialActive = false;

		// Marks this level's tutorial as seen, which Awake and ActivateTutorial check on the next
		// load.
		IOSDocumentPrefs.SetInt(KQSceneManager.LoadedLevelName+"_tutorial", 1);
		
		EventPublisher.HUDLoaded -= Initialize;
	}

	private bool hasInitialized;

	UILabel		tutorialTextLabel;
	UILocalize 	tutorialLocal;
	/// <summary>
	/// Runs when the HUD loads. It resets to step 0, caches the label, localizer and textbox, and
	/// moves each image widget under the UI anchor named by its tag. It then subscribes to level
	/// and pause events and starts the first step after 2 seconds.
	/// </summary>
	public virtual void Initialize()
	{
		hasInitialized = true;
		isDisplaying = true;
		tutorialIndex = 0;
		
		//Cache
		transform.parent = GameObject.Find("UI Anchor Centre").transform;
		transform.localScale = Vector3.one;
		oldTutorialActive = true;
		
		if (!tutorialTextLabel)
		{
			tutorialTextLabel = transform.Find("Label").GetComponent<UILabel>();
		}
		if (!tutorialLocal)
		{
			tutorialLocal = transform.Find("Label").GetComponent<UILocalize>();
		}
		tutorialTextLabel.enabled = false;
		
		if (!tutorialTextBox)
		{
			tutorialTextBox = transform.Find("Textbox").gameObject;
		}
		tutorialTextBox.active = false;

		
		if (!scrollCamera)
		{
			scrollCamera = Camera.main.GetComponent<ScrollCameraScript>();
		}		
		if (!drawPathScript)
		{
			drawPathScript = GameObject.Find("Kaia Player").GetComponent<KaiaDrawPathInput>();
		}

		for (int i=0; i < tutorialImageWidgetArray.Length; i++)
		{
			if (tutorialImageWidgetArray[i])
			{
				if (tutorialImageWidgetArray[i].tag == "UIBLeft")
				{
					tutorialImageWidgetArray[i].transform.parent = GameObject.Find("UI Anchor Bottom Left").transform;
				}
				else if (tutorialImageWidgetArray[i].tag == "UICentre")
				{
					tutorialImageWidgetArray[i].transform.parent = GameObject.Find("UI Anchor Centre").transform;
				}
				else if (tutorialImageWidgetArray[i].tag == "UITop")
				{
					tutorialImageWidgetArray[i].transform.parent = GameObject.Find("UI Anchor Top").transform;
				}
				else if (tutorialImageWidgetArray[i].tag == "UITLeft")
				{
					tutorialImageWidgetArray[i].transform.parent = GameObject.Find("UI Anchor Top Left").transform;
				}
				else if (tutorialImageWidgetArray[i].tag == "UITRight")
				{
					tutorialImageWidgetArray[i].transform.parent = GameObject.Find("UI Anchor Top Right").transform; 
				}
				else if (tutorialImageWidgetArray[i].tag == "UIBRight")
				{
					tutorialImageWidgetArray[i].transform.parent = GameObject.Find("UI Anchor Bottom Right").transform; 
				}
				else
				{
					tutorialImageWidgetArray[i].transform.parent = transform.parent;	
				}
			}
			
		}
		skipButton = GameObject.Find("Skip Tutorial Button");
		EventPublisher.LevelEvent += NextTutorial;
		EventPublisher.PauseEvent += HideTutorial;
		
		inGameHUD = GameObject.Find("HUDController").GetComponent<InGameHUD>();
		// Without an in-game HUD the component disables itself and no step is ever shown.
		if (inGameHUD == null)
		{
			enabled = false;
		}
		else
		{
			Debug.LogWarning("Found in game hud! Starting tutorial	");
			StartCoroutine(ActivateTutorial(2f));
		}
		
		//Must call
		OnIndexAdvanced();
	}
	
	/// <summary>
	/// Advances the step when an incoming level event matches the current step's trigger. Error
	/// events only show a message. On the last step, a matching event ID ends the tutorial for
	/// good.
	/// </summary>
	public virtual void NextTutorial(object sender, LevelEventArgs e)
	{
		//Don't do anything if disabled
		if (enabled == false || gameObject.active == false)
			return;
		//Start tutorial again if last event
		if (tutorialEventTriggerList.Count == 0)
		{
			Debug.LogError(name+" There's no event triggers assigned!");
			enabled = false;
			return;
		}
		else if (tutorialIndex < tutorialEventTriggerList.Count - 1)
		{
			bool _showCurrentEvent = false;
			if (e.eventID == NON_TUTORIAL)	//For tutorial errors
			{
				if (boxErrorMessage != null && e.eventTrigger == EventTriggerType.OnBoxEnter)
				{
					boxErrorMessage.GetComponent<OnEnable_AddToWindowManager>().DisplayMessage();
					return;
				}
				else if (playerErrorMessage != null && e.eventTrigger == EventTriggerType.OnKaiaEnter)
				{
					playerErrorMessage.GetComponent<OnEnable_AddToWindowManager>().DisplayMessage();
					return;
				}
			}
			
			if (tutorialEventTriggerList[tutorialIndex] == e.eventTrigger)
			{
				_showCurrentEvent = true;
			}
			//Jump to next trigger to activate
			else if (!oldTutorialActive)
			{
				for (int i=tutorialIndex; i<tutorialEventTriggerList.Count; i++)
				{
					if (tutorialEventTriggerList[i] == e.eventTrigger && e.eventTrigger != EventTriggerType.Delay)
					{
						_showCurrentEvent = true;
						tutorialIndex = i;
					
						break;
					}
				}
			}
			
			//Go to next tutorial
			if (_showCurrentEvent && oldTutorialActive)
			{
				isDisplaying = true;
				
				// Example: at index 1, an event with ID 3 only logs and waits, while an event with
				// ID 1, -1 or -2 advances.
				if (e.eventID > ALLOW_ANY_EVENT && e.eventID != tutorialIndex)
				{
					//Wait for next event
					Debug.LogWarning(name+": sender's event ID does not match tutorial index.");
				}
				else
				{
					DeactivateHand();
					DestroyObject(tutorialHighlightTemp);
					// Also stops any pending ClearScreen, so the previous step's timer cannot hide
					// the new step early.
					StopAllCoroutines();
					
					tutorialIndex++;
					
					OnIndexAdvanced();
					
					//Go to next path location
					if (tutorialIndex > 0)
						if (tutorialPath != null)
							if (oldTutorialActive)
							{
								tutorialPath.pathIndex = tutorialIndex;
								tutorialPath.StartCoroutine("ExecuteMoves");
							}

					// Always true here: the index was below Count - 1 before the increment.
					// Example: Count 3, index 1 becomes 2, which is below 3.
					if (tutorialIndex < tutorialEventTriggerList.Count)
					{
						//Continue showing tutorial
						StartCoroutine(ActivateTutorial(0.0f));
					}
				}
			}
		}
		else if (gameObject.active == true)
		{
			// Example: Count 3 and index 2 end on an event ID of 2 or higher, or on a Delay event
			// carrying ALLOW_ANY_EVENT.
			if (e.eventID >= tutorialIndex || (e.eventID == ALLOW_ANY_EVENT && e.eventTrigger == EventTriggerType.Delay))
			{
				Debug.Log(e.eventID);
				Debug.LogError("Turning off tutorial");
				EventPublisher.LevelEvent -= NextTutorial;
				EventPublisher.PauseEvent -= HideTutorial;
				EventPublisher.HUDLoaded -= Initialize;
				
				oldTutorialActive = false;
				if (tutorialIndex < tutorialImageWidgetArray.Length && tutorialImageWidgetArray[tutorialIndex] != null)
				{
					tutorialImageWidgetArray[tutorialIndex].active = false;
				}
				// Deactivates every child of this object, which includes the label and textbox.
				foreach(Transform t in this.transform)
				{
					t.gameObject.active = false;
				}
				Debug.Log(tutorialTextBox.active);
				
				if (skipButton)
				{
					
					skipButton.SetActiveRecursively(false);
				}
				if (drawPathScript)
				{
					// Gives movement back to the player in case the last step had blocked it.
					drawPathScript.enabled = true;
				}
				enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Hook for derived tutorials, called after Initialize and after each index increment.
	/// </summary>
	public virtual void OnIndexAdvanced()
	{
		//OVERIDDEN!
	}
	
	/// <summary>
	/// Shows the current step after an optional delay: text, then window registration, image, hand,
	/// highlight and camera pan while the static flag is set. It then applies the step's movement
	/// rule and starts the timer that clears the screen.
	/// </summary>
	public virtual IEnumerator ActivateTutorial(float delay)
	{
		if (delay > 0)
		{
			yield return new WaitForSeconds(delay);
		}
		
		EventPublisher.OnTutorialStartEvent();
		
		//Turn on tutorial endless path
		if (tutorialPath && tutorialIndex == 0)
			tutorialPath.enabled = true;
		
		AssignTutorialText();
		if (oldTutorialActive)
		{
			if (tutorialEventTriggerList[tutorialIndex] == EventTriggerType.Delay)
			{
				AddToWindowManager();
			}
			else
			{
				AddToWindowManager();	
			}
			AssignTutorialImage();
			ActivateHand();
			Highlight();
			// On the first run CheckOnce is false, so the camera pans only if this level's
			// tutorial has not been seen; later steps pan whenever TutorialActive is set.
			if (TutorialActive && CheckOnce)
			{
				CameraPan();	//Only on change index
			}
			else
			{
				CheckOnce = true;
				if (!IOSDocumentPrefs.HasKey(KQSceneManager.LoadedLevelName+"_tutorial"))
				{
					CameraPan();			//Camera pan to target object
				}
			}
		}
		AllowPlayerInput();

		StartCoroutine(ClearScreen());
		
		// On a level already seen, the first step presses the skip button once and then resets the
		// flag so the press is not repeated.
		if (!TutorialDefaultActive)
		{
			skipButton.GetComponent<OnClick_StopTutorial>().OnClick();
			TutorialDefaultActive = true;
		}
		OnTutorialFinish();
		yield return 0;
	}
	protected virtual void OnTutorialFinish()
	{
		//Derived!
	}
	private void OnDestroy()
	{
		EventPublisher.LevelEvent -= NextTutorial;
		EventPublisher.PauseEvent -= HideTutorial;
		EventPublisher.HUDLoaded -= Initialize;
	}
	
	
	/// <summary>
	/// Sets the localization key for the current step and forces OnLocalize at once, so the label
	/// shows the new text this frame. The label and textbox are then shown.
	/// </summary>
	void AssignTutorialText()
	{
		Debug.LogWarning("Tutorial "+tutorialIndex);
		if (tutorialTextArray == null)
		{
			Debug.LogWarning(name+": No tutorialTextArray!");
		}
		else if (tutorialTextArray[tutorialIndex] == null)
		{
			Debug.LogWarning(name+": No tutorial text at this index!");
		}
		else
		{
			tutorialLocal.key = tutorialTextArray[tutorialIndex];
			
			//FOR NONREAL REASON ONENABLE IS CALLED AFTER UPDATE!
			tutorialLocal.OnLocalize(Localization.instance);
			
			if (tutorialTextLabel.enabled != true)
			{
				tutorialTextLabel.enabled = true;
			}
			if (tutorialTextBox.active != true)
			{
				tutorialTextBox.active = true;
			}
		}
	}
    /// <summary>
    /// Hides the previous step's widget, at tutorialIndex - 1 when that is in range, then shows the
    /// current one as set by the static TutorialActive.
    /// </summary>
    public void AssignTutorialImage()
    {
		if (oldTutorialActive)
		{			
			if (tutorialImageWidgetArray == null)
			{
				Debug.LogWarning(name+": No tutorialImageArray!");
			}
			else if (tutorialImageWidgetArray.Length > 0)
			{
				if (tutorialIndex > 0 && tutorialIndex <= tutorialImageWidgetArray.Length)
				{
					if (tutorialImageWidgetArray[tutorialIndex-1] != null)
					{
						tutorialImageWidgetArray[tutorialIndex-1].SetActiveRecursively(false);
					}
				}
				
				if (tutorialIndex >= tutorialImageWidgetArray.Length || tutorialImageWidgetArray[tutorialIndex] == null)
				{
					Debug.LogWarning(name+": No tutorial image at this index!");
				}
				else
				{
					tutorialImageWidgetArray[tutorialIndex].SetActiveRecursively(TutorialActive);
				}
			}
		}
    }
    /// <summary>
    /// Asks the scroll camera, by message, to show the current step's target object; it skips
    /// out-of-range indices and empty entries with a warning.
    /// </summary>
    private void CameraPan()
    {
		if (tutorialObjectArray == null)
		{
			Debug.LogWarning(name+": No tutorialObjectArray!");
		}
		else if (tutorialIndex < tutorialObjectArray.Length && tutorialIndex >= 0)
		{
			if (tutorialObjectArray[tutorialIndex] == null)
			{
				Debug.LogWarning(name+": No tutorial object at this index!");
			}
			else if (scrollCamera != null)
			{
				scrollCamera.SendMessage("ShowActivatedObject", tutorialObjectArray[tutorialIndex]);
			}
		}
    }
    /// <summary>
    /// Creates one highlight at the target's position as a child of this object. The reference is
    /// kept so NextTutorial and OnDisable can destroy it.
    /// </summary>
    private void Highlight()
    {
        if (tutorialHighlightArray == null)
        {
        
        }
		else if (tutorialHighlightPrefab != null)
		{		
			if ( tutorialIndex < tutorialHighlightArray.Length && tutorialHighlightArray[tutorialIndex] != null)
			{
				tutorialHighlightTemp = Instantiate(tutorialHighlightPrefab, tutorialHighlightArray[tutorialIndex].transform.position, Quaternion.identity) as GameObject;
				tutorialHighlightTemp.transform.parent = transform;
			}
		}
    }
	public void ActivateHand()
	{
		if (tutorialHandArray.Length > 0 && tutorialIndex < tutorialHandArray.Length)	//If there's a hand
		{
			if (tutorialHandArray[tutorialIndex] != null)	//If there is something to activate
			{
				tutorialHandArray[tutorialIndex].active = true;
			}
		}
	}
	
	public void DeactivateHand()
	{
		if (tutorialHandArray.Length > 0 && tutorialIndex < tutorialHandArray.Length )	//If there's a hand
		{			
			if (tutorialHandArray[tutorialIndex] != null)	//If there is something to deactivate
			{
				tutorialHandArray[tutorialIndex].active = false;
			}
		}
	}
	
	/// <summary>
	/// Points the ghost path at the current step and restarts ExecuteMoves, stopping it first so
	/// only one run is active. It then makes the ghost's body and face visible.
	/// </summary>
	public void ActivateGhost()
	{
		if (tutorialPath)
		{
			Debug.Log ("activate ghost");
			tutorialPath.pathIndex = tutorialIndex;
			
			tutorialPath.Activate();
			tutorialPath.StopCoroutine("ExecuteMoves");
			tutorialPath.StartCoroutine("ExecuteMoves");
			GameObject ghost = GameObject.FindWithTag("Ghost Kaia");
			// On Ice levels the ghost is moved 1 unit along z from its current position.
			if (GameManager.Instance.levelType == LevelType.Ice)
			{
				ghost.transform.position = new Vector3(ghost.transform.position.x,
						ghost.transform.position.y,
						ghost.transform.position.z+1);
			}
			ghost.transform.Find("Kaia/Main_Node/Kaia_Geo/KaiaBody").GetComponent<SkinnedMeshRenderer>().enabled = true;
			ghost.transform.Find("Kaia/Main_Node/Kaia_Geo/KaiaFace").GetComponent<SkinnedMeshRenderer>().enabled = true;

		}
	}
	
	public void DeactivateGhost()
	{
		if (tutorialPath)
		{
			tutorialPath.Deactivate();
		}
	}

	/// <summary>
	/// Hides every image widget, then shows only the one for the current step, if any.
	/// </summary>
	public void ActivateImage()
	{
		foreach (GameObject g in tutorialImageWidgetArray)
		{
			if(g)
			    g.active = false;
		}
		
		if (tutorialImageWidgetArray.Length > 0 && tutorialIndex < tutorialImageWidgetArray.Length && tutorialImageWidgetArray[tutorialIndex])
		{
			tutorialImageWidgetArray[tutorialIndex].active = true;
		}
	}
	
	public void DeactivateImage()
	{
		foreach (GameObject g in tutorialImageWidgetArray)
		{
			if(g)
			    g.active = false;
		}
	}
	
	public void AddToWindowManager()
	{
		WindowManager.AddToList(GetComponent<UIPanel>(), 0.0f, true);
	}
	/// <summary>
	/// Waits the given time, then feeds NextTutorial an event with ALLOW_ANY_EVENT, so the index
	/// check passes for any step.
	/// </summary>
	IEnumerator Delay(float time, EventTriggerType eventTrigger)
	{
		yield return new WaitForSeconds(time);
		NextTutorial(this, new LevelEventArgs(eventTrigger, ALLOW_ANY_EVENT));
	}
	IEnumerator ClearScreen()
	{
		yield return null;
		
		// Delay steps stay up for 4 seconds and other steps for 2, counted after one skipped
		// frame.
		if (tutorialEventTriggerList[tutorialIndex] == EventTriggerType.Delay)
		{
			yield return new WaitForSeconds(4f);
		}
		else
		{
			yield return new WaitForSeconds(2f);
		}
		isDisplaying = false;
		// Example: with 3 camera targets at index 2, 3 < 3 is false, so the camera goes back to
		// following the player after the last target.
		if (tutorialIndex + 1 < tutorialObjectArray.Length)
		{
		}
		else
		{
			scrollCamera.FollowPlayer();
		}
	}
	
	/// <summary>
	/// Turns path drawing on or off from the current step's entry in allowPlayerMoveArray, which
	/// needs an entry for each step that reaches here.
	/// </summary>
	public void AllowPlayerInput()
	{
		if (allowPlayerMoveArray.Length > 0 && oldTutorialActive)
		{
			if(allowPlayerMoveArray[tutorialIndex] == true)
			{
				drawPathScript.enabled = true;
			}
			else
			{
				drawPathScript.enabled = false;
				Debug.LogWarning("Disabling movement");
			}
		}
	}
	/// <summary>
	/// Pause handler. While the tutorial is active and the step is still on screen, it hides or
	/// restores the panel, label, textbox and current image. The ghost path is disabled whether
	/// pausing or resuming.
	/// </summary>
	public void HideTutorial(bool isPaused)
	{
		//Checks for win/lose, if true enable
		if (oldTutorialActive && isDisplaying)
		{	
			GetComponent<UIPanel>().enabled = !isPaused;
			if (tutorialTextLabel.enabled == isPaused)
			{
				tutorialTextLabel.enabled = !isPaused;
			}
			if (tutorialTextBox.active == isPaused)
			{
				Debug.Log("Checking text box");
				tutorialTextBox.active = !isPaused;
				
			}
			
			//Loop through and CLEAR
			foreach (GameObject g in tutorialImageWidgetArray)
			{
				if(g)
				    g.active = false;
			}
			//Set current active
			if (tutorialIndex < tutorialImageWidgetArray.Length)
			{
				if (tutorialImageWidgetArray[tutorialIndex] != null)
				{
					tutorialImageWidgetArray[tutorialIndex].active = !isPaused;
				}
			}
			if (tutorialPath)
				tutorialPath.enabled = false;
		}
		Debug.LogWarning("Hide tutorial!");
	}
	/// <summary>
	/// Cleared in Awake for levels already seen, and consumed by the first ActivateTutorial.
	/// </summary>
	protected bool TutorialDefaultActive = true;
    public static bool TutorialActive = true;
    /// <summary>
    /// Static, so one value is shared by every Tutorial instance. It is set in Initialize and
    /// cleared by OnDisable and the end branch of NextTutorial, and it gates every display step.
    /// </summary>
    public static bool oldTutorialActive = true;
	/// <summary>
	/// False until the first ActivateTutorial, which uses it to tell the opening camera pan from
	/// later ones.
	/// </summary>
	private bool CheckOnce;
    /// <summary>
    /// Stops the tutorial logic and hides the skip button while leaving this GameObject active.
    /// </summary>
    private void TurnOffTutorial()
    {
		enabled = false;
		if (skipButton)
		{
			skipButton.SetActiveRecursively(false);
		}
		gameObject.active = true;
    }
}
