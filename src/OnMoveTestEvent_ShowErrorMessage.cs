/*
 * Shows this object's UI panel through the WindowManager when a move is rejected, up to a fixed
 * number of times overall. It becomes ready on the HUDLoaded event, which reparents it under
 * UIRoot and shows the message once. After that, each enable and each rejected move from the move
 * controller show it again.
 */
using UnityEngine;

public class OnMoveTestEvent_ShowErrorMessage : MonoBehaviour 
{
    public float delay = 2.0f;
    public bool insert = false;
    public int index = 0;
    public bool allowSkip = false;
    public UIPanel panel;
    private bool hasInitialized = false;
    
    /// <summary>
    /// Read and written through IOSDocumentPrefs under the InputError key on every access, with a
    /// default of 0.
    /// </summary>
    private int errorCounter
    {
        get{return IOSDocumentPrefs.GetInt("InputError", 0);}
        set{IOSDocumentPrefs.SetInt("InputError", value);}
    }
    

    void OnEnable()
    {
        EventPublisher.HUDLoaded                += Initialize;
        KaiaSimpleMoveController.PostMoveEvent  += PostMoveHandler;
    
	    if (hasInitialized == true)
        {
            DisplayMessage();
        }
    }
    
	void OnDisable()
    {
        EventPublisher.HUDLoaded        -= Initialize;
        KaiaSimpleMoveController.PostMoveEvent  -= PostMoveHandler;
    }

    void PostMoveHandler(object sender, KaiaPostSimpleMoveEventArgs e)
    {
        if(e.MoveRejected)
        {
            DisplayMessage();
        }
    }
    
    void Initialize()
    {
        hasInitialized = true;
        transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
        transform.localScale = Vector3.one;
        DisplayMessage();
    }

    public void DisplayMessage()
    {
        // Counter values 0, 1 and 2 let the message through, so it shows three times. From then
        // on, every call returns here.
        if(errorCounter > 2)
        {
            return;
        }
    
        Debug.Log("Displaying message");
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
        
        // The counter goes up even when no panel or WindowManager was found.
        errorCounter++;
    }
}
