/*
 * Drives the level camera in one of two modes stored under the CameraMode preference. In Panning
 * mode, Update either eases toward a target clamped to the extent markers or drags the camera by
 * raycasting the cursor onto the y = 0 plane. In FixedPan mode, coroutines glide the camera to
 * CamTarget and widen the field of view. Awake parks the camera near the Exit and disables it
 * until LevelStart, and GrabCamExtents fills in the target and bounds two frames later.
 */
using UnityEngine;
using System.Collections;


public class ScrollCameraScript : MonoBehaviour
{
    public float transformOffset = 2.0f;
    
    Transform target;
    
    Vector3 targetPosition;

    
    
    // extents of the camera when moving freer in 2D space.
    public bool isFollowingFinger;
    
    public Vector3 leftExtent;
    public Vector3 rightExtent;
    public Vector3 topExtent;
    public Vector3 bottomExtent;
   
    Vector3 cursorPos;
    bool isActive = true;
    
    Vector2 panDelta;
    
    Transform myTransform;
    
    bool isDrawing;
    bool isPanning;
    bool isAutoPanning;
    
    GameObject oldActivatedObject;
    Transform oldTarget;
    
    Vector3 exitPosition;
    
    // raycasts
    Touch t;
    Touch t2;
    
    
    public GameObject player; 
    KaiaSimpleMoveController playerScript;
    KaiaDrawPathInput drawScript;
    
    /// <summary>
    /// Number of ShowActivatedObject calls still waiting, so overlapping calls hand control back
    /// only when the last one finishes.
    /// </summary>
    public int panTargetCount;
    
    public bool lockCamera;
    
    float accum = 0; // FPS accumulated over the interval
    int frames = 0; // Frames drawn over the interval
    public float updateInterval = 0.1f; 
    float timeleft; // Left time for current interval    
    public bool checkFramerate = true;
    
    public AnimationCurve PaningCameraCurve;
	public float PaningCameraSpeed=0.004f;
    Vector3 LastPanPoint = Vector3.zero;
    
    public GameObject camTarget;
    
    public bool setCameraStartMode;
    
    public CameraMode cameraStartMode = CameraMode.Panning;
    public CameraMode CurrentMode {
        get {
            // The mode is read from IOSDocumentPrefs on every access, and a missing key means
            // Panning.
            return IOSDocumentPrefs.HasKey("CameraMode")?(CameraMode)IOSDocumentPrefs.GetInt("CameraMode"):CameraMode.Panning;
        }
        set {
            IOSDocumentPrefs.SetInt("CameraMode", (int)value);
            
            if(value == CameraMode.FixedPan) {
                // Stopping every coroutine first keeps a running glide, intro or field-of-view
                // change from competing with the new mode's transition.
                StopAllCoroutines();
                // send event
                EventPublisher.OnLevelEvent(this, EventTriggerType.OnCameraSwitch, CameraMode.FixedPan);
                // set target positon
                StartCoroutine(SetFixedCam());
            }else {
                StopAllCoroutines();
                // send event
                EventPublisher.OnLevelEvent(this, EventTriggerType.OnCameraSwitch, CameraMode.Panning);
                // set FOV to 70
                StartCoroutine( SetFov(70f) );
            }
        }
    }
    
	public static bool AllowPan = true;

	
	
	Vector3 mouseOrigin;
	
    public IEnumerator ShowActivatedObject(GameObject activatedObject) {
    	
    	// already were paning around
        if( !GameManager.Instance.ShouldPanToObjects || CurrentMode == CameraMode.FixedPan ) {
            // Returns at once when the game disables panning to objects or the fixed view is
            // active.
            yield return true;
            yield break;
        }
        
        isAutoPanning = true;
        panTargetCount++;
    
		if(playerScript) playerScript.allowMove = false;
						
        // Retargets only when the object is at least 2 units from the current target, so nearby
        // objects do not move the camera.
        if(target && activatedObject && AllowPan && Vector3.Distance(activatedObject.transform.position, target.transform.position) >= 2f) {
            target = activatedObject.transform;
        }
        yield return new WaitForSeconds(1.25f);
        panTargetCount--;
       
        // Only the last overlapping call restores control: two calls half a second apart raise the
        // count to 2, the first to finish drops it to 1, and the second drops it to 0 and hands
        // the camera back.
        if(panTargetCount <= 0) {
        	panTargetCount = 0;
        	playerScript.allowMove = true;
            ReAssignPlayer();
            isAutoPanning = false;
        }
    }
    
