using System.Collections;
using UnityEngine;

public abstract class KaiaSimpleMover : MonoBehaviour
{
	/// <summary>
	/// Inheritors of this class should not move the player using
	/// Transform.Translate, Transform.position, etc unless they 
	/// also override the move rejection rules, since the script 
	/// will search for a valid move before calling DoMove().
	/// 
	/// <param name="moveArgs">
	/// The move arguments.
	/// </param>
	/// </summary>
	public abstract IEnumerator DoMove( KaiaSimpleMoveEventArgs moveArgs );
}
