/*
 * Static helpers that place Unity immediate-mode GUI labels, buttons and rectangles from fractions
 * of the screen size rather than pixels, so x, y, w and h are normally in the 0 to 1 range. Every
 * method applies the same rule: x exactly 0.5 centres the control horizontally, and any other x is
 * the left edge. Because the rectangle is rebuilt from Screen.width and Screen.height on each
 * call, layouts follow resolution changes.
 */
using UnityEngine;

public class HAGUI
{
	
	public static void Label( float x, float y, float w, float h, string text )
	{
		// The exact float compare only treats the literal 0.5 as centred. With a 1000-pixel-wide
		// screen, x 0.5 and w 0.2, the left edge is 500 - 100 = 400 and the width is 200.
		if (x == 0.5f)
		{
			GUI.Label( new Rect( Screen.width * x - Screen.width * w / 2, Screen.height * y, Screen.width * w, Screen.height * h), text );	
		}
		else
		{
			GUI.Label( new Rect( Screen.width * x, Screen.height * y, Screen.width * w, Screen.height * h), text );
		}
	}

	public static void Label( float x, float y, float w, float h, string text, GUIStyle gui )
	{
		if(x == 0.5f)
		{
			GUI.Label( new Rect( Screen.width * x - Screen.width * w / 2, Screen.height * y, Screen.width * w, Screen.height * h), text, gui );	
		}
		else
		{
			GUI.Label( new Rect( Screen.width * x, Screen.height * y, Screen.width * w, Screen.height * h), text, gui );
		}
	}

	public static void Label( float x, float y, float w, float h, Texture2D image )
	{
		if(x == 0.5f)
		{
			GUI.Label( new Rect( Screen.width * x - Screen.width * w / 2, Screen.height * y, Screen.width * w, Screen.height * h), image );
		}
		else
		{
			GUI.Label( new Rect( Screen.width * x, Screen.height * y, Screen.width * w, Screen.height * h), image );
		}
	}
	

	/// <summary>
	/// GUI.Button returns true only on the frame the button is clicked, and this result is passed
	/// straight through.
	/// </summary>
	public static bool Button ( float x, float y, float w, float h, string text )
	{
		if(x == 0.5f)
		{
			if ( GUI.Button( new Rect( Screen.width * x - Screen.width*w/2, Screen.height * y, Screen.width * w, Screen.height * h), text ) )
			{
				return true;
			}
		}
		else
		{
			if ( GUI.Button( new Rect( Screen.width * x, Screen.height * y, Screen.width * w, Screen.height * h), text ) )
			{
				return true;
			}
		}
		return false;	
	}
	
	public static bool Button ( float x, float y, float w, float h, string text, string style )
	{
		if(x == 0.5f)
		{
			if ( GUI.Button( new Rect( Screen.width * x - Screen.width*w/2, Screen.height * y, Screen.width * w, Screen.height * h), text, style ) )
			{
				return true;
			}
		}
		else
		{
			if ( GUI.Button( new Rect( Screen.width * x, Screen.height * y, Screen.width * w, Screen.height * h), text, style ) )
			{
				return true;
			}
		}
		return false;	
	}
	
	/// <summary>
	/// Builds the same rectangle the Label and Button overloads use, for callers that draw with GUI
	/// directly.
	/// </summary>
	public static Rect Rect (float x, float y, float w, float h)
	{
		if(x == 0.5f)
		{
			return new Rect(Screen.width * x - Screen.width*w/2, Screen.height * y, Screen.width * w, Screen.height * h);
		}
		else
		{
			return new Rect(Screen.width * x, Screen.height * y, Screen.width * w, Screen.height * h);
		}
	}
}
