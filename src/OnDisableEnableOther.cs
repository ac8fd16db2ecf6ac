/*
 * When this object is disabled, activates Target, first looking it up by targetName if it has no
 * reference yet and keeping the result.
 */
using UnityEngine;

public class OnDisableEnableOther : MonoBehaviour {
	public GameObject Target;
    public string targetName;
	
	private void OnDisable()
	{
        if (Target == null && targetName != string.Empty)
            Target = GameObject.Find(targetName);
		if (Target != null)
			Target.SetActiveRecursively(true);
	}
}
