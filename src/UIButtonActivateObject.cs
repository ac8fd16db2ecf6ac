using UnityEngine;

public class UIButtonActivateObject : MonoBehaviour {
	
	public GameObject[] objectToActivateArray;
	public GameObject[] objectToDeactivateArray;
	
	public bool pauseGame = false;
	public bool worldIDReset = false;
	
	public bool PaidVersionOnly = false;
	public bool FreeVersionOnly = false;
	
	public bool ignoreClick = false;
	
    /// <summary>
    /// Unity -> Mono Behaviour's Start
    /// </summary>
	void Start() 
	{
	}
	
    /// <summary>
    /// Unity -> Mono Behaviour's Update
    /// </summary>
	void Update()
	{
	}
	
    /// <summary>
    /// NGUI -> What to do if this UI Button is clicked
    /// </summary>
	protected virtual void OnClick() 
	{
		if( ignoreClick )
        {
            return;
        }
		
		if ( PaidVersionOnly && GameManager.FreeVersion )
        {
            return;
        }
		if ( FreeVersionOnly && !GameManager.FreeVersion )
		{
            return;
        }
		
		Debug.Log("Click!");
		
		foreach( GameObject g in objectToActivateArray )
		{
			g.SetActiveRecursively(true);
		}
		
		foreach( GameObject g in objectToDeactivateArray )
		{
			g.SetActiveRecursively(false);
			if( gameObject.GetComponentsInChildren< UISprite >() != null)
			{
				g.BroadcastMessage("Refresh", SendMessageOptions.DontRequireReceiver);			
			}
		}
		
		if ( worldIDReset )
		{
			WorldButton.WorldID = 0;
		}	
		
		if ( pauseGame )
		{
			EventPublisher.OnPauseEvent(objectToActivateArray.Length > 0);
		}
			
		NGUITools.Broadcast("Refresh");
	}

    /// <summary>
    /// Actives the button by simulating a click
    /// </summary>
	public void Activate()
    {
        this.OnClick();
    }
}
