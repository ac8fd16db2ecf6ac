/*
 * Switches a level object between two states, an active and an inactive GameObject, by changing
 * which one is active in the hierarchy. The messages OnToggleState, OnSetStateActive and
 * OnSetStateInactive drive SetState. ToggleState forwards a toggle to a list of other objects,
 * with optional camera pans. StateChangeCounter counts SetState calls, and pans happen only when
 * it is 2. Each undo snapshot records the current state and restores it through SetState.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Generic thing that has a "current state"
/// </summary>
public class LevelObjectState : MonoBehaviour, IUndoable
{
  #region members
	
  public bool DebugThis;
	
  public GameObject _CurrentState;
  GameObject CurrentState { 
  	get { return _CurrentState; }
  	set
	{
		if (DebugThis)
			Debug.Log("Setting CurrentState to: " + CurrentState);
		_CurrentState = value;
	}
 }
	
  /// <summary>
  /// This goes up on every SetState call, even ones that change nothing. Start's call makes it 1,
  /// so the first later change makes it 2.
  /// </summary>
  int StateChangeCounter;
	
  public bool DefaultActiveState;
  public GameObject InactiveState;
  public GameObject ActiveState;
  
  public bool CanUndoStates = true;
  public bool CameraPanOnStateChange = true;
		
  #endregion
	
  void OnEnable()
  {
    UndoManager.RegisterUndoObject(this);
  }
	
  void OnDisable()
  {
    UndoManager.UnregisterUndoObject(this);
  }
	
  void Awake()
  { }
   
  void Start ()
  {
    if(DefaultActiveState)
    {
      // Seeding CurrentState with the opposite object stops SetState from returning early, so the
      // wanted state is shown and the other is hidden.
      CurrentState = InactiveState;
      SetState(ActiveState);
    }
    else
    {
      CurrentState = ActiveState;
      SetState(InactiveState);
    }
  }
	
  void OnToggleState()
  {
    if(CurrentState == InactiveState)
      SetState(ActiveState);
    else
      SetState(InactiveState);
  }
	
  void OnSetStateActive()
  {
    if(CurrentState == ActiveState)
      return;
    
    SetState(ActiveState);
  }
	
  void OnSetStateInactive()
  {
    if(CurrentState == InactiveState)
      return;
    
    SetState(InactiveState);
  }

  void SetState(GameObject newState)
  {
    // The counter goes up before the equality check, so calls that change nothing still advance
    // it.
    ++StateChangeCounter;
    if(CurrentState == newState)
    {
      if (DebugThis)
        Debug.Log("Not setting state because CurrentState & newState are the same.");
      return;
    }
    
    var OldState = CurrentState;
  	if (DebugThis)
      Debug.Log("Setting: " + CurrentState + " -> " + newState, gameObject);
  	CurrentState = newState;
    
    // A state change on the PressurePlate layer turns undo back on.
    if(gameObject.layer == LayerMask.NameToLayer("PressurePlate"))
      UndoManager.UndoEnabled = true;

    // The old state is hidden before the new one is shown, and either one may be null.
    if(OldState != null)
      OldState.SetActiveRecursively(false);
    
    if(newState != null)
	    newState.SetActiveRecursively(true);
  }
	
	IEnumerator ToggleState (GameObject[] gobList)
	{
	    if (gobList == null || gobList.Length == 0)
		{
	        yield break;
		}
		
		foreach(GameObject gob in gobList)
		{
			if(gob != null) {
				//Show camera pan to object that activates door
				if(StateChangeCounter == 2 && CameraPanOnStateChange) {
					Camera.main.SendMessage("ShowActivatedObject", gob);
				}
				gob.BroadcastMessage("OnToggleState", SendMessageOptions.DontRequireReceiver);
				
				// Pauses happen only when panning is on and StateChangeCounter is exactly 2, which
				// is this object's first change after Start.
				if(GameManager.Instance.ShouldPanToObjects && StateChangeCounter == 2)
				{
					// Each object gets a pause of 0.75 s when there are up to three objects,
					// otherwise 0.5 s, so four doors take 2 s before the camera returns to the
					// player.
					if (gobList.Length <= 3)
						yield return new WaitForSeconds(0.75f);
					else
						yield return new WaitForSeconds(0.5f);
				}
			}
		}
		
        //This is where camera handler ended up. just task the camera to do what it's do whenever it receives this message.
        if (CameraPanOnStateChange && StateChangeCounter == 2)
        {
            Camera.main.SendMessage("FollowPlayer");
        }
	}

  public System.Action OnSaveUndoSnapshot()
  {
    // With CanUndoStates off, the returned undo action restores nothing.
    if(!CanUndoStates)
      return () => {};

    var savedState = CurrentState;    
    return () => 
    {
      if (DebugThis)
        Debug.Log("Undoing: " + CurrentState + " -> " + savedState, gameObject);
      // Restoring goes through SetState, so it also bumps StateChangeCounter and can re-enable
      // undo on pressure plates.
      SetState(savedState);
    };
  }
}
