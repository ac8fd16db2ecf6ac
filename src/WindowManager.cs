using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WindowManager : MonoBehaviour {
	
	[System.Serializable]
	public class Window
	{
		public UIPanel panel;
		public float delay;
		public bool allowSkip;
		
		public Window( UIPanel uiPanel, float fDelay, bool bAllowSkip )
		{
			panel = uiPanel;
			delay = fDelay;
			allowSkip = bAllowSkip;
		}
	}
	
	/// <summary>
	/// The windowManager instance.
	/// </summary>
	public static WindowManager Instance;
	
	/// <summary>
    /// The amount of seconds a window should default to should just simple a delay is called.
    /// </summary>
	public static float defaultDelay = 2f;
	
    /// <summary>
	/// The window queue.
	/// </summary>
	[SerializeField]
	private Queue<Window> windowQueue = new Queue<Window>();
	
	/// <summary>
	/// The current window.
	/// </summary>
	public Window CurrentWindow;
	
	/// <summary>
	/// If we've checked the first element in the queue.
	/// </summary>
	private bool checkedFirst = false;
	
	/// <summary>
	/// Unity -> Mono Behaviour's OnAwake
	/// </summary>
	void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }
	
	/// <summary>
    /// Unity -> Mono Behaviour's Update
    /// </summary>
	void Update()
	{
		if(CurrentWindow != null && CurrentWindow.panel != null)
		{
			if(CurrentWindow.allowSkip)
			{
				if(Input.GetMouseButtonDown(0))
				{
					Camera tutorialCamera = transform.Find("Camera").camera;
					Ray ray = tutorialCamera.ScreenPointToRay(Input.mousePosition);
	                RaycastHit hitInfo;
	                Physics.Raycast(ray, out hitInfo);
	                if (hitInfo.transform != null)
	                {
						if(hitInfo.transform.name != "Pause Button" && hitInfo.transform.name != "Skip Tutorial Button" && hitInfo.transform.name != "1 Continue Button")
		                {
							Instance.StopCoroutine("DisplayWindow");
							DisplayWindowRunning = false;
							RemoveCurrentWindow();
		                }
	                }
					else
					{
						Instance.StopCoroutine("DisplayWindow");
						DisplayWindowRunning = false;
						RemoveCurrentWindow();
					}
				}
			}
		}
	}

    /// <summary>
    /// Adds the UIPanel to the windowQueue. If the WindowManager Instance is not null. Then check if the DisplayWindow coroutine is running, if not, start the coroutine.
    /// </summary>
	public static void AddToList(UIPanel newPanel, float delay, bool allowSkip)
	{
		Debug.Log("Adding "+newPanel+" to list");
		newPanel.enabled = false;
		if (Instance)
        {
			Instance.windowQueue.Enqueue(new Window(newPanel, delay, allowSkip));
		}
		if(Instance && !Instance.DisplayWindowRunning)
		{
			Instance.StartCoroutine("DisplayWindow");
		}
	}
	
	/// <summary>
    /// Adds the UIPanel to the end of the windowQueue; the index is not used.
    /// </summary>
	public static void InsertToList(UIPanel newPanel, float delay, bool allowSkip, int index)
	{
		AddToList(newPanel, delay, allowSkip);
	}
	
	/// <summary>
    /// If the size of the windowQueue is above 0 and the "CurrentWindow" has a panel, then we return the "CurrentWindow". Otherwise we return null.
    /// </summary>
	public static Window ReturnCurrentWindow()
	{
		if(Instance.windowQueue.Count > 0)
		{
			if(Instance.CurrentWindow.panel != null)
			{
				return Instance.CurrentWindow;
			}
			return null;
		}
		return null;
	}
		
	/// <summary>
    /// Removes the "CurrentWindow"
    /// </summary>
	public static void RemoveCurrentWindow()
	{
		if(Instance.CurrentWindow.panel != null)
		{
			Instance.CurrentWindow.panel.enabled = false;
			Instance.CurrentWindow = new Window(null, 0f, false);
			Instance.StopCoroutine("DisplayWindow");
			Instance.DisplayWindowRunning = false;
			EventPublisher.OnLevelEvent(Instance, EventTriggerType.Delay, -1);
		}
	}
	
	/// <summary>
	/// Bool that checks if the coroutine is running.
	/// </summary>
	private bool DisplayWindowRunning = false;
	
    /// <summary>
    /// As long as the windowQueue size is above 0, we will loop though the next.
    /// </summary>
	private IEnumerator DisplayWindow()
	{
		DisplayWindowRunning = true;
		while(windowQueue.Count > 0)
		{
			if(CurrentWindow.panel != null)
			{
				CurrentWindow.panel.enabled = false;
			}
			CurrentWindow = windowQueue.Dequeue();
			if(CurrentWindow.panel != null)
			{
				if(!checkedFirst)
				{
					Debug.Log(CurrentWindow.panel+" "+IOSDocumentPrefs.GetInt(KQSceneManager.LoadedLevelName+"_tutorial", 0));
					if(CurrentWindow.panel.tag == "Tutorial")
					{
						Debug.Log("This is a tutorial panel!");
						CurrentWindow.panel.enabled = !IOSDocumentPrefs.HasKey(KQSceneManager.LoadedLevelName+"_tutorial");
						CurrentWindow.panel.GetComponent<Tutorial>().DeactivateHand();
					}
					else
					{
						CurrentWindow.panel.enabled = true;
					}
					checkedFirst = true;
				}
				else
				{
					if(CurrentWindow.panel.tag == "Tutorial" && !Tutorial.TutorialActive)
					{
						Debug.Log("This is a tutorial panel!");
						CurrentWindow.panel.enabled = false;
						CurrentWindow.panel.GetComponent<Tutorial>().DeactivateHand();
					}
					else
					{
						CurrentWindow.panel.enabled = true;
					}
				}
				CurrentWindow.panel.gameObject.SetActiveRecursively(true);
				if( CurrentWindow.delay > 0 )
				{
					yield return new WaitForSeconds(CurrentWindow.delay);
					// Removed here without RemoveCurrentWindow, which would stop this coroutine and
					// leave the rest of the queue unshown.
					CurrentWindow.panel.enabled = false;
					CurrentWindow = new Window(null, 0f, false);
					EventPublisher.OnLevelEvent(this, EventTriggerType.Delay, -1);
				}
				else
				{
					yield return null;
				}
			}
		}
		DisplayWindowRunning = false;
	}
}
