/*
 * Shows up to two pair colours on a two-material renderer and lights them to match their
 * ColourPair. ColourPair.Start sends ChangeColour to each paired target, and this records which
 * colour index each material shows. DelayedChangeTexture compares those indexes with ColourPair's
 * static colourBeingChanged and colourLit, and it swaps each matching material between normal and
 * alternate textures.
 */
using UnityEngine;
using System.Collections;

public class ColourRecieve : MonoBehaviour, IUndoable {
	
	public Renderer ren;
	public int colorChanged;
	public Texture[] ppColours = new Texture[8];
	public Texture[] ppColoursAlt = new Texture[8];
	public int materialOneColour = -1;
	public int materialTwoColour = -1;

  void OnEnable()
  {
    UndoManager.RegisterUndoObject(this);
  }

  void OnDisable()
  {
    UndoManager.UnregisterUndoObject(this);
  }
	
	/// <summary>
	/// The first call colours both materials, the second recolours only material 1, and later calls
	/// only bump the counter. For example, pairs with index 0 then 2 leave material 0 on colour 0
	/// and material 1 on colour 2, and a third pair changes nothing. Both materials[0] and [1] are
	/// accessed, so the renderer needs at least two materials.
	/// </summary>
	public void ChangeColour(int currentPPColour) {
		if (colorChanged == 0) {
			ren.materials[0].mainTexture = ppColours[currentPPColour]; 
			ren.materials[1].mainTexture = ppColours[currentPPColour]; 
			materialOneColour = currentPPColour;
			materialTwoColour = currentPPColour;
		} else if (colorChanged == 1) {
			ren.materials[1].mainTexture = ppColours[currentPPColour];
			materialTwoColour = currentPPColour;
		}
		colorChanged++;
		
	}
	
	public void ChangeTexture(bool useAltTexture) {
		StartCoroutine("DelayedChangeTexture", useAltTexture);
	}
	
	public IEnumerator DelayedChangeTexture(bool useAltTexture) {
		// This waits one frame and then reads whatever ColourPair's statics hold at that moment.
		yield return null;
		// The >= 0 check stops an unassigned material (-1) from matching colourBeingChanged's
		// reset value of -1.
		if(ColourPair.colourBeingChanged == materialOneColour && materialOneColour >= 0) {
			if(ColourPair.colourLit && materialOneColour < ppColoursAlt.Length) {
				ren.materials[0].mainTexture = ppColoursAlt[materialOneColour];
			} else if(materialOneColour < ppColours.Length) {
				ren.materials[0].mainTexture = ppColours[materialOneColour];
			}
			
		}
		if(ColourPair.colourBeingChanged == materialTwoColour && materialTwoColour >= 0) {
			if(ColourPair.colourLit && materialTwoColour < ppColoursAlt.Length) {
				ren.materials[1].mainTexture = ppColoursAlt[materialTwoColour];
			} else if(materialTwoColour < ppColours.Length) {
				ren.materials[1].mainTexture = ppColours[materialTwoColour];
			}
		}
	}

  public System.Action OnSaveUndoSnapshot()
  {
    var savedTexture1 = ren.materials[0].mainTexture;
    var savedTexture2 = ren.materials[1].mainTexture;
    return () => 
    {
      ren.materials[0].mainTexture = savedTexture1;
      ren.materials[1].mainTexture = savedTexture2;
    };
  }

	// Update is called once per frame
	void Update () 
	{
	}
}
