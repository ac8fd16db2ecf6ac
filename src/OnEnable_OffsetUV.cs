/*
 * On enable, sends OffsetUV with offset to this object and its parents. When IgnoreDuringInit is
 * set, this is skipped during level loading.
 */
using UnityEngine;

public class OnEnable_OffsetUV : MonoBehaviour 
{
    public float offset = 0.0f;
    public bool IgnoreDuringInit = true;

    void OnEnable()
    {
        if(IgnoreDuringInit && Application.isLoadingLevel)
        {
            return;
        }

        SendMessageUpwards("OffsetUV", offset);
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
