using UnityEngine;

public class UpdateLabelName : MonoBehaviour 
{
	/// <summary>
	/// The label.
	/// </summary>
	UILabel label;
	
	/// <summary>
	/// The name of the parent.
	/// </summary>
	string parentName;
	
	/// <summary>
	/// If the letters numbers should be removed.
	/// </summary>
	public bool removeNumber = true;
	
    /// <summary>
    /// Unity -> Mono Behaviour's OnEnable
    /// </summary>
	void OnEnable( )
	{
		if( !label )
		{
			label = GetComponent<UILabel>();
		}
		parentName = transform.parent.name;
		if( removeNumber ) 
		{
			RemoveNumber();
		}
		label.text = parentName;
	}
	
    /// <summary>
    /// Removes numbers from the string/text.
    /// </summary>
	void RemoveNumber( )
	{
		parentName = parentName.Remove(0,1);
		if( !parentName.StartsWith(" ") )
		{
			RemoveNumber();
		}
		else
		{
			parentName = parentName.Remove(0, 1);			
		}
	}
}
