/*
 * Queues this object's UI panel with the WindowManager each time it is enabled, but only after the
 * HUD has loaded. Initialize runs on the HUDLoaded event, reparents the object under the object
 * tagged UIRoot and marks it ready. After that, each enable calls DisplayMessage, which either
 * appends the panel or inserts it at index.
 */
using UnityEngine;

public class OnEnable_AddToWindowManager : MonoBehaviour 
{
    public float delay = 2.0f;
    public bool insert = false;
    public int index = 0;
    public bool allowSkip = false;
    public UIPanel panel;
    private bool hasInitialized = false;
    
	void OnEnable()
    {
        EventPublisher.HUDLoaded    += Initialize;
    
	    if (hasInitialized == true)
        {
            DisplayMessage();
        }
    }
    
	void OnDisable()
    {
        EventPublisher.HUDLoaded    -= Initialize;
    }

    void Initialize()
    {
        hasInitialized = true;
        transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
        // Resets the scale after reparenting, because changing the parent keeps world scale by
        // adjusting the local scale.
        transform.localScale = Vector3.one;
    }

    public void DisplayMessage()
    {
        if(panel == null)
        {
            panel = GetComponent<UIPanel>();
        }

        if (WindowManager.Instance && panel)
        {
            if(insert == false)
            {
                WindowManager.AddToList(panel, delay, allowSkip);
            }
            else
            {
                WindowManager.InsertToList(panel, delay, allowSkip, index);
            }
        }
    }
}
