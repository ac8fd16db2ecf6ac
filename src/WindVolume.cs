using UnityEngine;

public class WindVolume : MonoBehaviour {

	int CurrentLength;
	
	public int WindVolumeLength = 5;
	public LayerMask OcclusionLayerMask = -1;
	PlaySFX sfxPlayer;
	
	void Start() {
		CurrentLength = WindVolumeLength;
		InvokeRepeating("AdjustVolumeLength", 0, 0.5f);	
	}
	
	#region Event Handling
	void OnEnable() {
		KaiaSimpleMoveController.PostMoveEvent += HandleKaiaPlayerMoveControllerPostMoveEvent;
		sfxPlayer = GetComponent<PlaySFX>();
		PlayWindAudio();
	}
	
	void OnDisable() {
		KaiaSimpleMoveController.PostMoveEvent -= HandleKaiaPlayerMoveControllerPostMoveEvent;
	}

	void HandleKaiaPlayerMoveControllerPostMoveEvent(object sender, KaiaPostSimpleMoveEventArgs e) {
		KaiaSimpleMoveController movedObject = sender as KaiaSimpleMoveController;
		GameObject movedGameObject = movedObject.gameObject;
		
		if (movedObject.tag == "Box" && movedObject.PendingMoveStack.Count > 0){ return; }
		
		if (movedObject.tag == "Player"){
			if (e.MoveMode == MovementMode.Wind || e.MoveMode == MovementMode.WindJump){
				return;
			}
		}
	
		bool rejectMove = false;
		bool isFalling = false;
		movedObject.CanMove(new KaiaSimpleMoveRequest(transform.forward, MovementMode.Wind), ref rejectMove, ref isFalling);
		if (rejectMove){
			return;
		}
		
		if (ObjectInWind(movedGameObject)){
			Ray moveRay = new Ray(transform.position, transform.forward);
			RaycastHit hit;
			if (Physics.Raycast(moveRay, out hit, CurrentLength, OcclusionLayerMask)){
				if (hit.transform != movedObject.transform){
					Debug.Log("Wind occluded by " + hit.collider.gameObject + " while trying to push " + sender, hit.transform);
					return;
				}
			}

			// If it is a player we need to check for bridges.
			if (movedObject.tag == "Player"){
				RaycastHit hitBridge;
				int allMoveTilelayersMask = ~(1 << LayerMask.NameToLayer("MovementTile")); // Bridge (MovementTile) layer
				// Check if the "bridge" is empty.
				// This is because we are polling at exactly the start time, the player may not yet have hit a new move tile. 
				Physics.Linecast(e.End + Vector3.up, e.End + Vector3.down*2, out hitBridge, allMoveTilelayersMask);
				// If we hit something.
				if (hitBridge.transform){
					// Walk.
					movedObject.PushMove(new KaiaSimpleMoveRequest(transform.forward, MovementMode.Wind));
				}else{
					// Otherwise, linecast ahead.
					Physics.Linecast(e.End + Vector3.up, e.End + transform.forward, out hitBridge, allMoveTilelayersMask);
					// If we could possibly jump to a bridge
					if (hitBridge.transform){
						movedObject.PushMove(new KaiaSimpleMoveRequest(transform.forward, MovementMode.WindJump));
					}else{
					// If we couldn't find a way to fit on a bridge
						movedObject.PushMove(new KaiaSimpleMoveRequest(transform.forward, MovementMode.Wind));
					}
				}
			// Anything else don't skip a space.
			}else{
				movedObject.PushMove(new KaiaSimpleMoveRequest(transform.forward, MovementMode.Wind));
			}
		}
	}
	#endregion
	
	public bool ObjectInWind(GameObject Obj){
		// Use a ray from the wind volume transform along its forward direction to hit the collider (if there is one).
		Ray moveRay = new Ray(transform.position, transform.forward);
		if (Obj.collider != null){
			RaycastHit hit;
			return Obj.collider.Raycast(moveRay, out hit, CurrentLength);
		}
		return false;
	}
	
