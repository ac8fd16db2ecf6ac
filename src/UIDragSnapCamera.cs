/*
 * Slides a menu camera between neighbouring level-group buttons when one is dragged, then eases it
 * onto the chosen neighbour. OnDrag records which button is centred and which way the slide goes,
 * moves the camera against the drag, and passes the centred button to UIBackgroundSnapCamera.
 * Update then runs on the single currentSlidingObject and springs the camera toward nextObject
 * until that object becomes the centred one. The static fields share the centred, next and sliding
 * objects across every button. OnPress turns off any spring while the button is held and, on
 * release, can spring the camera back inside rootForBounds.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to any object will make it draggable by mouse, touch, or stylus, if it has a collider.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Drag Snap Camera")]
public class UIDragSnapCamera :  IgnoreTimeScale
{
	public Camera target;
	public Transform rootForBounds;
	public Vector2 scale = Vector2.one;
	public UIDragObject.DragEffect dragEffect = UIDragObject.DragEffect.MomentumAndSpring;
	public float scrollWheelFactor = 0;
	
	Transform mTrans;
	bool mPressed = false;
	Bounds mBounds;
	float mScroll = 0f;
	public Transform rightTarget;
	public Transform leftTarget;
    public Transform alternateTarget;
    public bool replaceRight = false;
	int slide = 0;
	Vector3 mMomentum = Vector3.zero;
	public static Transform currentCentredObject;
	public static Transform nextObject;
	public static bool startedSlide = false;
	public float momentumAmount = 35f;
	public static UIDragSnapCamera currentSlidingObject = null;

	/// <summary>
	/// Cache the camera's transform and pick the alternate target in the free version.
	/// </summary>

	void Start ()
	{
		if (target is Transform) target = target.camera;
		
		if (target != null)
		{
			mTrans = target.transform;
		}
		else
		{
			// Without a camera the component disables itself, so Unity stops calling Update on it.
			enabled = false;
		}
		startedSlide = false;
		
		// Buttons with these exact names claim the shared sliding role at start, so one instance
		// is ready to run Update before any drag.
		if(name == "1. Grasslands Button" || name == "0. Sample Levels Button"){
			currentSlidingObject = this;
		}

        // In the free version the alternate replaces the right neighbour when replaceRight is set
        // and the left one otherwise; with no alternate, both neighbours stay as assigned.
        if (GameManager.FreeVersion && alternateTarget) {
            if (replaceRight) {
            rightTarget = alternateTarget;
            }
            if (!replaceRight) {
                leftTarget = alternateTarget;
            }
        }

	}
	void OnDisable(){
		startedSlide = false;
	}

	/// <summary>
	/// Perform the dragging.
	/// </summary>

	void OnPress (bool isPressed)
	{
		if (rootForBounds != null)
		{
			mPressed = isPressed;

			if (isPressed)
			{
				// The bounds are measured once per press, so the constraint applied on release
				// uses the layout captured when the press began.
				mBounds = NGUIMath.CalculateAbsoluteWidgetBounds(rootForBounds);
				mMomentum = Vector3.zero;
				mScroll = 0f;

				// Disable the spring movement
				SpringPosition sp = target.GetComponent<SpringPosition>();
				if (sp != null) sp.enabled = false;
			}
			else if (dragEffect == UIDragObject.DragEffect.MomentumAndSpring)
			{
				// Constrain the camera to bounds
				ConstrainToBounds(false);
			}
		}
	}

	/// <summary>
	/// Drag the object along the plane.
	/// </summary>

	void OnDrag (Vector2 delta)
	{
		// Deltas of 20 or less are ignored entirely, so small jitters neither move the camera nor
		// start a slide.
		if (delta.magnitude>20) {
			// A background snap that is under way is cut short: its target becomes the centred
			// object and its flags are cleared.
			if(UIBackgroundSnapCamera.startedSliding && UIBackgroundSnapCamera.snapTarget){
				currentCentredObject = UIBackgroundSnapCamera.snapTarget;
			}
			UIBackgroundSnapCamera.startedSliding = false;
			UIBackgroundSnapCamera.isSnapping = false;
			if(currentSlidingObject!=null){
				currentSlidingObject.slide = 0;
			}
			if(currentCentredObject == null){// this is so things don't go haywire on the first slide.
				currentCentredObject = transform;
			}
			// Dragging a button that is not the centred one only marks it as the next object and
			// sets no slide direction.
			if(currentCentredObject!= transform){
				nextObject = transform;
			}
			else if(delta.x < 0){
				slide = 1;
				currentSlidingObject = this;
				startedSlide = true;
                UIBackgroundSnapCamera.UpdateSnapTarget(currentCentredObject);
			}
			else if(delta.x > 0){
				slide = 2;
				currentSlidingObject = this;
				startedSlide = true;
                UIBackgroundSnapCamera.UpdateSnapTarget(currentCentredObject);
			}

			// Mark the touch as having been click-based
			UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;

			// Move the camera against the drag
			Vector3 absDelta = Vector3.Scale(delta, -scale);
			// The camera moves by three times the scaled delta, so with scale (1,1) a drag of
			// (-30,0) moves it by (90,0).
			mTrans.localPosition += (absDelta*3);
		}
	}
	

	/// <summary>
	/// Calculate how much the camera is off the bounds.
	/// </summary>

	Vector3 CalculateConstrainOffset ()
	{
		if (target == null || rootForBounds == null) return Vector3.zero;
	
		// The corners of the camera's viewport rect are converted to pixels and then to world
		// space to give the visible area.
		Vector2 viewMin = new Vector3(
			target.rect.xMin * Screen.width, 
			target.rect.yMin * Screen.height,
			0f);

		Vector2 viewMax = new Vector3(
			target.rect.xMax * Screen.width, 
			target.rect.yMax * Screen.height,
			0f);
		
		viewMin = target.ScreenToWorldPoint(viewMin);
		viewMax = target.ScreenToWorldPoint(viewMax);

		Vector2 boundsMin = new Vector2(mBounds.min.x, mBounds.min.y);
		Vector2 boundsMax = new Vector2(mBounds.max.x, mBounds.max.y);

		return NGUIMath.ConstrainRect(boundsMin, boundsMax, viewMin, viewMax);
	}

	/// <summary>
	/// Constrain the current target's bounds to be within the panel's.
	/// </summary>

	public bool ConstrainToBounds (bool immediate)
	{
		if (mTrans != null && rootForBounds != null)
		{
			Vector3 offset = CalculateConstrainOffset();

			if (offset.magnitude > 0f)
			{
				if (immediate)
				{
					mTrans.position -= offset;
				}
				else
				{
					// The spring eases the camera back at strength 13 in world space and ignores
					// time scale.
					SpringPosition sp = SpringPosition.Begin(target.gameObject, mTrans.position - offset, 13f);
					sp.ignoreTimeScale = true;
					sp.worldSpace = true;
				}
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Slide the camera toward the next target.
	/// </summary>
	void Update ()
	{
		if(target == null){
			return;
		}
		var realTimeDelta = UpdateRealTimeDelta();
		
		if(mPressed){
			SpringPosition sp = target.GetComponent<SpringPosition>();
			if (sp != null) sp.enabled = false;
			mScroll = 0;
		}
		else if(currentSlidingObject == this && !UIBackgroundSnapCamera.startedSliding ){ //only run once a slide has started!
			// When the sliding button is also the centred one, the slide direction picks a
			// neighbour; if there is no neighbour in that direction, the slide is cancelled.
			if(currentCentredObject == transform){// this handles the case where it can't be pulled back to its original spot
				if(slide == 1 && rightTarget){
					nextObject = rightTarget; 
				}
				else if (slide == 2 && leftTarget){
					nextObject = leftTarget;
				}
				else if (slide != 0){ 
					slide = 0;
					return;
				}
			}
            
			if(nextObject){
				Vector3 next = new Vector3(nextObject.localPosition.x, mTrans.localPosition.y, mTrans.localPosition.z);
				// Only x is eased toward the next object, while y and z stay where they are.
				mTrans.localPosition = NGUIMath.SpringLerp(mTrans.localPosition, next, 1, realTimeDelta*9);
				float distanceToNext = Vector3.Distance(mTrans.localPosition, nextObject.localPosition);
				// Within 170 units the next object already counts as centred and the background is
				// updated, but the camera keeps easing until it is closer than 1 unit and then
				// snaps exactly into place.
				if(distanceToNext < 170){
					currentCentredObject = nextObject;
					UIBackgroundSnapCamera.UpdateSnapTarget(currentCentredObject);
					slide = 0;
					startedSlide = false;
					
				}
				if(distanceToNext < 1){
					mTrans.localPosition = nextObject.localPosition;
				}
				else
				{
					mScroll = 0;
				}
			}
		}
	}

	/// <summary>
	/// Respond to scroll wheel events.
	/// </summary>

	void OnScroll (float delta)
	{
		if (base.enabled && base.gameObject.active)
		{
			// Reversing the scroll direction discards whatever scroll had built up in the old
			// direction.
			if(Mathf.Sign(mScroll) != Mathf.Sign(delta)){
				
				mScroll = 0;
			}
			mScroll += delta * scrollWheelFactor;
		}
	}
}
