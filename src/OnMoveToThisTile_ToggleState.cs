using UnityEngine;

public class OnMoveToThisTile_ToggleState : MonoBehaviour
{
	public string[] ValidTags;
	public bool UseDelay;

	void OnEnable()
	{
		KaiaSimpleMoveController.SimpleMoveEvent += HandleKaiaSimpleMoveControllerSimpleMoveEvent;
	}
	
	void OnDisable()
	{
		KaiaSimpleMoveController.SimpleMoveEvent -= HandleKaiaSimpleMoveControllerSimpleMoveEvent;
	}
	
	void HandleKaiaSimpleMoveControllerSimpleMoveEvent (object sender, KaiaSimpleMoveEventArgs e)
	{
		// Mildly optimizeable by rejecting non-kaia objects
		// before you do SqrMagnitude computation
		// (not guaranteed to be kaia)

        // Check that Kaia is on this tile
        Vector3 eventKaiaPosition = e.End;
        eventKaiaPosition.y = this.transform.position.y;	// Eliminate vertical as a factor for after move checking
        if ((eventKaiaPosition - transform.position).sqrMagnitude < 0.25f)
        {
			KaiaSimpleMoveController kaiaObject = sender as KaiaSimpleMoveController;
			
			Debug.Log ("On this object! (" + this.name + ")", this.gameObject);
			
			if (!IsValidTag(kaiaObject.tag))
			{
				return;
			}
			
			if (this.gameObject.layer == LayerMask.NameToLayer("PressurePlate"))
			{
				UndoManager.UndoEnabled = false;
			}
			
			
			if (UseDelay)
			{
				Invoke("DelayedToggle", 0.5f);
			}
			else
			{
				gameObject.BroadcastMessage("OnToggleState", SendMessageOptions.DontRequireReceiver);
			}
        }
		
		
	}
	
	void DelayedToggle()
	{
		Debug.Log ("OnMoveToThisTile->UseDelay->OnToggleState");
		gameObject.BroadcastMessage("OnToggleState", SendMessageOptions.DontRequireReceiver);
	}
	
	private bool IsValidTag(string inTag)
	{
		foreach (string vTag in ValidTags)
		{
			if (vTag == inTag)
				return true;
		}
		
		return false;
	}
}
