/*
 * Shows its GameObject only when DR.hasItems is true, checked once in Awake.
 */
using UnityEngine;

public class InventoryCheck : MonoBehaviour {
	
	private void Awake () {
		if(!DR.hasItems){
			this.gameObject.active = false;
		} else {
			this.gameObject.active = true;
		}
	}
}
