/*
 * Traces a light beam from this object every frame and draws it with either a LineRenderer or a
 * CustomLineRenderer of up to 20 vertices. LateStart picks the start direction from the local Y
 * rotation after a 0.1 s delay. RecomputeLight then casts the beam segment by segment, sending
 * OnLightHit with the shared LightParams to each object it hits. Light crystals hit this frame get
 * Activate, and crystals hit last frame but not this one get Deactivate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class LightBeam : MonoBehaviour {
	const int MAX_LIGHT_VERTEX_COUNT = 20;
	public LineRenderer _LineRender;
	public CustomLineRenderer _CustomLineRender;
	public bool useCustomLineRenderer;
	public string[] LayersThatBlockLight;
	Vector3 direction;
	public GameObject lightHitPrefab;
	public GameObject lightHitSparkle;
	public bool isMoving = false;
	
	/// <summary>
	/// These are the objects the previous trace touched, compared with the new trace to find
	/// crystals the beam has left.
	/// </summary>
	List<GameObject> ObjectsHitLastFrame = new List<GameObject>();
	
	void Awake () 
	{
		if(!useCustomLineRenderer)
			_LineRender.SetVertexCount(MAX_LIGHT_VERTEX_COUNT);
	}
	
	void Start ()
	{
		StartCoroutine("LateStart");		
	}
	
	/// <summary>
	/// While isMoving is true, light crystals get OnLightHit instead of Activate.
	/// </summary>
	IEnumerator LightisMoving(float waitTime){
		isMoving = true;
		Debug.Log (waitTime);
		yield return new WaitForSeconds(waitTime);
		isMoving = false;
	}
	
	IEnumerator LateStart() {
		yield return new WaitForSeconds(0.1f);
		{
			if(useCustomLineRenderer)
				_CustomLineRender.SetVertexCount(MAX_LIGHT_VERTEX_COUNT);
			Vector3 localAngles = transform.localEulerAngles;
			
			// The rounded local Y angle picks a world axis: 90 gives left, 180 forward, 270 right,
			// 0 or 360 back, and any other angle falls back to forward.
			switch( Mathf.RoundToInt(localAngles.y) ) {
				case (-270):
					direction = Vector3.left;
					break;
				case (-180):
					direction = Vector3.forward;
					break;
				case(-90):
					direction = Vector3.right;
					break;
				case(90):
					direction = Vector3.left;
					break;
				case(180):
					direction = Vector3.forward;
					break;
				case(270):
					direction = Vector3.right;
					break;
				case(0):
					direction = Vector3.back;
					break;
				case(360):
					direction = Vector3.back;
					break;
				default:
					direction = Vector3.forward;
					break;
			}
			RecomputeLight();
		}
	}
	
	void RecomputeLight ()
	{
		var newlyTouchedObjects = new List<GameObject>();
		LightParams lightParams = new LightParams ();
		lightParams.Direction = direction;
		
		if(useCustomLineRenderer) {
			// With the custom renderer, vertex 0 sits 10 units above the emitter and vertex 1 at
			// beam height, so the beam drops in from above.
			lightParams.Position = transform.position + new Vector3(0,0.7f,0);
			_CustomLineRender.SetPosition(0, lightParams.Position + new Vector3(0,10,0));
			_CustomLineRender.SetPosition(1, lightParams.Position);
		} else {
			lightParams.Position = _LineRender.transform.position;
			_LineRender.SetPosition (0, lightParams.Position);
		}
		
		// Bounce vertices start at index 2, which leaves at most 18 cast segments.
		int i = 2;
		for (; i < MAX_LIGHT_VERTEX_COUNT; i++) {
			// The cast starts 0.1 units along the direction so it misses the surface the beam just
			// left, and the Kaia and Ghost layers are left out of the mask.
			Vector3 a =  lightParams.Position + lightParams.Direction * 0.1f;
			Vector3 b = a + lightParams.Direction * 1000f;
			RaycastHit hit;
			if(Physics.Linecast (a,b, out hit,
				~((1 << LayerMask.NameToLayer("Kaia")) + 
				  (1 << LayerMask.NameToLayer("Ghost"))))) 
			{
				if(hit.collider.gameObject.layer == LayerMask.NameToLayer("Mirror")) {
					// Mirrors send the beam on from their centre rather than the hit point, and
					// every position is held at height 0.7.
					lightParams.Position = new Vector3(hit.collider.transform.position.x, 0.7f, hit.collider.transform.position.z);
				} else {
					lightParams.Position = new Vector3(hit.point.x, 0.7f, hit.point.z);
				}
				lightParams.Hit = hit;

				if(hit.collider.gameObject.layer == LayerMask.NameToLayer("LightCrystal") && isMoving == false) {
					hit.collider.BroadcastMessage("Activate", SendMessageOptions.DontRequireReceiver);
				} else {
					hit.collider.BroadcastMessage("OnLightHit", lightParams, SendMessageOptions.DontRequireReceiver);
				}
				
				newlyTouchedObjects.Add(hit.collider.gameObject);
				// Stop is read after the message, so a receiver that sets it ends the path here.
				// The next cast uses lightParams.Direction, so a receiver that changes it bends
				// the beam.
				if(lightParams.Stop) {
					break;
				} else {
					// Check if the hit object contains
					bool breakLights = false;
					foreach(string s in LayersThatBlockLight) {
						if(hit.transform.gameObject.layer == LayerMask.NameToLayer(s)) {
							if(useCustomLineRenderer)
								breakLights = true;
							break;
						}
					}
					// breakLights is only set when the custom renderer is used, so with a
					// LineRenderer a blocking layer does not end the trace.
					if(breakLights) {
						break;
					}
				}
			} else {
				// On a miss the end point goes 1000 units out. Breaking here skips the vertex
				// write, and the fill loop below writes that vertex instead.
				lightParams.Position += lightParams.Direction * 1000f;
				break;
			}
			
			// Assign current vertex position
			if(useCustomLineRenderer) {
				_CustomLineRender.SetPosition(i, lightParams.Position);
				_CustomLineRender.SetWidth(0.3f, 0.3f);
			} else {
				_LineRender.SetPosition (i, lightParams.Position);
			}
		}
		
		// Remove all unused vertices
		for (; i < MAX_LIGHT_VERTEX_COUNT; i ++) 
		{
			// Every vertex from the break index onward collapses onto the last position, so unused
			// vertices draw nothing. For example, a miss on the first cast fills vertices 2 to 19
			// with the far point.
			if(useCustomLineRenderer) {
				_CustomLineRender.SetPosition(i, lightParams.Position);
				_CustomLineRender.SetWidth(0.3f, 0.3f);
			} else {
				_LineRender.SetPosition (i, lightParams.Position);
			}
		}
		
		if(useCustomLineRenderer) {
			_CustomLineRender.SetWidth(0.3f, 0.3f);
		}
		
		// Only crystals get Deactivate, and other objects simply stop getting OnLightHit.
		foreach(GameObject g in ObjectsHitLastFrame.Except(newlyTouchedObjects))
		{
			if(g.layer == LayerMask.NameToLayer("LightCrystal")) {
				g.BroadcastMessage("Deactivate", SendMessageOptions.DontRequireReceiver);
			}
		}
		 
		ObjectsHitLastFrame = newlyTouchedObjects;
	}
	
	void Update()
	{
		RecomputeLight ();
	}
}
