/*
 * Shows the par time, formatted by Util.CalculateTime, with the empty-star sprite; on bonus levels
 * the object is deactivated.
 */
using UnityEngine;

public class LevelEndTimeCounter : Counter
{
	void OnEnable()
    {
        if (GameManager.Instance.levelType == LevelType.Bonus)
        {
            gameObject.SetActiveRecursively(false);
        }
        base.OnEnable();
        DisplayText(Util.CalculateTime(GameManager.Instance.parTime));
        DisplayImage(spriteNameArray[1]);
    }
}
