/*
 * Sends functionName to target with SendMessage, passing number when sendNumber is set. A click
 * calls it too. A missing target does nothing.
 */
using UnityEngine;

public class SendCustomMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	public int number;
	public bool sendNumber = true;
	
	public void CustomMessage ()
	{
		if (!target)
			return;
		
		if (sendNumber)
			target.SendMessage(functionName, number, SendMessageOptions.DontRequireReceiver);
		else
			target.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
	}
	
	void OnClick ()
	{
		CustomMessage();
	}
}
