/*
 * The achievements: a table of AchievementKVPair (see AchievementChecker.cs). One is achieved when its
 * value reaches its required value; one with conditions gets there when all of them are met. Values
 * and conditions are kept in IOSDocumentPrefs under the key (and key/condition). Entries 7..11 are the
 * stars of worlds 1..5, entry 12 all stars. On becoming achieved an entry shows its prefab (the
 * popup), unless SupressMessages is set.
 */
using UnityEngine;

public static class AchievementManager
{
	/// <summary>
	/// When true, values still change and are stored, but no popup is instantiated.
	/// </summary>
	public static bool SupressMessages = false;

	/// <summary>
	/// SetAchievement(int index, ...) addresses entries by their position in this table, so
	/// reordering changes which entry an index hits.
	/// </summary>
	public static AchievementKVPair[] achievements = {
		A("KQ.Find_Bonus_Level", 1),
		A("KQ.Grasslands_Bonus_Levels", 1, "83_Complete", "84_Complete", "85_Complete", "86_Complete"),
		A("KQ.Desert_of_Light_Bonus_Levels", 1, "87_Complete", "88_Complete", "89_Complete", "90_Complete"),
		A("KQ.Ice_Cave_Bonus_Levels", 1, "91_Complete", "92_Complete", "93_Complete", "94_Complete"),
		A("KQ.Windy_Forest_Bonus_Levels", 1, "95_Complete", "96_Complete", "97_Complete", "98_Complete"),
		A("KQ.Lava_Dungeon_Bonus_Levels", 1, "99_Complete", "100_Complete", "101_Complete", "102_Complete"),
		A("KQ.All_Worlds_Bonus_Levels", 20),
		A("KQ.Grasslands_Stars", 48),
		A("KQ.Desert_of_Light_Stars", 48),
		A("KQ.Ice_Cave_Stars", 48),
		A("KQ.Windy_Forest_Stars", 48),
		A("KQ.Lava_Dungeon_Stars", 48),
		A("KQ.All_Stars", 260),
		A("KQ.Perfect_Stars", 1),
		A("KQ.Quest_Complete", 1),
		A("KQ.High_Roller", 1),
		A("KQ.Item_Master", 1, "Shovel", "GoldenShovel", "Bomb", "Torch", "GemFinder", "ExtraPath", "QuickPath", "AnimalRescue", "PerfectPath"),
		A("KQ.Use_an_Item", 1),
		A("KQ.Dress_Up", 1),
		A("KQ.Pitfall_Champ", 10),
		A("KQ.Treasure_Hunter", 10),
		A("KQ.Lucky_Streak", 3),
		A("KQ.Better_Luck_Next_Time", 3)
	};

	/// <summary>
	/// Runs before the first use of any member, so values are read from storage before any query or
	/// update.
	/// </summary>
	static AchievementManager()
	{
		Load();
	}

	/// <summary>
	/// Each condition keeps requiredValue 1 and Value 0, and prefab stays null here; e.g. A("X", 1,
	/// "a", "b") gives two conditions that must both be met.
	/// </summary>
	static AchievementKVPair A(string key, int requiredValue, params string[] conditions)
	{
		AchievementKVPair a = new AchievementKVPair();
		a.Key = key;
		a.requiredValue = requiredValue;
		a.conditionsArray = new AchievementCondition[conditions.Length];
		for (int i = 0; i < conditions.Length; i++)
		{
			a.conditionsArray[i] = new AchievementCondition();
			a.conditionsArray[i].Key = conditions[i];
		}
		return a;
	}

	public static void Load()
	{
		foreach (AchievementKVPair a in achievements)
		{
			// An entry's value is stored under its key and each condition under key + "/" +
			// condition key; values never stored read as 0.
			a.Value = IOSDocumentPrefs.GetInt(a.Key, 0);
			foreach (AchievementCondition c in a.conditionsArray)
				c.Value = IOSDocumentPrefs.GetInt(a.Key + "/" + c.Key, 0);
		}
	}

	/// <summary>
	/// Linear search on the key; an unknown key logs a warning and yields null, which
	/// GetAchievement reports as false and Set ignores.
	/// </summary>
	static AchievementKVPair Find(string key)
	{
		foreach (AchievementKVPair a in achievements)
			if (a.Key == key) return a;
		Debug.LogWarning("No achievement " + key);
		return null;
	}

	public static bool GetAchievement(string key)
	{
		AchievementKVPair a = Find(key);
		return a != null && a.Value >= a.requiredValue;
	}

	/// <summary>
	/// Stores any value, lower ones too; the popup appears only when the value crosses from below
	/// requiredValue to at or above it, e.g. Pitfall_Champ going 9 to 10 shows it, 10 to 11 does
	/// not.
	/// </summary>
	static void Set(AchievementKVPair a, int value)
	{
		if (a == null) return;
		bool wasAchieved = a.Value >= a.requiredValue;
		a.Value = value;
		IOSDocumentPrefs.SetInt(a.Key, value);
		if (!wasAchieved && value >= a.requiredValue && !SupressMessages && a.prefab != null)
			Object.Instantiate(a.prefab);
	}

	public static void SetAchievement(string key)
	{
		AchievementKVPair a = Find(key);
		if (a != null) Set(a, a.requiredValue);
	}

	public static void SetAchievement(string key, int value)
	{
		Set(Find(key), value);
	}

	public static void SetAchievement(int index, int value)
	{
		Set(achievements[index], value);
	}

	public static void SetAchievementAdditive(string key)
	{
		AchievementKVPair a = Find(key);
		// Counts up by one per call, e.g. the third call leaves Lucky_Streak at 3, its required
		// value.
		if (a != null) Set(a, a.Value + 1);
	}

	public static void SetAchievementCondition(string key, string conditionKey)
	{
		AchievementKVPair a = Find(key);
		if (a == null) return;
		for (int i = 0; i < a.conditionsArray.Length; i++)
			if (a.conditionsArray[i].Key == conditionKey) SetAchievementCondition(key, i);
	}

	public static void SetAchievementCondition(string key, int conditionIndex)
	{
		AchievementKVPair a = Find(key);
		AchievementCondition c = a.conditionsArray[conditionIndex];
		// A condition is met by setting its value to its own required value and storing it under
		// key/condition.
		c.Value = c.requiredValue;
		IOSDocumentPrefs.SetInt(a.Key + "/" + c.Key, c.Value);
		// The entry is set to its required value only once every condition is met, e.g. after the
		// last of 83_Complete..86_Complete.
		foreach (AchievementCondition other in a.conditionsArray)
			if (other.Value < other.requiredValue) return;
		Set(a, a.requiredValue);
	}
}