	public bool PointInWind(Vector3 Point){
		Vector3 p = transform.position;
		p.y = Point.y;
		if (Mathf.Approximately(Vector3.Dot((p - Point).normalized, transform.forward), -1f)){
			return (Vector3.Distance(p, Point) <= CurrentLength);
		}
		return false;
	}
	
	void PlayWindAudio(){
		sfxPlayer.DoNotAllowOverride();
		for (int i = 0; i < 5; i++){
			Vector3 Check = transform.TransformPoint(transform.localPosition + (Vector3.forward*(i+1)));
			if (Vector3.Distance(Check, transform.position) < 5f){
				Debug.Log("Playing wind sound");
				sfxPlayer.PlayAudio(Random.Range(0, 4));
				sfxPlayer.loop = true;
				break;
			}
		}
	}
	
	// Reallocate the volume length to target the first occluding object. 
	void AdjustVolumeLength(){
		// Adjust for visuals.
		Transform[] MyChildren = new Transform[] { transform.GetChild(0), transform.GetChild(1), transform.GetChild(2) };
		
		// This will be the original length.
		CurrentLength = WindVolumeLength;
		RaycastHit hit;
		if (Physics.Linecast(transform.position, transform.position + (transform.forward*WindVolumeLength), out hit, OcclusionLayerMask)){
			// This will be the new length if it's not the original length.
			CurrentLength = Mathf.FloorToInt(hit.distance);
			
			if (CurrentLength == 0){
				// Adjust for visuals.
				foreach (Transform child in MyChildren){
					child.gameObject.active = false;
				}
			}else{
				// Adjust for visuals.
				foreach (Transform child in MyChildren){
					child.gameObject.active = true;
				}
				MyChildren[0].particleSystem.startLifetime = Mathf.Floor(hit.distance)/10 + 0.05f; // The 0.05 is to make it a bit linger when it dies. 
				MyChildren[1].localPosition = new Vector3(0, 0, CurrentLength);
			}
		}else{
			// Adjust for visuals.
			foreach (Transform child in MyChildren){
				child.gameObject.active = true;
			}
			MyChildren[0].particleSystem.startLifetime = CurrentLength/10f + 0.05f; // The 0.05 is to make it a bit linger when it dies. 
			MyChildren[1].localPosition = new Vector3(0, 0, CurrentLength);	
		}
		
		if (CurrentLength != 0){
			if (Physics.Linecast(
					transform.position, 
					transform.position + (transform.forward*CurrentLength), 
					out hit, 
					(1 << LayerMask.NameToLayer("Pushable"))
				)){
				if (hit.transform){
					if (hit.transform.gameObject.layer == LayerMask.NameToLayer("Pushable")){
						KaiaSimpleMoveController obj = hit.transform.GetComponent<KaiaSimpleMoveController>();
						// If the player is trying to move we will stress test this (and not push anything)
						KaiaSimpleMoveController playerMoveController = GameObject.FindGameObjectWithTag("Player").GetComponent<KaiaSimpleMoveController>();
						if (playerMoveController.isMoving){
							if (playerMoveController.LastStartPosition + playerMoveController.LastMove.DeltaMove == obj.transform.position + transform.forward){
								Debug.Log("Can't move there because the player is trying to move there");
								return;
							}
						}
						
						// Defer to movement validation built in.
						bool rejectMove = false;
						bool isFalling = false;
						obj.CanMove(new KaiaSimpleMoveRequest(transform.forward, MovementMode.Wind), ref rejectMove, ref isFalling);
						if (rejectMove){
							return;
						}

						// If the object is not moving.
						if (obj.PendingMoveStack.Count == 0){
							Debug.Log("Pushing object", gameObject);
							obj.PushMove(new KaiaSimpleMoveRequest(transform.forward, MovementMode.Wind));
						}
					}
				}
			}
		}
	}
}
