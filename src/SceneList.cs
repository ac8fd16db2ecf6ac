/*
 * The scenes of the build, by id: 0 the main menu, 1 the intro, 2 the wishing well, 3..82 the five
 * worlds' 16 levels each (Box, Light, Ice, Wind, PushableMirror), 83..102 the bonus levels, four for each world.
 * A level is named <Type>_<Name>_<par paths>.
 */
public static class SceneList
{
	/// <summary>
	/// The index in this array is the scene's id. A world level's id is 3 + 16 × world + (level −
	/// 1), and a bonus level's id is 82 + its BonusNN number. For example, Ice (world 2) level 5 is
	/// 3 + 32 + 4 = 39, "Ice_Level05_05", and Bonus13 is 95. The name part is not always LevelNN:
	/// id 10, the eighth Box level, is "Box_Edges_08". The bonus par paths run 05 to 08 within each
	/// group of four.
	/// </summary>
	static string[] scenes = {
		"MainMenu_ngui", "introScene_3D", "WishingWell",
		"Box_Level01_03", "Box_Level02_03", "Box_Level03_04", "Box_Level04_04",
		"Box_Level05_05", "Box_Level06_05", "Box_Level07_06", "Box_Edges_08",
		"Box_Level09_06", "Box_Level10_07", "Box_Level11_07", "Box_Level12_08",
		"Box_Level13_08", "Box_Level14_09", "Box_Level15_09", "Box_Level16_10",
		"Light_Level01_03", "Light_Level02_03", "Light_Level03_04", "Light_Level04_04",
		"Light_Level05_05", "Light_Level06_05", "Light_Level07_06", "Light_Level08_06",
		"Light_Level09_06", "Light_Level10_07", "Light_Level11_07", "Light_Level12_08",
		"Light_Level13_08", "Light_Level14_09", "Light_Level15_09", "Light_Level16_10",
		"Ice_Level01_03", "Ice_Level02_03", "Ice_Level03_04", "Ice_Level04_04",
		"Ice_Level05_05", "Ice_Level06_05", "Ice_Level07_06", "Ice_Level08_06",
		"Ice_Level09_06", "Ice_Level10_07", "Ice_Level11_07", "Ice_Level12_08",
		"Ice_Level13_08", "Ice_Level14_09", "Ice_Level15_09", "Ice_Level16_10",
		"Wind_Level01_03", "Wind_Level02_03", "Wind_Level03_04", "Wind_Level04_04",
		"Wind_Level05_05", "Wind_Level06_05", "Wind_Level07_06", "Wind_Level08_06",
		"Wind_Level09_06", "Wind_Level10_07", "Wind_Level11_07", "Wind_Level12_08",
		"Wind_Level13_08", "Wind_Level14_09", "Wind_Level15_09", "Wind_Level16_10",
		"PushableMirror_Level01_03", "PushableMirror_Level02_03", "PushableMirror_Level03_04", "PushableMirror_Level04_04",
		"PushableMirror_Level05_05", "PushableMirror_Level06_05", "PushableMirror_Level07_06", "PushableMirror_Level08_06",
		"PushableMirror_Level09_06", "PushableMirror_Level10_07", "PushableMirror_Level11_07", "PushableMirror_Level12_08",
		"PushableMirror_Level13_08", "PushableMirror_Level14_09", "PushableMirror_Level15_09", "PushableMirror_Level16_10",
		"BonusLevel_Bonus01_05", "BonusLevel_Bonus02_06", "BonusLevel_Bonus03_07", "BonusLevel_Bonus04_08",
		"BonusLevel_Bonus05_05", "BonusLevel_Bonus06_06", "BonusLevel_Bonus07_07", "BonusLevel_Bonus08_08",
		"BonusLevel_Bonus09_05", "BonusLevel_Bonus10_06", "BonusLevel_Bonus11_07", "BonusLevel_Bonus12_08",
		"BonusLevel_Bonus13_05", "BonusLevel_Bonus14_06", "BonusLevel_Bonus15_07", "BonusLevel_Bonus16_08",
		"BonusLevel_Bonus17_05", "BonusLevel_Bonus18_06", "BonusLevel_Bonus19_07", "BonusLevel_Bonus20_08"
	};

	/// <summary>
	/// This returns the array itself, not a copy. A caller that writes into it changes the list
	/// that every later caller sees.
	/// </summary>
	public static string[] GetScenes()
	{
		return scenes;
	}
}
