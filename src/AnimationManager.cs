/*
 * A timeline: timeLineArray[i] seconds after it is enabled, gameObjectArray[i] is activated (with its
 * children when setActiveRecursively[i] is set). Empty slots are skipped; a missing time counts as 0.
 */
using UnityEngine;
using System.Collections;

public class AnimationManager : MonoBehaviour
{
	public GameObject[] gameObjectArray;
	public float[] timeLineArray;
	public bool[] setActiveRecursively;

	protected virtual void OnEnable()
	{
		for (int i = 0; i < gameObjectArray.Length; i++)
		{
			if (gameObjectArray[i] != null)
			{
				StartCoroutine(ActivateAt(gameObjectArray[i], i < timeLineArray.Length ? timeLineArray[i] : 0.0f, i < setActiveRecursively.Length && setActiveRecursively[i]));
			}
		}
	}

	IEnumerator ActivateAt(GameObject go, float time, bool recursively)
	{
		yield return new WaitForSeconds(time);
		if (recursively)
		{
			go.SetActiveRecursively(true);
		}
		else
		{
			go.active = true;
		}
	}
}
