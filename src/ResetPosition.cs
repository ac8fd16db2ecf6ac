/*
 * Pins an object in place. OnEnable sets the target's local position to vOrigin, or this object's
 * world position when no target is set. Each Update then snaps only the target's local x back to
 * vOrigin.x.
 */
using UnityEngine;

/// <summary>
/// Used to help keep an animation from moving
/// </summary>
public class ResetPosition : MonoBehaviour
{
	#region Properties
	
	public Transform target;
	public Vector3 vOrigin;
	
	#endregion

	#region Methods

	private void Update()
	{
		if (target != null)
		{
			if (target.transform.localPosition.x != vOrigin.x)
			{
				target.transform.localPosition = new Vector3(vOrigin.x, target.transform.localPosition.y, target.transform.localPosition.z);
			}
		}
	}
	
	private void OnEnable()
	{
		if (!target)
		{
			this.transform.position = vOrigin;
		}
		else
		{
			target.transform.localPosition = vOrigin;
		}
	}
	
	#endregion
}
