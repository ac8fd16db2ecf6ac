/*
 * Draws the remaining-move count in a badge above the point where the player is drawing a path.
 * PathDrawEvent sets the point and whether to show it, InGameHUD writes movesLeft, and OnGUI draws
 * on each GUI pass while track is set.
 */
using UnityEngine;


public class MoveTracker : MonoBehaviour {
    
    protected KaiaDrawPathInput inputScript;
    protected Vector3 mousePos;
    
    public bool track;
    public Texture2D baseTexture;
    
    public Font Font27;
    public Font Font54;
    public Font Font60;
    public Font Font120;
    public int Using;
    
    public int movesLeft;
    
    void OnEnable(){
        EventPublisher.PathDrawEvent += PathDrawEventHandler;
    }
    void OnDisable(){
        EventPublisher.PathDrawEvent -= PathDrawEventHandler;
    }
    /// <summary>
    /// Only events from the object named "Kaia Player" change tracking, and a zero position turns
    /// the badge off.
    /// </summary>
    void PathDrawEventHandler(object sender, PathDrawEventArgs e){
        
        inputScript = sender as KaiaDrawPathInput;
        mousePos = e.newPos;
        
        if(inputScript.name == "Kaia Player"){
            if(e.newPos != Vector3.zero){
                track = true;
            }
            else{
                track = false;
            }
        }
    }
    
    /// <summary>
    /// scale is 1 at 768×1024 because 1792 = 1024 + 768; 1536×2048 gives 2. GUI y runs downward, so
    /// screen y is flipped. The badge is 50*scale wide, centred horizontally on the point and
    /// raised by 100*scale.
    /// </summary>
    void OnGUI(){
        if(track){
                
            float yFloat = 1f;
            float xFloat = 1f;
            float scale = 1f;
            
            yFloat = (Screen.height / 1024f);
            xFloat = (Screen.width / 768f);
            
            scale = ((Screen.height + Screen.width)/ 1792f);
            Vector3 positionVector = Camera.main.WorldToScreenPoint(mousePos);
            GUI.DrawTexture(new Rect((positionVector.x) - 25f * scale, Screen.height - (positionVector.y + (100f * scale)),50f * scale,50f * scale),baseTexture);
            GUIStyle style = new GUIStyle();
            Font toUse = Font27;
            if(Screen.width <= 320){
                toUse = Font27;
                Using = 27;
            }
            // Clamp returns the width unchanged only inside the range, so this tests 321–640: a
            // width of 640 picks 54 and 800 picks 120.
            if(Screen.width == Mathf.Clamp(Screen.width,321,640)){
                toUse = Font54;
                Using = 54;
            }
            if(Screen.width == Mathf.Clamp(Screen.width,641,768)){
                toUse = Font60;
                Using = 60;
            }
            if(Screen.width >= 769){
                toUse = Font120;
                Using = 120;
            }
            style.font = toUse;
            style.normal.textColor = Color.white;
            GUI.Label(new Rect((positionVector.x) - 12f * scale, Screen.height - (positionVector.y + (95f * scale)), 50 * scale, 50 * scale), "" + movesLeft, style);
        }
    }
}
