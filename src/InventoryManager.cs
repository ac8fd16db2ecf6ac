/*
 * Handles item-use events. The item type minus one indexes both DR.Inventory and itemArray, and a
 * disabled item that passes its own validation is enabled and one unit is removed. Move events
 * toggle kaiaMoving, which blocks use during a move, but an item carrying an OptimumPath bypasses
 * the moving, in-use and count checks.
 */
using UnityEngine;


public class InventoryManager: MonoBehaviour
{
	int itemCount;
	bool kaiaMoving;
	
	public Item[] itemArray = new Item[9];
	
	// Methods
	bool HasInventory(string name)
	{
		return IOSDocumentPrefs.HasKey(name);
	}

	void Awake()
	{
		EventPublisher.ItemUse                      += ItemUseHandler;
		KaiaSimpleMoveController.SimpleMoveEvent	+= SimpleMoveEventHandler;
		KaiaSimpleMoveController.PostMoveEvent		+= PostMoveEventHandler;
	}
	
	void OnDestroy()
	{
		EventPublisher.ItemUse                      -= ItemUseHandler;
		KaiaSimpleMoveController.SimpleMoveEvent	-= SimpleMoveEventHandler;
		KaiaSimpleMoveController.PostMoveEvent		-= PostMoveEventHandler;
	}
	
	void SimpleMoveEventHandler(object sender, KaiaSimpleMoveEventArgs e)
	{	
		kaiaMoving = true;
	}
	
	void PostMoveEventHandler(object sender, KaiaSimpleMoveEventArgs e)
	{	
		kaiaMoving = false;
	}

	void ItemUseHandler(object sender, ItemUseEventArgs e)
	{
		//Determine item count
		int itemIndex = (int)e.itemType-1;
		int itemCount = DR.Inventory[itemIndex];
		
		OptimumPath op = itemArray[itemIndex] ? itemArray[itemIndex].GetComponent<OptimumPath>() : null;
		
		// OptimumPath items pass even when the count is zero or the player is moving.
		if( (kaiaMoving == false && Item.itemInUse == false && itemCount > 0) || op != null )
		{
			if(itemArray[itemIndex] && itemArray[itemIndex].enabled == false)
			{
				if(itemArray[itemIndex].ValidateItemUse())
				{
					itemArray[itemIndex].enabled=true;
					DR.AddToInventory(itemIndex,-1);
				}
				else
				{
					// When a torch fails validation, its tutorial message is shown if that object
					// exists.
					if(e.itemType == ItemType.Torch)
					{
						GameObject itemDescript;
						itemDescript = GameObject.Find("Tutorial Torch Message");
						if(itemDescript)
						{
							itemDescript.SendMessage("DisplayMessage");
						}
					}
				}
			}
		
			// The condition is recorded whenever the checks pass, even if the item was already
			// enabled or failed validation.
			AchievementManager.SetAchievementCondition("KQ.Item_Master", itemIndex);
		}
	}
}
