/*
 * Shows the player's path count next to the par count, using the empty-star sprite.
 */
using UnityEngine;

public class LevelEndPathCounter : Counter
{
	void OnEnable()
    {
        base.OnEnable();

        number = GameManager.Instance.playerPaths;
        
		DisplayText(number.ToString() + "   " + GameManager.Instance.parPaths.ToString());
		DisplayImage(spriteNameArray[1]);
    }
}
