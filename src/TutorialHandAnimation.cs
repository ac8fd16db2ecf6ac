/*
 * Moves the tutorial hand along positionArray one segment at a time. When loop is set it pauses
 * for delay seconds after each full pass; otherwise it stops after one pass. The whole hand is
 * hidden when the level ends.
 */
using UnityEngine;

public class TutorialHandAnimation : MonoBehaviour
{
	#region Properties

	public Vector3[] positionArray = new Vector3[2];
	public bool loop = true;
	public bool play = true;
	public float delay = 0.5f;
	public float moveSpeed = 3.0f;
	private int positionID = 0;
	private float lerpTime = 0.0f;
	private float delayTimer = 0.0f;

	#endregion

	#region Methods

	private void OnEnable()
	{
		EventPublisher.LevelEnd += LevelEndHandler;
		transform.position = positionArray[positionID];
		delayTimer = 0.0f;
		lerpTime = 0.0f;
	}

	// Unsubscribe from events when disabled
	private void OnDisable()
	{
		EventPublisher.LevelEnd -= LevelEndHandler;
	}

	// unsubscribe from events
	private void OnDestroy()
	{
		EventPublisher.LevelEnd -= LevelEndHandler;
	}

	void LevelEndHandler(object sender, LevelEndEventArgs e)
	{
		gameObject.SetActiveRecursively(false);
	}

	// Update is called once per frame
	void Update()
	{
		if (play)
		{
			// Dividing moveSpeed by the segment length keeps the speed constant, so a 6-unit
			// segment at speed 3 takes 2 seconds to bring lerpTime to 1.
			lerpTime += Time.deltaTime * (moveSpeed / Vector3.Distance(positionArray[positionID], positionArray[positionID + 1]));
			transform.position = Vector3.Lerp(positionArray[positionID], positionArray[positionID + 1], lerpTime);

			if (lerpTime >= 1.0f)
			{
				lerpTime = 0.0f;
				positionID++;

				// positionID indexes the start of the segment, so the pass ends when it reaches
				// Length - 1; the default two points make one segment.
				if (positionID >= positionArray.Length - 1)
				{
					if (loop)
					{
						positionID = 0;
						play = false;
					}
					else
					{
						positionID = 0;
						this.enabled = false;
					}
				}
			}
		}
		else
		{
			delayTimer += Time.deltaTime;

			if (delayTimer > delay)
			{
				play = true;
				delayTimer = 0.0f;
			}
		}
	}
	#endregion
}
