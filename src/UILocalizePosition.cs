using UnityEngine;

public class UILocalizePosition : MonoBehaviour
{	
	/// <summary>
	///	This will take a Vector3 and Pair it with a Language, so that every different language can have it's own text position, as there are limitations to how well localized text can fit restricted spaces.
	/// </summary>
	[System.Serializable]
	public class LanguagePositionPair
	{
		public string	  language;
		public Vector3	  position;
		
		public LanguagePositionPair( string lang, Vector3 pos )
		{
			language = lang;
			position = pos;
		}
	};
	
	public LanguagePositionPair[] languagePositionPairArray = new LanguagePositionPair[9]
	{
		new LanguagePositionPair("English", 	Vector3.zero),
		new LanguagePositionPair("French", 		Vector3.zero),
		new LanguagePositionPair("German", 		Vector3.zero),
		new LanguagePositionPair("Italian", 	Vector3.zero),
		new LanguagePositionPair("Dutch", 		Vector3.zero),
		new LanguagePositionPair("Spanish", 	Vector3.zero),
		new LanguagePositionPair("Chinese", 	Vector3.zero),
		new LanguagePositionPair("Japanese", 	Vector3.zero),
		new LanguagePositionPair("Korean", 		Vector3.zero)
	};
	
    /// <summary>
    /// Unity -> Mono Behaviour's Start
    /// </summary>/
	void Start( ) 
	{
	}
	
    /// <summary>
    /// NGUi -> What to do when the LanguagePositionPair gets localized
    /// </summary>
	void OnLocalize( Localization loc )
	{
		foreach( LanguagePositionPair languagePair in languagePositionPairArray )
		{
			if ( languagePair.language == loc.currentLanguage && languagePair.position != Vector3.zero )
           	{
				transform.localPosition = languagePair.position;
				break;
           	}
		}
	}
	
    /// <summary>
    /// Unity -> Mono Behaviour's OnEnable
    /// </summary>
	void OnEnable() 
	{
		if(Localization.instance != null)
		{
			OnLocalize( Localization.instance );
		}
	}
	
    /// <summary>
    /// Helper function that can be called from outside the class
    /// </summary>
	public void Localize()
	{
		if(Localization.instance != null)
		{
			OnLocalize( Localization.instance );
		}
	}
}
