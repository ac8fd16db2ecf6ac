/*
 * After each completed move, checks whether the mover ended within half a unit of this tile
 * horizontally and has an accepted tag. If so, it starts a coroutine for a custom move on the
 * mover's KaiaSimpleMoveAnimation, passing AnimName.
 */
using UnityEngine;

public class OnTriggerEnter_PlayCustomAnim : MonoBehaviour
{
	public string[] ValidTags;
	public string AnimName;
	
	public void OnEnable()
	{
		KaiaSimpleMoveController.PostMoveEvent += PostMoveEvent;
	}

	public void OnDisable()
	{
		KaiaSimpleMoveController.PostMoveEvent -= PostMoveEvent;
	}

	public void PostMoveEvent(object sender, KaiaSimpleMoveEventArgs e)
    {
		KaiaSimpleMoveController kaiaController = sender as KaiaSimpleMoveController;
				
        // Check that Kaia is on this tile
        Vector3 kaiaPosition = e.End;
        kaiaPosition.y = this.transform.position.y;	// Eliminate vertical as a factor for after move checking
        if ((kaiaPosition - transform.position).sqrMagnitude < 0.25f)
        {
			if (!IsValidTag(kaiaController.gameObject.tag))
			{
				return;
			}
			
			// The custom move args use the mover's current position as both start and end. The
			// mover must carry a KaiaSimpleMoveAnimation component.
			Transform t = kaiaController.transform;
			// Start special move code
			StartCoroutine(t.GetComponent<KaiaSimpleMoveAnimation>().DoMove(new KaiaSimpleMoveEventArgs(t.position, t.position, MovementMode.Custom, AnimName)));
		}
	}

	private bool IsValidTag (string inTag)
	{
		foreach (string vTag in ValidTags)
		{
			if (vTag == inTag)
				return true;
		}
		
		return false;
	}
}
