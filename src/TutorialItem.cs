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
public class TutorialItem : Tutorial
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
		EventPublisher.LevelEnd += LevelEndHandler;
	}
	
	private void Start()
	{
		this.gameObject.SetActiveRecursively(false);
		this.gameObject.SetActiveRecursively(true);
		SendMessage("OnLocalize", Localization.instance);

	}

	protected override void OnEnable()
	{
		base.OnEnable();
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
	}
	
	#endregion

	public override void OnIndexAdvanced()
	{
	}
	
	// disable subscription from events/calls
	protected override void OnDisable()
	{
	}
	
}


#endregion
#endregion
