/*
 * Keeps its GameObject alive across scene loads from Start onward.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour 
{
	private void Start()
	{
		DontDestroyOnLoad(this.gameObject);
	}
}
