using UnityEngine;

public class UnlockNextWorld : MonoBehaviour {

	public GameObject[] targetArray = new GameObject[4];
	public GameObject target;
	
	public GameObject needMoreGems;
	public GameObject uiCamera;
	
	public UIButtonActivateObject activationScript;
	public UIButtonMessage messageScript;
	
    /// <summary>
    /// Unity -> Mono Behaviour's Start
    /// </summary>
	void Start() 
	{
	}
	
    /// <summary>
    /// Button that buys the next world unlock.
    /// </summary>
	void BuyUnlock( int worldID )
	{
		target = targetArray[worldID-2];
		gameObject.GetComponent<UIButtonMessage>().target = target;
	}

    /// <summary>
    /// NGUI -> What happens when this Widget is clicked
    /// </summary>
	void OnClick()
	{
		if ( DR.PlayerCoins >= 500 )
		{
			Debug.Log("Enough gems!");
			if(activationScript)
            {
                activationScript.ignoreClick = false;
            }
			if(messageScript)
            {
                messageScript.ignoreInput = false;
            }
			DR.PlayerCoins -= 500;
		}
		else
		{
			Debug.Log("Not enough gems!");
			if(activationScript)
            {
                activationScript.ignoreClick = true;
            }
			if(messageScript)
            {
                messageScript.ignoreInput = true;
            }
			needMoreGems.SetActiveRecursively(true);
			gameObject.transform.parent.gameObject.SetActiveRecursively(false);
			uiCamera.SetActiveRecursively(true);
		}
	}
	
    /// <summary>
    /// Unity -> Mono Behaviour's Update
    /// </summary>
	void Update() 
	{
	}
}