	public void ReAssignPlayer() {
			target = oldTarget;
			targetPosition = new Vector3(oldTarget.position.x, cameraHeight, oldTarget.position.z);
			
    	if(CurrentMode == CameraMode.FixedPan) {
    		StartCoroutine(SetFixedCam());
        }
    }
    
    public float cameraHeight = 8.28f;

    void Awake () {
		if(setCameraStartMode) IOSDocumentPrefs.SetInt(("CameraMode"), (int)cameraStartMode);
		
		// Fixed viewing angle; it is applied again after the extents load and after every drag
		// frame.
		transform.eulerAngles = new Vector3(61.3f, -19.8f, 0);
		
		camTarget = GameObject.Find("CamTarget");
		
        transform.position = new Vector3(GameObject.FindWithTag("Exit").transform.position.x, cameraHeight, GameObject.FindWithTag("Exit").transform.position.z - 5f);
        
        // Until this coroutine runs, target is null, so Update's follow branch does not run.
        StartCoroutine(GrabCamExtents());
        
        myTransform = transform; 
        
        
        player = GameObject.FindWithTag("Player");
        drawScript =  player.GetComponent<KaiaDrawPathInput>();
        playerScript =  player.GetComponent<KaiaSimpleMoveController>();
        // register for events
        
        EventPublisher.LevelStart += new System.EventHandler<LevelStartEventArgs>(LevelStartEventHandler);
        EventPublisher.PauseEvent += new EventPublisher.PauseEventHandler(PauseEventHandler);
        // Disabled until LevelStart; coroutines that have already started keep running, because a
        // disabled MonoBehaviour still advances them.
        enabled = false;
    }
    
    void PauseEventHandler(bool isPaused) {
        // Pausing disables Update and drops any drag or drawing in progress.
        enabled = !isPaused;

        isPanning = false;
        isDrawing = false;
    }
    
    void LevelStartEventHandler(object sender, LevelStartEventArgs e) {
        enabled = true;
        // The intro starts one second after LevelStart, and only in FixedPan mode.
        Invoke("StartCamIntro", 1f );
    }
    
    void StartCamIntro() {
        if(CurrentMode == CameraMode.FixedPan) {
            StartCoroutine(FixedCamIntroPan());
        }
    }
    
    void OnDestroy() {
        // de-register for events
        EventPublisher.LevelStart -= new System.EventHandler<LevelStartEventArgs>(LevelStartEventHandler);
        EventPublisher.PauseEvent -= new EventPublisher.PauseEventHandler(PauseEventHandler);
    }
    
    IEnumerator GrabCamExtents() {
        yield return null;
        yield return null;
        target = GameObject.FindGameObjectWithTag("Player").transform;
        oldTarget = target;
        
		leftExtent = GameObject.Find("CamExtentLeft").transform.position;
	
        rightExtent = GameObject.Find("CamExtentRight").transform.position;
		topExtent = GameObject.Find("CamExtentUp").transform.position;
		bottomExtent= GameObject.Find("CamExtentDown").transform.position;
		
		
		// Adjusted bounds: left moves 3.5 to the right, and top and bottom both move 3.5 toward
		// negative z, so a top at 10 and a bottom at -10 become 6.5 and -13.5.
		leftExtent.x += 3.5f;
		topExtent.z -= 3.5f;
		bottomExtent.z -= 3.5f;
		
		transform.eulerAngles = new Vector3(61.3f, -19.8f, 0);
    }

     // pan the camera to the player's position
    IEnumerator FixedCamIntroPan() {
        transform.position = new Vector3(GameObject.FindWithTag("Exit").transform.position.x, cameraHeight, GameObject.FindWithTag("Exit").transform.position.z - 5f);
		
		targetPosition = player.transform.position;
		targetPosition.y = cameraHeight + (camTarget ? camTarget.transform.position.y : targetPosition.y);
		
		yield return new WaitForFixedUpdate();
		
        // Each step covers deltaTime*3 of the remaining distance, so the approach slows near the
        // target; the loop ends within 0.005 units.
        while(Vector3.Distance(myTransform.position , targetPosition) >= 0.005f) {
            myTransform.position = Vector3.Lerp(myTransform.position, targetPosition, Time.deltaTime *3);
            yield return new WaitForFixedUpdate();
        }
        StartCoroutine(SetFixedCam());
    }
    
