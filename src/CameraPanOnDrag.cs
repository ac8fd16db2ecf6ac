/*
 * Keeps a top-down camera at a fixed height and picks a target point each frame by priority: first
 * the end of a path being drawn, then the player while moves are pending, and otherwise a point
 * shifted by mouse drags. The camera only moves in MoveSmooth, which runs every frame after the
 * target is picked. A LevelEnd event disables the component, which stops Update.
 */
using UnityEngine;

public class CameraPanOnDrag : MonoBehaviour {

    public Vector2 PanScale;
    public float cameraHeight = 8.28f;

    public float SmoothTime;
    public float slowSmoothTime;
    public bool EnableInput = true;
    protected Vector3 CurrentVelocity = Vector3.zero;
    protected Vector3 TargetPosition;

    protected Vector3 LastMousePosition;
    GameObject player; 
    KaiaSimpleMoveController playerScript;
    KaiaDrawPathInput drawScript;
    
    void Start () {
         // register for events
        EventPublisher.LevelEnd += new System.EventHandler<LevelEndEventArgs>(LevelEndHandler);
        
        player = GameObject.FindWithTag("Player");
        drawScript =  player.GetComponent<KaiaDrawPathInput>();
        playerScript =  player.GetComponent<KaiaSimpleMoveController>();
        
        // Starts directly above the player at cameraHeight, with the target set to the current
        // position so the camera does not drift at first.
        transform.position = new Vector3(player.transform.position.x, cameraHeight, player.transform.position.z);
        TargetPosition = transform.position;
    }

    void OnDestroy() {
        // de-register for events
        EventPublisher.LevelEnd -= new System.EventHandler<LevelEndEventArgs>(LevelEndHandler);
    }
    
    // disable any movement at end of level
    void LevelEndHandler(object sender, LevelEndEventArgs e) {
        this.enabled = false;
    }
    
    public Vector3 mouseDelta;
    
    public bool followingCursor;
    
    void Update () {
    	HandleInput();
    	MoveSmooth();
    }
    
    void HandleInput() {
   	
    	if (drawScript.activeVectorPath.Count > 0) {
    	
			// follow the hand
    		FollowCursor();
    	}
        else if (playerScript.PendingMoveStack.Count > 0) {
        	
        	// follow the player
        	FollowPlayer();
        }
        else {
        	
        	// pan around
			if (EnableInput && Input.GetMouseButton(0)) {
				if (Input.GetMouseButtonDown(0)) {
					// On the press frame only the position is recorded, so the first drag delta is
					// measured from here and not from an older release point.
					LastMousePosition = Input.mousePosition;
					return;
				}
				// Screen pixels are scaled into world x and z by PanScale; a 10-pixel move right
				// with PanScale.x set to 0.05 shifts the target 0.5 units along x.
				mouseDelta = Input.mousePosition - LastMousePosition;
				ApplyMoveDelta(mouseDelta);
				LastMousePosition = Input.mousePosition;
			}
        }
    }

	void MoveSmooth() {
		// followingCursor stays true after drawing until FollowPlayer or ShowActivatedObject
		// clears it, so later drags still use slowSmoothTime.
		if (followingCursor == true) {
			transform.position = Vector3.SmoothDamp(transform.position, TargetPosition, ref CurrentVelocity, slowSmoothTime);
		}
		else {
			transform.position = Vector3.SmoothDamp(transform.position, TargetPosition, ref CurrentVelocity, SmoothTime);
		}
    }

    void ApplyMoveDelta(Vector3 mouseDelta) {
        Vector3 WorldDelta = new Vector3(mouseDelta.x*PanScale.x, 0 , mouseDelta.y* PanScale.y);
        
        TargetPosition += WorldDelta;
    }

    void SetCameraPan(bool bEnable) {
        EnableInput = bEnable;
    }
	
	public void ShowActivatedObject(GameObject target) {
		followingCursor = false;
		// Frames the object from a point 1.5 units along x and 3 units back along z.
		TargetPosition = new Vector3(target.transform.position.x + 1.5f, cameraHeight, target.transform.position.z - 3f);
	}
	
	void FollowPlayer() {
		followingCursor = false;
		TargetPosition = new Vector3(player.transform.position.x + 1.5f, cameraHeight, player.transform.position.z - 3f);
	}
    public void FollowCursor() {
    	// Aims 2 units along x and 4 units back along z from the last point of the drawn path.
    	TargetPosition = new Vector3(drawScript.activeVectorPath.Last.Value.x + 2f, cameraHeight, (drawScript.activeVectorPath.Last.Value.z) - 4f);
    	followingCursor = true;
    }
}
