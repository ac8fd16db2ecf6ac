/*
 * Chooses, in Awake, what the inherited level-end sequence shows by filling gameObjectArray,
 * timeLineArray and setActiveRecursively from the results in GameManager.Instance, then
 * deactivates its own GameObject. Stars use slots 0, 3 and 6. Slot 7 is kept only with all three
 * stars, slot 10 only when par was met, and slot 11 only when the next world is unlocked. A bonus
 * level replaces the arrays with a two-step sequence.
 */
using UnityEngine;

public class LevelEndStarAnimation : AnimationManager
{
	#region Properties

	public GameObject[] tempGameObjectArray;
	public GameObject bonusLevelStar;
	public UISprite worldUnlockedBackground;
	public UILocalize worldUnlockedLocalized;

	#endregion

	#region Methods

	private void Awake()
	{
		// special handling for bonus level
		if (GameManager.Instance.levelType == LevelType.Bonus)
		{
			// the animation is large so it needs to be only 2 steps
			this.gameObjectArray[10] = null;
			// This position change stays on the object itself even though the array holding it is
			// replaced just below.
			this.gameObjectArray[9].transform.localPosition = new Vector3(-6.0f, this.gameObjectArray[9].transform.localPosition.y, this.gameObjectArray[9].transform.localPosition.z);

			// The new arrays give the second-star object at 0 s and bonusLevelStar at 0.5 s.
			this.gameObjectArray = new GameObject[2];
			this.timeLineArray = new float[2];

			// A first-time second star uses the whole object from tempGameObjectArray[3];
			// otherwise only its Particle Effect child is used.
			if (GameManager.Instance.StarFirstTimeArray[1])
			{
				this.gameObjectArray[0] = this.tempGameObjectArray[3];
			}
			else
			{
				this.gameObjectArray[0] = this.tempGameObjectArray[3].transform.Find("Particle Effect").gameObject;
				this.setActiveRecursively[0] = true;
			}

			this.gameObjectArray[1] = this.bonusLevelStar;
			this.timeLineArray[0] = 0.0f;
			this.timeLineArray[1] = 0.5f;
			this.setActiveRecursively[1] = true;
			OnEnable_SelectAnim.hasPlayed = false;
			OnEnable_SelectAnim.useDefault = true;
		}
		else
		{
			// only show stars gotten
			int nStarCount = 0;
			for (int i = 0; i < GameManager.Instance.StarArray.Length; i++)
			{
				if (GameManager.Instance.StarArray[i])
				{
					// first time get star, show big star total
					if (GameManager.Instance.StarFirstTimeArray[i])
					{
						// Star i goes to slot i * 3, so star 1 goes to slot 3. A first-time star
						// uses the whole object and a star earned before uses only its Particle
						// Effect child. Any other earned star leaves the slot as set in the
						// inspector.
						this.gameObjectArray[i * 3] = this.tempGameObjectArray[i];
					}
					else if (GameManager.Instance.StarPreviousArray[i] && GameManager.Instance.StarArray[i])
					{
						this.gameObjectArray[i * 3] = this.tempGameObjectArray[i].transform.Find("Particle Effect").gameObject;
						this.setActiveRecursively[i * 3] = true;
					}
					else
					{
					}
					// For example, with stars 0 and 2 earned the count is 2, so slot 7 is removed
					// below.
					nStarCount++;
				}
			}
			
			// hide perfect level animation if didnt get all 3 stars
			if (nStarCount != 3)
			{
				gameObjectArray[7] = null;
			}
			else
			{
			}

			OnEnable_SelectAnim.hasPlayed = false;

			// if no par or failed to get, then hide label
			if (GameManager.Instance.playerPaths > GameManager.Instance.parPaths
				|| GameManager.Instance.levelType == LevelType.Bonus)
			{
				// The par label is dropped when more paths were used than par, for example 6 paths
				// against a par of 5, or on a bonus level. useDefault is false in that case and
				// true otherwise.
				this.gameObjectArray[10] = null;
				this.gameObjectArray[9].transform.localPosition = new Vector3(-6.0f, this.gameObjectArray[9].transform.localPosition.y, this.gameObjectArray[9].transform.localPosition.z);

				OnEnable_SelectAnim.useDefault = false;
			}
			else
			{
				OnEnable_SelectAnim.useDefault = true;
			}
			
			if (!GameManager.Instance.nextWorldUnlocked)
			{
				// hide it if they have not unlocked
				this.gameObjectArray[11] = null;
			}
			else if (worldUnlockedBackground && worldUnlockedLocalized)
			{
				
				// Thresholds are checked from the highest down, so 95 stars gives the Wind sprite
				// with key WorldSelect_Forest. Below 30 the panel keeps its inspector sprite and
				// key.
				if (DR.TotalCollectedStars >= DR.WorldUnlockValues[4])
				{
					worldUnlockedBackground.spriteName = "Lava";
					worldUnlockedLocalized.key = "WorldSelect_Lava";
				}
				else if (DR.TotalCollectedStars >= DR.WorldUnlockValues[3])
				{
					worldUnlockedBackground.spriteName = "Wind";
					worldUnlockedLocalized.key = "WorldSelect_Forest";
				}
				else if (DR.TotalCollectedStars >= DR.WorldUnlockValues[2])
				{
					worldUnlockedBackground.spriteName = "Ice";
					worldUnlockedLocalized.key = "WorldSelect_Ice";
				}
				else if (DR.TotalCollectedStars >= DR.WorldUnlockValues[1])
				{
					worldUnlockedBackground.spriteName = "Desert";
					worldUnlockedLocalized.key = "WorldSelect_Desert";
				}

				// Both widgets are refreshed so the new sprite name and localization key are
				// shown.
				worldUnlockedBackground.OnUpdate();
				worldUnlockedLocalized.OnLocalize(Localization.instance);
			}
		}
		
		//set it to disable by script so the menu system can enable it when ready
		this.gameObject.active = false;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}
	
	#endregion
	
	
}
