// The popup each achievement shows when it is achieved (AchievementKVPair.prefab, which the achievement
// manager held as the inspector would): a row like those of the menu's achievements page, named "NN <key>"
// as AchievementChecker reads it, with the gameplay atlas it takes in levels; it goes after 3 s or a tap.
using UnityEngine;
using static Kit;

public static partial class Scenes
{
	static void AchievementPopups()
	{
		UIAtlas atlas = Engine.Asset(() => Obj("Gameplay Atlas").Add<UIAtlas>());
		for (int i = 0; i < AchievementManager.achievements.Length; i++)
		{
			string name = (i + 1).ToString("00") + " " + AchievementManager.achievements[i].Key;
			AchievementManager.achievements[i].prefab = Engine.Asset(() =>
			{
				GameObject row = Obj(name);
				Label(row, "Label");
				Sprite(row, "Achievement sprite", "KQ_HUD_trophyNo_00");
				Sprite(row, "Sprite (KQ_HUD_paleBoxLarge_00)", "KQ_HUD_paleBoxLarge_00");
				row.Add<AchievementChecker>().gameplayAtlas = atlas;
				row.Add<OnEnable_DeactivateAfterDelay>().delay = 3f;
				row.Add<OnDisable_Destroy>();
				return row;
			});
		}
	}
}
