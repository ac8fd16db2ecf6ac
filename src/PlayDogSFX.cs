/*
 * Adds barks that react to movement on top of PlaySFX: each move event from a
 * KaiaSimpleMoveController may play a clip and resets the base loop timer.
 */
using UnityEngine;

public class PlayDogSFX : PlaySFX {

	protected override void	OnEnable()
	{
		base.OnEnable();
		KaiaSimpleMoveController.SimpleMoveEvent += SimpleMoveEventHandler;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		KaiaSimpleMoveController.SimpleMoveEvent -= SimpleMoveEventHandler;
	}

	void SimpleMoveEventHandler(object sender, KaiaSimpleMoveEventArgs e)
	{
		KaiaSimpleMoveController moveController = sender as KaiaSimpleMoveController;

		// Near the object tagged Exit, a roll from 0 to 19 below 4 gives a 20% chance of clip 4.
		// Otherwise, near this dog, a roll below 3 plays clip 0, 1 or 2, chosen by the roll
		// itself.
		if(Vector3.Distance(moveController.transform.position, GameObject.FindGameObjectWithTag("Exit").transform.position) < 4)
		{
			int chance = Random.Range(0,20);
			if(chance < 4)
			{
				PlayAudio(4);
				UnityEngine.Debug.Log("Dog: Don't leave me...");
			}
			timer = 0f;
		}
		else if(Vector3.Distance(this.transform.position, moveController.transform.position) < 4)
		{
			int chance = Random.Range(0,20);
			if(chance < 3)
			{
				PlayAudio(chance);
			}
			timer = 0f;
		}
	}
}
