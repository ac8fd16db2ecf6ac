/*
 * Fades a tile's materials in and out. Once fadeIn is set, Update raises alpha to 1 and then
 * either holds it (stayLit) or clears fadeIn, so alpha falls back and the component disables
 * itself at zero. A player leaving the trigger sets stayLit. Enabling and disabling both register
 * with UndoManager, and the snapshot delegate restores alpha, stayLit and fadeIn.
 */
using UnityEngine;

public class BonusLevelTile : MonoBehaviour, IUndoable
{
	/// <summary>
	/// Opacity written to both materials. It moves 1.5 per second, so a full fade takes about 0.67
	/// s, and it is not clamped, so it can pass slightly beyond 1 or 0.
	/// </summary>
	float alpha;
	[System.NonSerialized]
	public bool fadeIn;
	public bool stayLit;
	
	public Renderer myRenderer;
	// Use this for initialization
	void Start()
	{
		myRenderer.materials[0].color=new Color(1.0f,1.0f,1.0f,0.0f);	
		if(gameObject.name == "BonusTile")
		{
			// A tile named exactly BonusTile is flattened to almost zero height but keeps its x
			// and z scale.
			transform.localScale=new Vector3(1,0.000001f,1);
		} 
	}
	
	// Update is called once per frame
	void Update()
	{
		if (fadeIn)
		{
			if (alpha < 1.0f)
			{
				// The increment sits inside the Color argument, so alpha is already updated when
				// it is copied to the second material.
				myRenderer.materials[0].color = new Color(1.0f, 1.0f, 1.0f, alpha += Time.deltaTime * 1.5f);
				if (myRenderer.materials.Length > 1) myRenderer.materials[1].color = new Color(1.0f, 1.0f, 1.0f, alpha);
			}
			else if (!stayLit)
			{
				fadeIn = false;
			}
		}
		else if (!fadeIn && !stayLit)
		{
			myRenderer.materials[0].color = new Color(1.0f, 1.0f, 1.0f, alpha -= Time.deltaTime * 1.5f);
			if (myRenderer.materials.Length > 1) myRenderer.materials[1].color = new Color(1.0f, 1.0f, 1.0f, alpha);
			// Disabling runs OnDisable, which sets fadeIn back to true, so re-enabling the
			// component starts a new fade-in.
			if (alpha <= 0.0f) enabled = false;
		}
	}
	
	void OnEnable()
	{
		UndoManager.RegisterUndoObject(this);
	}
	
	void OnDisable()
	{
		fadeIn = true;
		UndoManager.RegisterUndoObject(this);
	}
	
	void OnTriggerExit(Collider collide)
	{
		Debug.LogWarning(gameObject.name);
		if(collide.transform.tag == "Player")
		{
			Debug.LogWarning("Player");
			stayLit = true;
		}
	}
	
	public System.Action OnSaveUndoSnapshot()
	{
		bool oldStayLit = stayLit;
		bool oldFadeIn = fadeIn;
		float oldAlpha = alpha;
		// Only these three fields are restored; the material colours follow on the next Update
		// while the component is enabled.
		return delegate {
			alpha = oldAlpha;
			stayLit = oldStayLit;
			fadeIn = oldFadeIn;
		};
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = new Color(1.0f,1.0f,1.0f,0.5f);
		Gizmos.DrawCube(transform.position, transform.localScale);
	}
}
