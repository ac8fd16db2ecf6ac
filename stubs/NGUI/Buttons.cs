// Stand-in for the NGUI buttons (UIImageButton, UIButtonMessage, UIButtonSound) with the members this
// game's copy of the kit added (ignoreInput, UpdateSprite, makePixelPerfect, originalVolume). They react to
// the OnPress/OnClick messages UICamera sends.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite, hoverSprite, pressedSprite, disabledSprite;
	public bool ignoreInput, makePixelPerfect;

	public bool isEnabled
	{
		get { Collider c = collider; return c == null || c.enabled; }
		set { Collider c = collider; if (c != null) c.enabled = value; UpdateSprite(); }
	}

	void Awake() { if (target == null) target = GetComponentInChildren<UISprite>(); }
	void OnEnable() { UpdateSprite(); }

	/// <summary>Puts the normal (or disabled) sprite on the target.</summary>
	public void UpdateSprite()
	{
		if (target == null) return;
		target.spriteName = isEnabled ? normalSprite : disabledSprite;
		if (makePixelPerfect) target.MakePixelPerfect();
	}

	void OnPress(bool pressed)
	{
		if (ignoreInput || !enabled || !isEnabled || target == null) return;
		target.spriteName = pressed ? pressedSprite : normalSprite;
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	public bool ignoreInput;

	void OnClick()
	{
		if (ignoreInput || !enabled || string.IsNullOrEmpty(functionName)) return;
		(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButtonSound : MonoBehaviour
{
	public AudioClip audioClip;
	public float originalVolume = 1f;
	public bool ignoreInput;

	void OnClick()
	{
		if (ignoreInput || !enabled || audioClip == null) return;
		AudioListener listener = (AudioListener)FindObjectOfType(typeof(AudioListener));
		GameObject go = listener != null ? listener.gameObject : gameObject;
		AudioSource source = go.GetComponent<AudioSource>();
		if (source == null) source = go.AddComponent<AudioSource>();
		source.PlayOneShot(audioClip, originalVolume);
	}
}
