// Stand-in for NGUI's Localization and UILocalize. No language data is shipped: Get answers the key itself.
// Setting currentLanguage tells the scene (OnLocalize). UILocalize.OnLocalize is public and always rewrites
// the label, as in this game's copy of the kit.
using UnityEngine;

public class Localization : MonoBehaviour
{
	static readonly string[] s_Languages = { "English", "French", "German", "Italian", "Dutch", "Spanish", "Chinese", "Japanese", "Korean" };
	static Localization s_Instance;

	[SerializeField] string mLanguage = "English";

	public static Localization instance
	{
		get
		{
			if (s_Instance == null) s_Instance = (Localization)FindObjectOfType(typeof(Localization));
			if (s_Instance == null)
			{
				GameObject go = new GameObject("_Localization");
				DontDestroyOnLoad(go);
				s_Instance = go.AddComponent<Localization>();
			}
			return s_Instance;
		}
	}

	public string currentLanguage
	{
		get { return mLanguage; }
		set { mLanguage = value; NGUITools.Broadcast("OnLocalize", this); }
	}

	public string Get(string key) { return key; }

	/// <summary>Takes the device's language if it is one the game knows, else English.</summary>
	public void CheckLanguge(string language)
	{
		currentLanguage = System.Array.IndexOf(s_Languages, language) >= 0 ? language : "English";
	}
}

public class UILocalize : MonoBehaviour
{
	public string key;
	public string prefix = "";

	void OnEnable() { Localize(); }

	public void Localize() { OnLocalize(Localization.instance); }

	/// <summary>Puts prefix + the text of the key into the label on this object.</summary>
	public void OnLocalize(Localization loc)
	{
		UILabel label = GetComponent<UILabel>();
		if (label == null || loc == null || string.IsNullOrEmpty(key)) return;
		label.text = prefix + loc.Get(key);
	}
}