    // set to front view and wait
    IEnumerator SetFixedCam() {
	
		if(GameObject.Find("CamTarget") != null) {

        	targetPosition = camTarget.transform.position;
			}
			else {
				Debug.LogWarning("Cannot find a CamTarget in this scene!");
				targetPosition = player.transform.position;
		}
		
		targetPosition.y = cameraHeight + targetPosition.y;
		
		StartCoroutine( SetFov(80f) );			
		

		
        while(Vector3.Distance(myTransform.position , targetPosition) >= 0.005f) {
            myTransform.position = Vector3.Lerp(myTransform.position, targetPosition, Time.deltaTime *3);
            yield return new WaitForFixedUpdate();
        }
        myTransform.position = targetPosition;
    }
    
    IEnumerator SetFov(float fov) {
    	while(!Mathf.Approximately(camera.fov, fov)) {
            camera.fov = Mathf.Lerp(camera.fov, fov, Time.deltaTime *3);
            yield return new WaitForFixedUpdate();
        }
        // Mathf.Approximately ends the loop once the values are nearly equal, and this assignment
        // makes the value exact.
        camera.fov = fov;
    }
	
	void Update() {
		if(checkFramerate == true) {
			timeleft -= Time.deltaTime;
			// Sums timeScale/deltaTime each frame and averages it over the window; frames of 0.02
			// s at timeScale 1 add 50 each, which gives an average of 50.
			accum += Time.timeScale/Time.deltaTime;
			frames++;
			if(timeleft <= 0.0) {
				float fps = accum/frames;
			
					// Once the average goes above 20, checking stops for good, so the loading
					// screen is dismissed at most once.
					if(fps > 20 ) {
						Debug.Log("UNLOAD");
						checkFramerate = false;
					
						if(KQSceneManager.isWishingWell == false) {
						    LoadingScreen.UnLoad();
						}
						else {
						LoadingScreen.instance.continueButton.SetActiveRecursively(true);
						}
					}
				timeleft = updateInterval;
				accum = 0.0f;
				frames = 0;
			}
		}
	
        // in fixed mode a click lets the player move again
        if(CurrentMode == CameraMode.FixedPan && Input.GetMouseButtonDown(0)) {
            // Any press in fixed mode lifts the movement lock that ShowActivatedObject sets.
            playerScript.allowMove = true;
        }
        
         if(CurrentMode == CameraMode.Panning) {
        
		// we are in drawing mode, inhibit pan behaviour!
			if(drawScript!= null && drawScript.activeVectorPath.Count > 0) {
		        isDrawing = true;
		    }
		    
		    // A press starts a drag: target-following stops, auto-panning is cancelled, and the
		    // ground point under the cursor becomes the origin for the drawing pan.
		    if(Input.GetMouseButtonDown(0) ) {
		    	isFollowingFinger = true;
		        isPanning = true;
		        isAutoPanning = false; // ignore autopan activity
		        
		        playerScript.allowMove = true;
		        
		 
		 		Ray ray = Camera.main.ScreenPointToRay ( Input.mousePosition );
				float rayDistance = 0;  
				Plane playerPlane = new Plane(Vector3.up, Vector3.zero);  
				
				playerPlane.Raycast(ray, out rayDistance);  
				
				Vector3 point = ray.GetPoint(rayDistance);  
				
				totalDelta = Vector3.zero;
				mouseOrigin = point;
				lastScreenPos = Input.mousePosition;
				
				Debug.Log("Setup: " + Input.mousePosition);
		    }
		    
		    if(Input.GetMouseButtonUp(0)) {
		        isPanning = false;
		        isDrawing = false;
		    }
		    
		    // isFollowingFinger is cleared only by SetIsNotDrawing, which the pause setters also
		    // call, or by FollowPlayer, so after a press the camera stays under drag control until
		    // one of these runs.
		    if(!isFollowingFinger && target!= null) {
		        targetPosition = target.position;
		        targetPosition.y = cameraHeight;
		        
		        // The aim point moves 1 along x and 3 back along z before clamping; a target at
		        // (5, 0, 2) inside wide bounds gives (6, cameraHeight, -1).
		        targetPosition.x = Mathf.Clamp (targetPosition.x + 1f, leftExtent.x, rightExtent.x);
				targetPosition.z = Mathf.Clamp(targetPosition.z - 3f, bottomExtent.z, topExtent.z);
		
		
		        myTransform.position = Vector3.Lerp(myTransform.position, targetPosition, Time.deltaTime * 3);
		    }
		    else if (isPanning || isDrawing == true)  {
		        targetPosition = cursorPos;
		        if(isActive) {
		            if(isDrawing == false) {
		            
		            
		           Plane plane = new Plane(Vector3.up, Vector3.zero);
		           Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		            float dist;
		            Vector3 point = Vector3.zero;
		            if( plane.Raycast(ray, out dist) ) {
						point = ray.GetPoint(dist);
						// On the press frame the grab point is stored, and the rest of Update is
						// skipped.
						if( Input.GetMouseButtonDown(0) ) {
								LastPanPoint = point;
								return;
						}
						else {
		                    // LastPanPoint stays fixed for the whole drag, so the camera shifts by
		                    // the gap between the grab point and the point now under the cursor,
		                    // which pulls the grabbed ground back under it.
		                    Vector3 delta = LastPanPoint - point;

		
		
		                    if(delta != Vector3.zero) myTransform.position = CheckExtents(myTransform.position + delta);
		
						}
		            }
		            	
		            }
		            else {
		            
		            	   Ray ray = Camera.main.ScreenPointToRay ( Input.mousePosition );
						float rayDistance = 0;  
						Plane playerPlane = new Plane(Vector3.up, Vector3.zero);  
						
						playerPlane.Raycast(ray, out rayDistance);  
						
						Vector3 point = ray.GetPoint(rayDistance);  
		
		
		
		            if(Vector3.Distance(lastScreenPos, Input.mousePosition) > 0f) {
						lastScreenPos = Input.mousePosition;
						// Because totalDelta holds the sum of earlier deltas, this equals the
						// previous ground point minus the current one: from an origin of (0,0,0)
						// to the points (1,0,0) and then (2,0,0), each delta is (-1,0,0).
						Vector3 delta = mouseOrigin - totalDelta - point;
						
						totalDelta += delta;
						
						
						// Subtracting the scaled delta moves the camera the same way the cursor
						// moved, by 0.004 of the ground distance at the default speed.
						Vector3 moveOffset = transform.position - (delta * PaningCameraSpeed);
						moveOffset.y = transform.position.y;
						transform.position = CheckExtents(moveOffset);
		            }
				
		            	
		            }
		            transform.eulerAngles = new Vector3(61.3f, -19.8f, 0);
		        }
		    }
		}
    }

