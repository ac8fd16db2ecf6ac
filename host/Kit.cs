// Small helpers for the scene builders: objects, components and UI widgets wired as the inspector would.
using UnityEngine;

public static class Kit
{
	public static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(this GameObject go) where T : Component { return go.AddComponent<T>(); }

	/// <summary>Saved inactive in the scene, with its children.</summary>
	public static GameObject Hidden(this GameObject go) { go.SetActiveRecursively(false); return go; }

	public static GameObject Tagged(this GameObject go, string tag) { go.tag = tag; return go; }

	public static GameObject OnLayer(this GameObject go, string layer) { go.layer = LayerMask.NameToLayer(layer); return go; }

	/// <summary>A camera; the main one is tagged MainCamera.</summary>
	public static Camera Cam(string name, bool main, GameObject parent = null)
	{
		GameObject go = Obj(name, parent);
		if (main) go.tag = "MainCamera";
		return go.Add<Camera>();
	}

	/// <summary>A label; with a key it is localized (UILocalize).</summary>
	public static UILabel Label(GameObject parent, string name, string text = "", string key = null)
	{
		GameObject go = Obj(name, parent);
		UILabel label = go.Add<UILabel>();
		label.text = text;
		if (key != null) go.Add<UILocalize>().key = key;
		return label;
	}

	public static UISprite Sprite(GameObject parent, string name, string sprite)
	{
		UISprite s = Obj(name, parent).Add<UISprite>();
		s.spriteName = sprite;
		return s;
	}

	/// <summary>A tappable widget: a collider, a sprite and, when given, a UIButtonMessage to target.function.</summary>
	public static GameObject Button(GameObject parent, string name, GameObject target = null, string function = null)
	{
		GameObject go = Obj(name, parent);
		go.Add<BoxCollider>();
		go.Add<UISprite>().spriteName = name;
		if (function != null)
		{
			UIButtonMessage m = go.Add<UIButtonMessage>();
			m.target = target;
			m.functionName = function;
		}
		return go;
	}
}
