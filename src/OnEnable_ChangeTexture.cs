/*
 * On enable, and whenever a state owner calls OnStateEnable, sends ChangeTexture with
 * useAltTexture to this object and its parents. ReverseTexture flips that flag.
 */
using UnityEngine;

public class OnEnable_ChangeTexture : MonoBehaviour, IStateObject
{
    public bool useAltTexture;
    
	void OnEnable()
    {
		OnStateEnable();
    }

    public void OnStateEnable()
    {
        SendMessageUpwards("ChangeTexture", useAltTexture);
    }

    public void OnStateDisable()
    {
    }

    public void ReverseTexture()
    {
        useAltTexture = !useAltTexture;
    }
}
