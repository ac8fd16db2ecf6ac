/*
 * Turns each arrow-key press into a one-cell move on the xz plane with the configured MoveMode,
 * and pushes it onto the assigned move controller. The else-if chain means only one key is handled
 * per frame, with the order up, down, left, right.
 */
using UnityEngine;

public class KaiaKeyboardInput : MonoBehaviour
{
	public KaiaSimpleMoveController SimpleMoveController;
	public MovementMode MoveMode;
	
	private bool WaitForRezero = false;
	
	void Update ()
	{
		HandleInputPCKeyboard ();
	}
	
	void Reset ()
	{
		// In the editor, fills the controller field from a child component.
		SimpleMoveController = GetComponentInChildren<KaiaSimpleMoveController> ();
	}
	
	private void HandleInputPCKeyboard ()
	{
		KaiaSimpleMoveRequest move;
		if (Input.GetKeyDown (KeyCode.UpArrow)) 
		{
			move = new KaiaSimpleMoveRequest(new Vector3 (0.0f, 0.0f, 1.0f), MoveMode, string.Empty);
			SimpleMoveController.PushMove (move);
		}
		else if (Input.GetKeyDown (KeyCode.DownArrow)) 
		{
			move = new KaiaSimpleMoveRequest(new Vector3 (0.0f, 0.0f, -1.0f), MoveMode, string.Empty);
			SimpleMoveController.PushMove (move);
		}
		else if (Input.GetKeyDown (KeyCode.LeftArrow))  
		{
			move = new KaiaSimpleMoveRequest(new Vector3 (-1.0f, 0.0f, 0.0f), MoveMode, string.Empty);
			SimpleMoveController.PushMove (move);
		} 
		else if (Input.GetKeyDown (KeyCode.RightArrow)) 
		{
			move = new KaiaSimpleMoveRequest(new Vector3 (1.0f, 0.0f, 0.0f), MoveMode, string.Empty);
			SimpleMoveController.PushMove (move);
		}
	}
}
