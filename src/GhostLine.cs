using UnityEngine;

/// <summary>
/// Draws and animates a path on a surface using a Line Renderer for arbitrary Y-axis rotation
/// </summary>
public class GhostLine : MonoBehaviour
{
	public static int CurrentPathLength;
	
	public LineRenderer PathLineRenderer; //the thing that renders the path
	public CustomLineRenderer CustomPathLineRenderer; //the thing that renders the path
	public CustomLineRenderer OutlineRenderer; //the thing that renders the path

	public OptimumPath pathScript;
	public float lineStartWidth = 0.1f; //the width of the line at the start
	public float lineEndWidth = 0.4f; //the width of the line at the end
	public float lineHeight = 0.1f; //the height of the line above the ground
	public float outlineThickness = 0.05f; //the thickness of the black outline of the line at the end
	public float shadowHeight = 0.01f; //the height of the shadow above the ground
	public float shadowoffset = 0.03f; //the offset of the shadow from the line
	public Color lineStartColour = Color.white;
	public Color lineEndColour = new Color(1.0f, 0.0f, 0.0f);
	public int i;
	public static int MaxPathLength = 10; //the length the player has to draw
	private static int defaultMaxPathLength = 10; //the length the player has to draw
	                                              
	private Vector3[] ghostPaths = new Vector3[11]; //list of the path

	void Awake ()
	{
		if(CustomPathLineRenderer != null) {
			CustomPathLineRenderer.SetWidth (lineStartWidth, lineEndWidth);
			CustomPathLineRenderer.SetVertexCount (MaxPathLength + 1);
			CustomPathLineRenderer.SetColor (lineStartColour, lineEndColour);
			OutlineRenderer.SetVertexCount (MaxPathLength + 1);
			OutlineRenderer.SetWidth (lineStartWidth + outlineThickness, lineEndWidth + outlineThickness);
			CustomPathLineRenderer.enabled = true;
			OutlineRenderer.enabled = true;
		}
	}

	void LateStart ()
	{
		CustomPathLineRenderer.SetPosition (0, transform.position);
	}

	public void ResetPath (Vector3 position)
	{
		transform.position = position;
		CustomPathLineRenderer.SetVertexCount (0);
		CustomPathLineRenderer.SetPosition (0, transform.position);

	}
	
	void Update ()
	{
		UpdateInput ();

		UpdatePath ();
	}
	
	void UpdateInput ()
	{
		CustomPathLineRenderer.SetWidth (lineStartWidth, lineEndWidth);
		CustomPathLineRenderer.SetVertexCount (i);
		CustomPathLineRenderer.SetColor (lineStartColour, lineEndColour);

		OutlineRenderer.SetVertexCount (i);
		OutlineRenderer.SetWidth (lineStartWidth + outlineThickness, lineEndWidth + outlineThickness);
	}
	
	public void UpdatePath ()
	{
		for (int i = 0; i < 10; i++) {
			CustomPathLineRenderer.SetPosition (i, ghostPaths [i] + Vector3.up * lineHeight);

	
			
			OutlineRenderer.SetPosition (i, ghostPaths [i] + Vector3.up * shadowHeight 
			                             + Vector3.right * shadowoffset 
			                             + Vector3.back * shadowoffset);
		}
	}
	
	public void SavePaths (Vector3 position)
	{
	
		Debug.Log (position);
		if (i >= 10) {
			i = 0;
			OutlineRenderer.SetVertexCount (0);
		}
		
		ghostPaths [i] = position;

		i++;
	}
}
