using UnityEngine;

#region TOC

// 1) CLASSES
//  1.1) TutorialItem			-> contains events and methods to control triggering tutorial events
#endregion

#region 1) CLASSES

#region 1.1) TutorialItem __________________________

// > Usage: add script to some game object on the scene (or better in the prefab)
// > Dependencies: works together with UI Tutorial to show tutorials on event time. (but not implements UI Tutorial)

// main Tutorial class. Contains events and methods to control triggering tutorial events
// should be placed on any "Const" folder that is OnAwake instantiated to the scene
public class TutorialItemAsian : Tutorial
{
	// variables
	
	// puiblic
	public ItemType[] itemTypeArray; // specifies types of items in the order tutorials will be.
	// i.e. id = 0 -> Torch, id = 2 -> WaterIce
	
	// methods
	
	#region overriden

	protected override void Awake()
	{		
		base.Awake();
		
		if (!this.TutorialDefaultActive)
			Destroy(gameObject);
	}

	protected override void OnEnable()
	{
		// give the player every tutorial item that is missing from the inventory
		
		foreach (ItemType itemType in itemTypeArray)
		{
			if (itemType != ItemType.None && DR.inventory[(int)itemType-1] == 0)  
				DR.AddToInventory((int)itemType-1, 1);
		}

		base.OnEnable();
		
		// subscribe to trigger tutorial events
		EventPublisher.ItemUse += NextItemTutorial;
		
		// subscribe to exit Tutorial event for all levels
		EventPublisher.LevelEnd += LevelEndHandler;
	}
	
	private void OnDestroy()
	{
		// unsubscribe from events/calls		
		EventPublisher.LevelEnd -= LevelEndHandler;
		EventPublisher.LevelEvent -= NextTutorial;
		EventPublisher.PauseEvent -= HideTutorial;
		EventPublisher.HUDLoaded -= Initialize;
	}

	#endregion


	#region default tutorial methods

	// exit tutorial on level end
	private void LevelEndHandler(object sender, LevelEndEventArgs e)
	{
		// hide gameObject, but let Tutorial to react on events, this minimizes checks
		gameObject.SetActiveRecursively(false);
	}
	
	#endregion
	
	#region itemTutorialMethods
	
	private void NextItemTutorial(object sender, ItemUseEventArgs e)
	{
		if ( itemTypeArray[tutorialIndex] == e.itemType)
			NextTutorial(this, new LevelEventArgs(EventTriggerType.OnItemUse, -1));
	}
	
	#endregion

	public override void OnIndexAdvanced()
	{
		if ( itemTypeArray[tutorialIndex] != ItemType.None)
		{
			// if has first item
			GameObject hudController = GameObject.Find("HUDController");
			if (hudController && hudController.GetComponent<InGameHUD>())
			{
				InGameHUD inGameHUD = hudController.GetComponent<InGameHUD>();
				// get the number of item in HudController
				int itemIndex = 0;
				for (int i = 0; i <= InGameHUD.itemTypes.Length - 1; i++)
				{
					if ( InGameHUD.itemTypes[i] ==  itemTypeArray[tutorialIndex])
					{
						itemIndex = i;
						break;
					}
				}
				
				inGameHUD.selectedItem = itemIndex;
				inGameHUD.ItemCheck(false);
			}
		}
	}
	
	// disable subscription from events/calls
	protected override void OnDisable()
	{
		// unsubscribe from events/calls

		EventPublisher.ItemUse -= NextItemTutorial;
		EventPublisher.LevelEnd -= LevelEndHandler;
		base.OnDisable();
	}
	
}


#endregion
#endregion
