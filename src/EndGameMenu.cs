/*
 * Starts the level-end animation when the LevelEnd event fires. It subscribes in OnEnable and
 * unsubscribes in OnDisable.
 */
using UnityEngine;


public class EndGameMenu : MonoBehaviour
{
	
	AnimationManager animationManager;
	void OnEnable()
	{
		EventPublisher.LevelEnd += HandleLevelEnd;

		if(!animationManager)
		{
			animationManager = GetComponent<AnimationManager>();
		}
	}

	void OnDisable()
	{
		EventPublisher.LevelEnd -= HandleLevelEnd;
	}
	
	void Start ()
	{
	
	}
	
	
	void Update ()
	{
	
	}

    void HandleLevelEnd(object sender, LevelEndEventArgs e)
    {
        if (GameManager.Instance.levelType == LevelType.Bonus)
        {
            // On bonus levels, entry 4 of the timeline is set to 4 before the animation manager is
            // enabled.
            animationManager.timeLineArray[4] = 4;
        }

        animationManager.enabled = true;
    }

}
