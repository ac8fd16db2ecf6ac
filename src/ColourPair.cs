/*
 * Gives each pair source its own colour index and tints both it and its paired targets with
 * matching textures. In Start each instance takes GameManager's currentPPColour as its index and
 * increments it, so instances get 0, 1, 2 and so on in the order they start. It then sends
 * ChangeColour with that index to each non-null object in its LevelObjectPair list. ChangeTexture
 * switches between normal and alternate textures after 0.1 seconds, and it writes the index and
 * lit flag into static fields that receivers read.
 */
using UnityEngine;
using System.Collections;

public class ColourPair : MonoBehaviour, IUndoable 
{
	
	public Renderer ren;
	public GameManager gameManagerScript;
	public int currentPPColour = 0;
	public Texture[] ppColours = new Texture[8];
	public Texture[] ppColoursAlt = new Texture[8];
	
	public GameObject[] targets;
	/// <summary>
	/// This is shared by every instance, and -1 means no colour has been changed since the last
	/// Start reset.
	/// </summary>
	public static int colourBeingChanged = -1;
	public static bool colourLit = false;

  void OnEnable()
  {
    UndoManager.RegisterUndoObject(this);
  }

  void OnDisable()
  {
    UndoManager.UnregisterUndoObject(this);
  }
	
	void Start()
	{
		colourBeingChanged = -1;
		colourLit = false;

		gameManagerScript = Camera.main.GetComponent<GameManager>();
		targets = gameObject.GetComponent<LevelObjectPair>().PairedGameObjectList;
		// Only the first two materials are tinted, and a renderer with one material just gets
		// material 0.
		ren.materials[0].mainTexture = ppColours[gameManagerScript.currentPPColour];
		if(ren.materials.Length > 1) {
			ren.materials[1].mainTexture = ppColours[gameManagerScript.currentPPColour];
		}
		currentPPColour = gameManagerScript.currentPPColour;
		
		foreach(GameObject g in targets) {
			if(g != null) {
				g.SendMessage("ChangeColour", currentPPColour);
			}
		}
		// Incrementing after use gives the next ColourPair the next index. The texture arrays hold
		// eight entries by default, which covers indexes 0 to 7.
		gameManagerScript.currentPPColour++;
	}
	
	public void ChangeTexture(bool useAltTexture) {
		StartCoroutine("DelayedChangeTexture", useAltTexture);
	}
	
	public IEnumerator DelayedChangeTexture(bool useAltTexture) {
		yield return new WaitForSeconds(0.1f);
		// The statics are written after the 0.1 second delay, so readers see the values from
		// whichever pair last finished this coroutine.
		colourBeingChanged = currentPPColour;
		colourLit = useAltTexture;
		if(useAltTexture) {
			if(currentPPColour >= 0 && currentPPColour < ppColoursAlt.Length) {
				ren.materials[0].mainTexture = ppColoursAlt[currentPPColour];
				if(ren.materials.Length > 1) {
					ren.materials[1].mainTexture = ppColoursAlt[currentPPColour];
				}
			}
		} else {
			if(currentPPColour >= 0 && currentPPColour < ppColoursAlt.Length) {
				ren.materials[0].mainTexture = ppColours[currentPPColour];
				if(ren.materials.Length > 1) {
					ren.materials[1].mainTexture = ppColours[currentPPColour];
				}
			}
		}
	}
	
	public void OffsetUV(float offset) {
		ren.materials[0].SetTextureOffset("_MainTex", new Vector2(0, offset));
		if(ren.materials.Length > 1) {
			ren.materials[1].SetTextureOffset("_MainTex", new Vector2(0, offset));
		}
	}
	
	void Update()
	{
	}

  /// <summary>
  /// The snapshot keeps only material 0's texture, and undoing writes it back to both materials.
  /// </summary>
  public System.Action OnSaveUndoSnapshot()
  {
    var savedTexture = ren.materials[0].mainTexture;
    return () => 
    {
      ren.materials[0].mainTexture = savedTexture;
      if(ren.materials.Length > 1) ren.materials[1].mainTexture = savedTexture;
    };
  }
}
