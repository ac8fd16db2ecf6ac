/*
 * Shows DR's total collected stars, reloading it whenever a Stars change is checked, before the
 * base counter runs.
 */
using UnityEngine;

public class TotalStarCounter : GlobalCounter {
	
	protected override void OnEnable () {
		globalVar = DR.TotalCollectedStars;
		base.OnEnable ();
	}
	
	protected override void CheckValue (GlobalVarType globalVarType) {
		if (globalVarType == GlobalVarType.Stars) {
			globalVar = DR.TotalCollectedStars;
		}
		base.CheckValue (globalVarType);
	}
}
