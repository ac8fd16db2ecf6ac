/*
 * Moves the world-select camera onto a world's button: at start onto DefaultObject (the world last
 * chosen), and with a spring on PanToObject, which ends a slide a drag began. The button becomes the centred
 * one for the snapping, and the one a cancelled slide eases back to.
 */
using UnityEngine;

public class WorldSwipeController : MonoBehaviour
{
	public static int DefaultObject = 0;

	public Camera target;
	public Transform[] objects;

	void Start()
	{
		if (DefaultObject < objects.Length)
		{
			target.transform.localPosition = Centre(DefaultObject);
		}
	}

	public void PanToObject(int id, float strength)
	{
		if (id >= 0 && id < objects.Length)
		{
			UIDragSnapCamera.currentSlidingObject = null;	// a slide begun by a drag gives way to the pan
			SpringPosition.Begin(target.gameObject, Centre(id), strength);
		}
	}

	Vector3 Centre(int id)
	{
		UIDragSnapCamera.currentCentredObject = UIDragSnapCamera.nextObject = objects[id];
		UIBackgroundSnapCamera.UpdateSnapTarget(objects[id]);
		Vector3 pos = target.transform.localPosition;
		pos.x = objects[id].localPosition.x;
		return pos;
	}
}
