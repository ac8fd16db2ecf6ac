/*
 * On click, sets the y of the assigned UIDragCamera's scrollMin to yLimit and keeps x and z.
 */
using UnityEngine;

public class OnClick_SetYLimit : MonoBehaviour {
	
	public UIDragCamera uiDragCamera;
	public float yLimit;
	
	void Start () {
	
	}
	void OnClick(){
		if(uiDragCamera){
			uiDragCamera.scrollMin = new Vector3(uiDragCamera.scrollMin.x, yLimit, uiDragCamera.scrollMin.z);
		}
	}
}
