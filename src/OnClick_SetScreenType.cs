/*
 * Records the last screen type when this object is clicked, with free builds redirecting the paid
 * world menu to the free one.
 */
using UnityEngine;

public class OnClick_SetScreenType : MonoBehaviour {
    
    public ScreenType screenToSet;
    
    static ScreenType _LastScreen = 0;
    public static ScreenType LastScreen{
        get{
            return _LastScreen;   
        }
        // Setting WorldMenuPaid while GlobalSettings.FreeVersion is true stores WorldMenuFree;
        // every other value, including one passed through SetLastScreen, is stored as given.
        set{
            if(value == ScreenType.WorldMenuPaid && GlobalSettings.FreeVersion){
                _LastScreen = ScreenType.WorldMenuFree;
            }
            else{
                _LastScreen = value;
            }
        }
    }
    
    public static void SetLastScreen(ScreenType screen){
       LastScreen = screen;
    }
    
    void OnClick(){
        Debug.Log("CLICKED");
        LastScreen = screenToSet;
    }
}
