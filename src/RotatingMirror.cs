/*
 * Turns its object about the vertical axis by an angle over a time (positive is clockwise); a new
 * turn first finishes the one under way. Undo puts the rotation back.
 */
using UnityEngine;
using System.Collections;

public class RotatingMirror : MonoBehaviour, IUndoable
{
	bool turning = false;
	Quaternion end;

	void OnEnable()
	{
		UndoManager.RegisterUndoObject(this);
	}

	void OnDisable()
	{
		UndoManager.UnregisterUndoObject(this);
	}

	public void Rotate(float angle, float duration)
	{
		StopAllCoroutines();
		if (turning)
		{
			transform.localRotation = end;
		}
		StartCoroutine(Turn(angle, duration));
	}

	IEnumerator Turn(float angle, float duration)
	{
		Quaternion start = transform.localRotation;
		end = Quaternion.AngleAxis(angle, Vector3.up) * start;
		turning = true;
		for (float t = 0.0f; t < duration; t += Time.deltaTime)
		{
			transform.localRotation = Quaternion.Slerp(start, end, t / duration);
			yield return null;
		}
		transform.localRotation = end;
		turning = false;
	}

	public System.Action OnSaveUndoSnapshot()
	{
		Quaternion saved = transform.localRotation;
		return () =>
		{
			StopAllCoroutines();
			turning = false;
			transform.localRotation = saved;
		};
	}
}
