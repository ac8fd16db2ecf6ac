using UnityEngine;

public class UILocalizeScale : MonoBehaviour 
{
	public bool debug = false;
	
	/// <summary>
	///	This will take a Vector3 and Pair it with a Language, so that every different language can have it's own text scale size, as there are limitations to how well localized text can fit restricted spaces.
	/// </summary>
	[System.Serializable]
	public class LanguageScalePair
	{
		public string language;
		public Vector3 scale;
		
		public LanguageScalePair( string lang, Vector3 newScale )
		{
			language = lang;
			scale = newScale;
		}
	};
	
	/// <summary>
    /// Unity -> Mono Behaviour's Update
    /// </summary>
	void Update()
	{
		if (debug)
		{
			Debug.Log(transform.localScale.ToString());
		}
	}
	
	public LanguageScalePair[] languageScalePairArray = new LanguageScalePair[9]
	{
		new LanguageScalePair("English", 	Vector3.zero),
		new LanguageScalePair("French", 	Vector3.zero),
		new LanguageScalePair("German", 	Vector3.zero),
		new LanguageScalePair("Italian",	Vector3.zero),
		new LanguageScalePair("Dutch", 		Vector3.zero),
		new LanguageScalePair("Spanish", 	Vector3.zero),
		new LanguageScalePair("Chinese", 	Vector3.zero),
		new LanguageScalePair("Japanese", 	Vector3.zero),
		new LanguageScalePair("Korean", 	Vector3.zero)
	};
	
    /// <summary>
    /// Unity -> Mono Behaviour's Start
    /// </summary>
	void Start( ) 
	{
        if(Localization.instance != null)
		{
			OnLocalize( Localization.instance );
		}
	}
	
    /// <summary>
    /// NGUi -> What to do when the LanguageScalePair gets localized
    /// </summary>
	void OnLocalize( Localization loc )
	{
		if (debug)
		{
			Debug.LogWarning(languageScalePairArray[6].language +": "+languageScalePairArray[6].scale);
		}
		foreach( LanguageScalePair languagePair in languageScalePairArray )
		{
			if ( languagePair.language == loc.currentLanguage && languagePair.scale != Vector3.zero )
           	{
				transform.localScale = languagePair.scale;
				if (debug)
				{
					break;
				}
           	}
		}
	}
	
    /// <summary>
    /// Unity -> Mono Behaviour's OnEnable
    /// </summary>
	void OnEnable() 
	{
		if( Localization.instance != null )
		{
			OnLocalize( Localization.instance );
		}
	}
	
    /// <summary>
    /// Helper function that can be called from outside the class
    /// </summary>
	public void Localize()
	{
		if( Localization.instance != null )
		{
			OnLocalize( Localization.instance );
		}
	}
}
