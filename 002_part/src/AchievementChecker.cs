/*
 * Serializable data for achievements: each entry holds a key, value, prefab and the conditions it
 * needs.
 */
using UnityEngine;

[System.Serializable]
public class AchievementKVPair {
	public string Key;
	public int Value;
	public GameObject prefab;

	public AchievementCondition[] conditionsArray;	
	
	public int requiredValue = 1;
}

[System.Serializable]
public class AchievementCondition {
	public string Key;
	public int Value;
	public int requiredValue = 1;
}
