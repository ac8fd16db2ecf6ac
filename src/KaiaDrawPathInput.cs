/*
 * Lets the player plan a move by clicking at or next to the character and dragging across a ground
 * plane at y = 0. Each drag step is snapped to one grid cell, stored in activeVectorPath and drawn
 * through two CustomLineRenderers: the line and an offset shadow outline. On release, DoPath turns
 * consecutive points into unit moves and pushes them onto KaiaController. Controller events then
 * prune the trail of movement tiles and re-spawn the four neighbour tiles. Static level events
 * switch the component on and off. Undo snapshots restore the tile root's position.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Draws and animates a path on a surface using a Line Renderer for arbitrary Y-axis rotation
///	Click and drag to create a path.
/// </summary>
public class KaiaDrawPathInput : MonoBehaviour, IUndoable
{
	/// <summary>
	/// Counts the cells added during the current drag; it picks the step sound and is set back to 0
	/// on release and on cancel.
	/// </summary>
	public static int CurrentPathLength;
	public bool initialized;
	/// <summary>
	/// Holds cell-snapped points; the first is the character's position when the drag began, and
	/// each later point is one unit from the one before it.
	/// </summary>
	public LinkedList<Vector3> activeVectorPath = new LinkedList<Vector3>(); //list of the path
	
	public LineRenderer PathLineRenderer; //the thing that renders the path
	public CustomLineRenderer CustomPathLineRenderer; //the thing that renders the path
	public CustomLineRenderer OutlineRenderer; //the thing that renders the path
	/// <summary>
	/// Root object that parents every spawned movement tile, so moving or clearing it acts on all
	/// of them together.
	/// </summary>
	public GameObject movementTiles;
	public GameObject MovementHalo; //the circle underneath character
	public float lineStartWidth = 0.1f; //the width of the line at the start
	public float lineEndWidth = 0.4f; //the width of the line at the end
	public float lineHeight = 0.1f; //the height of the line above the ground
	public float outlineThickness = 0.05f; //the thickness of the black outline of the line at the end
	public float shadowHeight = 0.01f; //the height of the shadow above the ground
	public float shadowoffset = 0.03f; //the offset of the shadow from the line
	public Color lineStartColour = Color.white;
	public Color lineEndColour = new Color(1.0f, 0.0f, 0.0f);

	private GameObject spawnedMoveTileLeft;
	private GameObject spawnedMoveTileRight;
	private GameObject spawnedMoveTileUp;
	private GameObject spawnedMoveTileDown;

	public AudioClip cancelSound;
	public AudioClip confirmSound;
	public GameObject moveTile; //the circle at end of path,
	public AudioClip[] soundList = new AudioClip[10];

	public Collider ColliderThatDenotesBeginningOfMove;
	
	public KaiaSimpleMoveController KaiaController;
	Plane groundPlane = new Plane(Vector3.up, Vector3.zero);
	public LayerMask PathLayers;
	
	/// <summary>
	/// Minimum number of moves in a released path for DoPath to choose Run instead of Walk.
	/// </summary>
	public int NumTilesToStartRunning;
	/// <summary>
	/// Static and shared by every instance; it is restored to defaultMaxPathLength after each
	/// release, so any other value lasts for one drag.
	/// </summary>
	public static int MaxPathLength = 10; //the length the player has to draw
	private static int defaultMaxPathLength = 10; //the length the player has to draw

	private bool _isDrawingPath;

	public bool kaiaIsSliding;
	public Vector3 movementTileOffset = Vector3.zero;
	/// <summary>
	/// Trail of tiles left on cells the path has passed through; PostMoveEventHandler removes them
	/// as the character reaches each one.
	/// </summary>
	public List<GameObject> movementTileList = new List<GameObject>();
	public Transform targetToTrack = null;
	public GameObject cantMovePrefab;
	public bool GhostPushableObjects = false;
	public GameObject GhostObject;

	private MovementMode prevMoveMode;
	/// <summary>
	/// Maps each real pushable object to the ghost copy spawned for it during the current drag, so
	/// release or cancel can restore the real object's layer and destroy the ghost.
	/// </summary>
	private Dictionary<GameObject, GameObject> GhostObjects;

	public bool IsDrawingPath {
		get {
			return _isDrawingPath;
		}
		
		// Showing or hiding PathLineRenderer is tied to the drawing flag, so setting the property
		// is the only step needed to toggle it.
		set {
			if (PathLineRenderer)
				PathLineRenderer.enabled = value;
			
			_isDrawingPath = value;
		}
	}
	
	void Awake ()
	{
		// Registers with the undo system and subscribes to the static events before anything else;
		// OnDestroy undoes each of these, so the static events keep no handler for a destroyed
		// object.
		UndoManager.RegisterUndoObject(this);

		EventPublisher.LevelStart += LevelStartHandler;
		EventPublisher.PlayerReachedEnd += PlayerReachedEndHandler;
		EventPublisher.PauseEvent += PauseEventHandler;
		KaiaSimpleMoveController.MoveTestEvent += MoveTestEventHandler;
		KaiaSimpleMoveController.PostMoveEvent += PostMoveEventHandler;

		if(CustomPathLineRenderer != null) {
			CustomPathLineRenderer.SetWidth (lineStartWidth, lineEndWidth);
			CustomPathLineRenderer.SetVertexCount (MaxPathLength + 1);
			CustomPathLineRenderer.SetColor (lineStartColour, lineEndColour);
			OutlineRenderer.SetVertexCount (MaxPathLength + 1);
			OutlineRenderer.SetWidth (lineStartWidth + outlineThickness, lineEndWidth + outlineThickness);
			CustomPathLineRenderer.enabled = true;
			OutlineRenderer.enabled = true;
		}

		// Creates the tile root at the character's position and places the first four neighbour
		// tiles around it.
		movementTiles = new GameObject("Movement Tiles");
		movementTiles.transform.position = transform.position;
		SpawnMovementTiles(transform.position);

		// Update stays off until LevelStartHandler turns the component on.
		enabled = false;
		IsDrawingPath = false;
		MovementHalo.active = false;
	}

	void OnDestroy ()
	{
		UndoManager.UnregisterUndoObject(this);

		KaiaSimpleMoveController.MoveTestEvent -= MoveTestEventHandler;
		KaiaSimpleMoveController.PostMoveEvent -= PostMoveEventHandler;
		EventPublisher.PlayerReachedEnd -= PlayerReachedEndHandler;
		EventPublisher.LevelStart -= LevelStartHandler;
		EventPublisher.PauseEvent -= PauseEventHandler;
	}

	void LevelStartHandler (object sender, LevelStartEventArgs e)
	{
		// In a bonus level that contains a BonusLevelTrigger object, input stays disabled;
		// otherwise it is enabled. Update only acts once initialized is true.
		if (GameManager.Instance.levelType == LevelType.Bonus && GameObject.Find("BonusLevelTrigger") != null)
			enabled = false;
		else enabled = true;
	
		initialized = true;

		audio.volume *= AudioManager.SFXVolume;
	}

	void PlayerReachedEndHandler ()
	{
		enabled = false;
		
		// Unsubscribes from the controller events at once, so no later move re-spawns tiles. The
		// matching removals in OnDestroy are then no-ops.
		KaiaSimpleMoveController.MoveTestEvent -= MoveTestEventHandler;
		KaiaSimpleMoveController.PostMoveEvent -= PostMoveEventHandler;
		DestroyMovementTiles();
	}

	void PauseEventHandler (bool isPaused)
	{
		enabled = !isPaused;
	}

	public void RejectedMove(Vector3 position)
	{
		Instantiate (cantMovePrefab, position, Quaternion.identity);
	}

	void MoveTestEventHandler (object sender, KaiaMoveTestEventArgs e)
	{
		// Only moves of the object tagged Player affect the tiles. The branches are checked in
		// order: a rejected move with nothing pending resets the tiles; a wind move records an
		// offset; any other move except ice clears the sliding state.
		var controller = sender as KaiaSimpleMoveController;
		
		if (controller.tag == "Player") {
			if (e.RejectMove && KaiaController.PendingMoveStack.Count == 0)
			{
				Debug.Log ("ResetMovementTiles");
				ResetMovementTiles();
			}
			else if (e.MoveMode == MovementMode.Wind || e.MoveMode == MovementMode.WindJump)
			{
				OffsetMovementTiles();
			}
			else if (e.MoveMode != MovementMode.Wind && e.MoveMode != MovementMode.Ice)
			{
				kaiaIsSliding = false;
				movementTileOffset = Vector3.zero;
			}
			// Checked separately from the chain above, so a custom Slide2Stop animation also
			// records the offset.
			if (e.MoveMode == MovementMode.Custom && e.CustomAnim == "Slide2Stop")
			{
				OffsetMovementTiles();
			}
		}
	}

	void PostMoveEventHandler (object sender, KaiaPostSimpleMoveEventArgs e)
	{
		var controller = sender as KaiaSimpleMoveController;

		if (controller.tag == "Player") {
			// Positions are rounded to whole cells before comparing, so a character slightly
			// off-grid still matches its tile. The loop breaks right after Remove because the list
			// cannot change while foreach is still enumerating it.
			foreach (var tile in movementTileList)
			{
				Vector3 kaiaPos = new Vector3(Mathf.RoundToInt(KaiaController.transform.position.x),
				                              Mathf.RoundToInt(KaiaController.transform.position.y),
				                              Mathf.RoundToInt(KaiaController.transform.position.z));
				Vector3 movePos  = new Vector3(Mathf.RoundToInt(tile.transform.position.x),
				                               Mathf.RoundToInt(tile.transform.position.y),
				                               Mathf.RoundToInt(tile.transform.position.z));
			    if(kaiaPos == movePos)
				{
					Destroy(tile);
					movementTileList.Remove(tile);
					break;
				}
			}
			
			// Once no moves are pending, the trail is cleared and fresh neighbour tiles are
			// spawned around the character.
			if (KaiaController.PendingMoveStack.Count == 0)
				ResetMovementTiles();
			
			// prevMoveMode holds the mode of the previous post-move event; a push that directly
			// follows an ice move also re-captures the offset.
			if (e.MoveMode == MovementMode.Push && prevMoveMode == MovementMode.Ice)
				OffsetMovementTiles();
			
			if (e.MoveMode == MovementMode.Ice)
				OffsetMovementTiles();

			prevMoveMode = e.MoveMode;
		}
	}

	void ResetMovementTiles()
	{
		// DestroyMovementTiles removes every child of the root, trail tiles included, so clearing
		// movementTileList afterwards leaves no reference to a destroyed tile.
		DestroyMovementTiles();

		kaiaIsSliding = false;
		movementTileOffset = Vector3.zero;
		
		movementTiles.transform.position = transform.position;
		SpawnMovementTiles(transform.position);
		
		movementTileList.Clear();
	}

	/// <summary>
	/// Destroy only takes effect at the end of the frame, so the child count stays the same while
	/// this loop runs.
	/// </summary>
	void DestroyMovementTiles()
	{
		//loop through and kill if this exists
		for (int i = 0; i < movementTiles.transform.GetChildCount(); i++) {
			Destroy(movementTiles.transform.GetChild(i).gameObject);
		}
	}

	void OffsetMovementTiles()
	{
		Debug.Log ("OffsetMovementTiles");
		// The offset is rounded to whole cells. For example, with the character at (3.4, 0, 2) and
		// the root at (1, 0, 2), it becomes (2, 0, 0). Update then keeps the root at the followed
		// position minus (2, 0, 0) while kaiaIsSliding is true.
		movementTileOffset = KaiaController.transform.position - movementTiles.transform.position;
		
		movementTileOffset = new Vector3(Mathf.Round(movementTileOffset.x),
		                                 Mathf.Round(movementTileOffset.y),
		                                 Mathf.Round(movementTileOffset.z));
		kaiaIsSliding = true;
	}

	void Update ()
	{	
		if (initialized)
		{
			UpdateInput ();
			
			UpdatePath ();

			//hack of keeping kaia on the correct path during animations
			if (movementTiles != null && kaiaIsSliding)
				if (targetToTrack) {
					movementTiles.transform.position = targetToTrack.position - movementTileOffset;
				}
				else {
					movementTiles.transform.position = transform.position - movementTileOffset;
				}
		}
	}
	
	void UpdateInput ()
	{
		if (KaiaController.isMoving) return;
		if (KaiaController.isMoving || IsDrawingPath) {
			MovementHalo.active = false;
		} else {
			MovementHalo.active = true;
		}

		if (!Camera.main) return;
		
		// This ray is reused further down for the pushable-object raycasts in the same frame.
		var ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		Debug.DrawRay (ray.origin, ray.direction * 100, Color.red);
		
		if (Input.GetMouseButtonDown (0)) {
			var mouseRay = Camera.main.ScreenPointToRay (Input.mousePosition);
			
			float rayDistance;
			// The plane is y = 0 through the origin, so mouseRayPoint is the cursor's spot on the
			// ground.
			groundPlane.Raycast (mouseRay, out rayDistance);
			
			var mouseRayPoint = mouseRay.GetPoint (rayDistance);
			
			// A drag can start within one unit of the character, or on one of the four
			// neighbouring cells. For example, with the character at (2, 0, 3), a click at (2.2,
			// 0, 4.4) is about 1.42 away, but it rounds to (2, 0, 4), which is position + forward.
			// Either way only the character's own position is added; the clicked cell is added by
			// the drag code.
			if(UnityEngine.Vector3.Distance(transform.position, mouseRayPoint) <= 1.0f)
			{
				IsDrawingPath = true;
				activeVectorPath.AddLast(transform.position);
			}
			else
			{
				Vector3 mousetile = new Vector3( Mathf.Round(mouseRayPoint.x), 0, Mathf.Round(mouseRayPoint.z));
				if( mousetile == transform.position + Vector3.forward
					|| mousetile == transform.position + Vector3.left
					|| mousetile == transform.position + Vector3.right
					|| mousetile == transform.position + Vector3.back) {
					IsDrawingPath = true;
					activeVectorPath.AddLast(transform.position);
					
					
				}
			}
			if(IsDrawingPath)
			{
				// A new map is made for each drag that starts, so ghosts from an earlier drag are
				// not reused.
				GhostObjects = new Dictionary<GameObject, GameObject>();
			}

			CustomPathLineRenderer.SetWidth (lineStartWidth, lineEndWidth);
			CustomPathLineRenderer.SetVertexCount (MaxPathLength + 1);
			CustomPathLineRenderer.SetColor (lineStartColour, lineEndColour);
			
			OutlineRenderer.SetVertexCount (MaxPathLength + 1);
			OutlineRenderer.SetWidth (lineStartWidth + outlineThickness, lineEndWidth + outlineThickness);
		}

		if(Input.GetMouseButtonDown (1)) {
			// Right click cancels the drag: it clears the path, resets the tiles and line, and
			// restores any ghosted pushables to the Pushable layer.
			EventPublisher.OnLevelEvent(this, EventTriggerType.OnCancel, 6);

			if (AudioManager.sfx) audio.PlayOneShot(cancelSound, AudioManager.SFXVolume * 5);
			CurrentPathLength = 0;
			IsDrawingPath = false;
			activeVectorPath.Clear ();

			ResetMovementTiles();
			
			if(CustomPathLineRenderer != null) {
				CustomPathLineRenderer.SetVertexCount (0);
				OutlineRenderer.SetVertexCount (0);
				CustomPathLineRenderer.SetVertexCount (MaxPathLength + 1);
				CustomPathLineRenderer.SetWidth (lineStartWidth, lineEndWidth);
				CustomPathLineRenderer.SetColor (lineStartColour, lineEndColour);
				
				OutlineRenderer.SetVertexCount (MaxPathLength + 1);
				OutlineRenderer.SetWidth (lineStartWidth + outlineThickness, lineEndWidth + outlineThickness);
			}

			Camera.main.SendMessage("FollowPlayer");
			EventPublisher.OnPathDraw(this, Vector3.zero);
			if(GhostPushableObjects && GhostObjects != null)
			{
				foreach (var pair in GhostObjects)
				{
					pair.Key.layer = LayerMask.NameToLayer("Pushable");
					Destroy (pair.Value);
				}
			}

		}

		if (IsDrawingPath == false)
			return;
		
		// Releasing the left button ends the drag. It restores ghosted pushables, sends the path
		// to DoPath if it holds any points, and resets the line to MaxPathLength + 1 empty
		// vertices.
		if (Input.GetMouseButton (0) == false) {
			foreach (var pair in GhostObjects)
			{
				pair.Key.layer = LayerMask.NameToLayer("Pushable");
				Destroy (pair.Value);
			}
			IsDrawingPath = false;
			Camera.main.SendMessage("SetIsNotDrawing");
			
			CurrentPathLength = 0;
			
			Debug.LogWarning(activeVectorPath.Count);
			if (activeVectorPath.Count != 0) {
				GameManager.Instance.playerPaths += 1;
				DoPath ();
			}
			
			if (MaxPathLength != defaultMaxPathLength)
				MaxPathLength = defaultMaxPathLength;
			
			EventPublisher.OnLevelEvent(this.gameObject, EventTriggerType.OnInput, -1);
			if(CustomPathLineRenderer != null) {
				CustomPathLineRenderer.SetVertexCount (0);
				OutlineRenderer.SetVertexCount (0);
				CustomPathLineRenderer.SetVertexCount (MaxPathLength + 1);
				CustomPathLineRenderer.SetWidth (lineStartWidth, lineEndWidth);
				CustomPathLineRenderer.SetColor (lineStartColour, lineEndColour);
				
				OutlineRenderer.SetVertexCount (MaxPathLength + 1);
				OutlineRenderer.SetWidth (lineStartWidth + outlineThickness, lineEndWidth + outlineThickness);
			}

			EventPublisher.OnPathDraw(this, Vector3.zero);
			return;
		}
		
		var ray2 = Camera.main.ScreenPointToRay (Input.mousePosition);
		
		float rayDistance2;
		groundPlane.Raycast (ray2, out rayDistance2);
		
		Vector3 currentDrawPosition = ray2.GetPoint (rayDistance2);
		
		// Rest of the method runs only while the button is held and a drag is active, so the path
		// already holds at least its starting point here.
		Vector3 lastPosition = activeVectorPath.Last.Value;

	   	float distance = Vector3.Distance (currentDrawPosition, lastPosition);
		// A new cell is added only when the cursor is between 0.65 and 2 units from the last point
		// and the path holds at most MaxPathLength points. The path can therefore reach
		// MaxPathLength + 1 points, which matches the vertex count set on the renderers.
		if (distance >= 0.65 && distance <= 2.0f
			&& activeVectorPath.Count <= MaxPathLength) {
				Vector3 dir = currentDrawPosition - lastPosition;
				
				// Vector3.Angle returns 0 to 180 degrees; giving it the sign of the x component
				// yields a heading from -180 to 180, with 0 as forward. For example, dir (-1, 0,
				// 0.1) gives about 84.3, which becomes -84.3, so the left cell is added.
				float sign = (Vector3.Dot (dir, Vector3.right) > 0.0f) ? 1.0f : -1.0f;
				float angle = Vector3.Angle (Vector3.forward, dir) * sign;
				
				if (angle >= -45.0f && angle <= 45.0f) {
					activeVectorPath.AddLast (lastPosition + Vector3.forward);
				}
				if (angle >= 45.0f && angle <= 135.0f) {
					activeVectorPath.AddLast (lastPosition + Vector3.right);
				} 
				if (angle >= 135.0f || angle <= -135.0f) {
					activeVectorPath.AddLast (lastPosition + Vector3.back);
				}
				if (angle <= -45.0f && angle >= -135.0f) {
					activeVectorPath.AddLast (lastPosition + Vector3.left);
				}

				if (AudioManager.sfx)
					if (CurrentPathLength < soundList.Length)
				{
					// The clip is picked by step number, so with ten clips the first ten steps
					// each play their own sound and later steps are silent.
					audio.clip = soundList[CurrentPathLength];
					audio.PlayOneShot(audio.clip);
				}
			
				CurrentPathLength++;
			EventPublisher.OnLevelEvent(this, EventTriggerType.OnCursorMove, 5);
				
				// Keeps the old neighbour tile that now lies on the newest point as part of the
				// trail, then spawns four new neighbours around that point.
				DeleteMovementTiles();
				SpawnMovementTiles(activeVectorPath.Last.Value);
				if(movementTileList.Count != 0)
					EventPublisher.OnPathDraw(this, movementTileList[movementTileList.Count - 1].transform.position);
				// Gives the previous trail tile a yellow emission colour, so the cells already
				// passed stand out from the newest tile.
				if(movementTileList.Count > 1 && movementTileList[movementTileList.Count - 2] != null)
					movementTileList[movementTileList.Count - 2].GetComponentInChildren<Renderer>().material.SetColor("_Emission", Color.yellow);
				if(GhostPushableObjects)
				{
					RaycastHit hit;
					
					bool didHit = Physics.Raycast(ray, out hit, 100f, 1 << LayerMask.NameToLayer("Pushable"));
					// A Pushable object on the newest cell gets a ghost copy one cell further
					// along the drag direction. The real object moves to Ignore Raycast, so later
					// rays along the path hit the ghost instead.
					if(didHit == true && hit.transform.position == activeVectorPath.Last.Value
					   && !GhostObjects.ContainsKey(hit.transform.gameObject)) {
						Vector3 p = activeVectorPath.Last.Value;
						Vector3 p2 = activeVectorPath.Last.Previous.Value;
						Vector3 dir2 = (p - p2).normalized;
						GameObject obj = Instantiate(GhostObject, hit.transform.position + dir2, GhostObject.transform.rotation) as GameObject;
						hit.transform.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
						GhostObjects.Add(hit.transform.gameObject, obj);
						
					}
					
					
					didHit = Physics.Raycast(ray, out hit, 100f, 1 << LayerMask.NameToLayer("GhostPushable"));
					// When the drag reaches a ghost again and its Error child renderer is hidden,
					// the ghost is moved one more cell in the drag direction.
					if(didHit == true && hit.transform.position == activeVectorPath.Last.Value
					   && GhostObjects.ContainsValue(hit.transform.gameObject)
					   && hit.transform.FindChild("Error").renderer.enabled == false) {
						Vector3 p = activeVectorPath.Last.Value;
						Vector3 p2 = activeVectorPath.Last.Previous.Value;
						Vector3 dir2 = (p - p2).normalized;
						hit.transform.position += dir2;
					}
				}
		}
	}
	
	/// <summary>
	/// Tiles are placed on the four cells next to p at y = 0, and parented to the root so that
	/// moving or resetting the root carries them along.
	/// </summary>
	void SpawnMovementTiles (Vector3 p)
	{
		spawnedMoveTileRight = Instantiate (moveTile, new Vector3 (p.x - 1, 0, p.z), Quaternion.identity) as GameObject;
		spawnedMoveTileLeft = Instantiate (moveTile, new Vector3 (p.x + 1, 0, p.z), Quaternion.identity) as GameObject;
		spawnedMoveTileUp = Instantiate (moveTile, new Vector3 (p.x, 0, p.z + 1), Quaternion.identity) as GameObject;
		spawnedMoveTileDown = Instantiate (moveTile, new Vector3 (p.x, 0, p.z - 1), Quaternion.identity) as GameObject;

		spawnedMoveTileRight.transform.parent = movementTiles.transform;
		spawnedMoveTileLeft.transform.parent = movementTiles.transform;
		spawnedMoveTileUp.transform.parent = movementTiles.transform;
		spawnedMoveTileDown.transform.parent = movementTiles.transform;
	}
	
	/// <summary>
	/// Keeps only the neighbour tile whose position equals the newest path point and adds it to the
	/// trail; the other three are destroyed. A field that already points to a destroyed tile tests
	/// false and is skipped.
	/// </summary>
	void DeleteMovementTiles ()
	{
		if (spawnedMoveTileRight) {
			if (activeVectorPath.Last.Value != spawnedMoveTileRight.transform.position)
				Destroy (spawnedMoveTileRight);
			else {
				movementTileList.Add(spawnedMoveTileRight);
			}
				
		}
		if (spawnedMoveTileLeft) {
			if (activeVectorPath.Last.Value != spawnedMoveTileLeft.transform.position)
				Destroy (spawnedMoveTileLeft);
			else {
				movementTileList.Add(spawnedMoveTileLeft);
			}
		}
		if (spawnedMoveTileUp) {
			if (activeVectorPath.Last.Value != spawnedMoveTileUp.transform.position)
				Destroy (spawnedMoveTileUp);
			else {
				movementTileList.Add(spawnedMoveTileUp);
			}
		}
		if (spawnedMoveTileDown) {
			if (activeVectorPath.Last.Value != spawnedMoveTileDown.transform.position)
				Destroy (spawnedMoveTileDown);
			else {
				movementTileList.Add(spawnedMoveTileDown);
			}
		}
	}

	private void UpdatePath ()
	{
		if (CustomPathLineRenderer == null) return;
		
		if (IsDrawingPath == false 
			|| activeVectorPath == null
			|| activeVectorPath.Count < 0)
			return;
		
		int count = 0;
		
		// Each point is drawn lineHeight above the ground. Its outline copy sits at shadowHeight
		// and is moved shadowoffset along +x and -z, which draws it as an offset shadow.
		foreach (var p in activeVectorPath) {
			CustomPathLineRenderer.SetWidth (lineStartWidth, lineEndWidth);

			CustomPathLineRenderer.SetPosition (count, p + Vector3.up * lineHeight);
			
			OutlineRenderer.SetPosition (count, p + Vector3.up * shadowHeight 
			                             + Vector3.right * shadowoffset 
			                             + Vector3.back * shadowoffset);
			
			count = count + 1;
			if (count >= 100)
				break;
		}
		
		// Indices after the last point are all set to the last point, so unused vertices collapse
		// onto the end of the line.
		for (; count < 100; count++) {
			if (activeVectorPath != null
				&& activeVectorPath.Count > 0
			    && PathLineRenderer != null) {
				CustomPathLineRenderer.SetPosition (count, activeVectorPath.Last.Value + Vector3.up * lineHeight);
				
				OutlineRenderer.SetPosition (count, activeVectorPath.Last.Value + Vector3.up * shadowHeight 
				                             + Vector3.right * shadowoffset 
				                             + Vector3.back * shadowoffset);
			}
		}
	}
	
	private void DoPath ()
	{
		// A path of n points gives n - 1 moves, each being the difference between two consecutive
		// points. The caller only calls this when the path is not empty.
		KaiaSimpleMoveRequest[] simpleMoveList = new KaiaSimpleMoveRequest[activeVectorPath.Count - 1];
		
		MovementMode mode = MovementMode.Walk;
		// Holding a torch takes priority. Otherwise, for example, a 5-point path gives 4 moves,
		// which means Run when NumTilesToStartRunning is 4 or less.
		if (Torch.IsHoldingTorch)
			mode = MovementMode.Torch;
		else if (simpleMoveList.Length >= NumTilesToStartRunning)
			mode = MovementMode.Run;
		
		int count = 0;
		Vector3 lastPosition = activeVectorPath.First.Value;
		if (activeVectorPath != null
			&& activeVectorPath.Count > 0) {
			foreach (var p in activeVectorPath) {
				if (count != 0) {
					Vector3 currentPosition = p;
					Vector3 convertedMove = currentPosition - lastPosition;
					gameObject.SendMessage("DrawEventHandler", convertedMove);
					convertedMove.y = 0; //zero out y so we can be sure that we stay in xz plane.
					simpleMoveList[count - 1] = new KaiaSimpleMoveRequest(convertedMove, mode, string.Empty);
					lastPosition = currentPosition;
				}
				
				count++;
			}
		}
		
		ProcessMoveList(simpleMoveList);
		
		// The confirm sound plays only when the path has at least ten points.
		if (AudioManager.sfx && activeVectorPath.Count >= 10) {
			audio.clip = confirmSound;
			audio.PlayOneShot(audio.clip);
		}		
		if(activeVectorPath.Count > 1)
			DeleteMovementTiles();

		// Detaches the root from any parent; Update and the undo delegate still move it through
		// its own position.
		movementTiles.transform.parent = null;
			
		activeVectorPath.Clear ();
	}

	private void ProcessMoveList(KaiaSimpleMoveRequest[] moveList)
	{
		// The snapshot is saved before any move is queued, so undo returns to the state before
		// this path.
		UndoManager.SaveUndoSnapshot();
		if (GameManager.move < GameManager.movesArray.Length)
			GameManager.movesArray[GameManager.move] = moveList.Length;
		
		GameManager.move++;
		
		// Moves are pushed from last to first, so the path's first step is the last one pushed.
		for(int i = moveList.Length; i > 0; i--)
		{
			KaiaController.PushMove(moveList[i - 1]);
		}
		
	}

	public System.Action OnSaveUndoSnapshot()
	{
		// Stores the root's current position; the returned delegate rebuilds the tiles and then
		// moves the root back there.
		Vector3 movementTilePosition = movementTiles.transform.position;
		return delegate()
		{
			ResetMovementTiles();
			movementTiles.transform.position = movementTilePosition;
		};
	}
}
