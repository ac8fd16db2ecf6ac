/*
 * Sent when an item is used.
 */
using System;

public class ItemUseEventArgs : EventArgs
{
	public ItemType itemType;

	public ItemUseEventArgs(ItemType itemType)
	{
		this.itemType = itemType;
	}
}
