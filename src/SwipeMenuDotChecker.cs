using UnityEngine;

public class SwipeMenuDotChecker : MonoBehaviour {

	public Transform[] targetArray;
	public GameObject[] dotArray;
	public int dotIndex = 1;
	public string[] spriteNameArray = new string[2];
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//for left & Right swipes
		if(transform.localPosition.x > targetArray[dotIndex].localPosition.x + 225f)
		{
			//check if the dot index has gotton to the limit
			if(dotIndex < dotArray.Length - 1)
			{
				dotArray[dotIndex].GetComponent<UISprite>().spriteName = spriteNameArray[0];
				dotIndex++;
				dotArray[dotIndex].GetComponent<UISprite>().spriteName = spriteNameArray[1];
			}
		}
		else if(transform.localPosition.x < targetArray[dotIndex].localPosition.x - 225f)
		{
			if(dotIndex > 0)
			{
				dotArray[dotIndex].GetComponent<UISprite>().spriteName = spriteNameArray[0];
				dotIndex--;
				dotArray[dotIndex].GetComponent<UISprite>().spriteName = spriteNameArray[1];
			}
		}
		else{}//this mean is not moving left & right
	}
}
