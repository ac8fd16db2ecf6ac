using UnityEngine;
using System;
using System.Collections;

#region TOC

// 1) CLASSES
//  1.1) TutorialBonus			-> control for a sequence of tutorials to teach the player how to play bounus game levels
#endregion

#region 1) CLASSES

#region 1.1) TutorialBonus ____________________________

// > Usage: add script to some Game Object on the scene and turn off Game Object until 
// the point of its need.
// > Dependencies: works together with UI Tutorial to show tutorials on event time. 
// Should be placed on any "Const" folder that is OnAwake instantiated to the scene
public class TutorialBonus : Tutorial
{
	// variables
	
	// public
	public GameObject startTutorialButton;
	public GameObject skipPreviewButton;
	
	// private
	private bool readyToPreview = false;
	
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
		// subscribe to item use events

		EventPublisher.ItemUse += NextItemTutorial;
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		// unsubscribe from events/calls

		EventPublisher.ItemUse -= NextItemTutorial;
		base.OnDisable();
	}
	
	public override IEnumerator ActivateTutorial(float delay)
	{
		if (tutorialIndex == 3)
		{
			DR.AddToInventory(3, 1);
		}
		
		return base.ActivateTutorial(delay);
	}
	
	protected override void OnTutorialFinish()
	{
		if (tutorialIndex == 2)
			readyToPreview = true;
	}

	#endregion

	private void Update()
	{
		// next tutorials are called on mouse click, OnGUI does not respond good enough :(
		if (readyToPreview && Input.GetMouseButtonDown(0))
			ShowPreview();
	}
	
	private void ShowPreview()
	{
		// find obj in the scene
		GameObject bonusLevelTriggerObj = GameObject.Find("BonusLevelTrigger");
		BonusLevelTrigger bonusLevelTrigger = bonusLevelTriggerObj.GetComponent<BonusLevelTrigger>();
		if (bonusLevelTrigger)
			bonusLevelTrigger.StartPreview();
		
		if(skipPreviewButton)
			skipPreviewButton.SetActiveRecursively(true);
			
		readyToPreview = false;
	}
	
	#region itemTutorialMethods
	
	private void NextItemTutorial(object sender, ItemUseEventArgs e)
	{
		if (e.itemType == ItemType.Torch)
			NextTutorial(this, new LevelEventArgs(EventTriggerType.OnItemUse, -1));
	}
	
	#endregion
}

#endregion
#endregion
