// Stand-in for NGUI's static helpers (NGUITools, NGUIMath, NGUIDebug) as the game calls them.
using UnityEngine;

public static class NGUITools
{
	/// <summary>Instantiates the prefab under the parent: local position 0, no rotation, scale 1, parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}

	/// <summary>Sends the message to every active object in the scene.</summary>
	public static void Broadcast(string funcName)
	{
		foreach (GameObject go in Object.FindObjectsOfType<GameObject>()) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
	}

	public static void Broadcast(string funcName, object param)
	{
		foreach (GameObject go in Object.FindObjectsOfType<GameObject>()) go.SendMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
	}
}

public static class NGUIMath
{
	/// <summary>World bounds of the widgets under the transform (a widget's size is its scale).</summary>
	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
	{
		Bounds b = new Bounds(trans.position, Vector3.zero);
		bool first = true;
		foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>())
		{
			Bounds wb = new Bounds(w.transform.position, w.transform.lossyScale);
			if (first) b = wb; else b.Encapsulate(wb);
			first = false;
		}
		return b;
	}

	/// <summary>Offset that moves the rect inside the area, or, if it is larger, over the whole area.</summary>
	public static Vector3 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
	{
		return new Vector3(Constrain(minRect.x, maxRect.x, minArea.x, maxArea.x), Constrain(minRect.y, maxRect.y, minArea.y, maxArea.y), 0f);
	}

	static float Constrain(float min, float max, float areaMin, float areaMax)
	{
		float a = areaMin - min, b = areaMax - max;
		return Mathf.Clamp(0f, Mathf.Min(a, b), Mathf.Max(a, b));
	}

	/// <summary>Moves from toward to by a frame-rate independent spring of the given strength.</summary>
	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		return Vector3.Lerp(from, to, 1f - Mathf.Exp(-strength * deltaTime));
	}
}

public static class NGUIDebug
{
	public static void Log(string text) { Debug.Log(text); }
}