	Vector3 totalDelta = Vector3.zero;
    
    Vector3 lastScreenPos = Vector3.zero;
    
    Vector3 CheckExtents(Vector3 Vec){
		
		// Right and top are tested before left and bottom, so if left.x is greater than right.x,
		// every x ends at left.x.
		if(Vec.x > rightExtent.x) Vec.x = rightExtent.x;
		if(Vec.x < leftExtent.x) Vec.x = leftExtent.x;
		if(Vec.z > topExtent.z) Vec.z = topExtent.z;
		if(Vec.z < bottomExtent.z) Vec.z = bottomExtent.z;
		 
         return Vec;
    }
     
    public void UpdateCursorPosition(Vector3 pos) {
        cursorPos = pos;
    }
    
    public void SetIsDrawing() {
        isDrawing = true;
    }
    
    public void SetIsNotDrawing() {
        isDrawing = false;
        isFollowingFinger = false;
    }
    
    public void SetIsPaused() {
        isActive = false;
        SetIsNotDrawing();
    }
    
    public void SetIsNotPaused() {
        isActive = true;
        SetIsNotDrawing();
    }
    
    public void FollowPlayer() {
        isFollowingFinger = false;
        
        if(player) {
            // In FixedPan mode only the target changes, and the camera position is left to the
            // fixed-view coroutines.
            target = player.transform;
            
            // if we are in camera mode
            if(CurrentMode != CameraMode.FixedPan) {
                targetPosition = new Vector3(player.transform.position.x, cameraHeight, player.transform.position.z);
            }
        }
    }
}
