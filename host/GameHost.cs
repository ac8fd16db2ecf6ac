// The engine's part around the game: screen size, data folder, the scene builders, frame stepping and
// the typed input that stands for the touch screen. The tests drive the game through it as well.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class GameHost
{
	/// <summary>Frames played after each typed command, so that its effect shows.</summary>
	const int SettleFrames = 3;

	/// <summary>Resets the engine, points the data folder at dataPath, registers the scenes and loads the first one.</summary>
	public static void Start(string dataPath)
	{
		Engine.Reset();
		Screen.width = 1024;
		Screen.height = 768;
		Application.persistentDataPath = dataPath;
		// the device's answers: connected to a network, and the app's version
		AndroidJavaObject.Answers["isNetworkConnected"] = true;
		AndroidJavaObject.Answers["app_ver"] = typeof(GameManager).Assembly.GetName().Version.ToString();
		Scenes.Register();
		Engine.LoadScene(Scenes.First);
		Engine.Run(1f);
	}

	/// <summary>Runs one typed command; false when the host should stop.</summary>
	public static bool Do(string line)
	{
		string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0) return true;
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0])
		{
			case "click": Click(arg); break;
			case "key": Key(arg); break;
			case "drag": Drag(arg); break;
			case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
			case "show": Console.WriteLine(Show()); break;
			case "pause": Pause(true); break;
			case "resume": Pause(false); break;
			case "quit": return false;
			default: Console.WriteLine("host: unknown command '" + parts[0] + "'"); break;
		}
		return !Application.Quitting;
	}

	static void Settle() { for (int i = 0; i < SettleFrames; i++) Engine.Step(); }

	/// <summary>What UICamera sends to the object under a tap: press, release, click; with no such object, a tap on the GUI button of that text.</summary>
	public static void Click(string name)
	{
		GameObject go = Visible(name);
		Rect button;
		if (go != null) UICamera.Click(go);
		else if (GUI.LastFrameButton(name, out button))
		{
			Input.mousePosition = new Vector3(button.center.x, Screen.height - button.center.y, 0f);
			Input.SetMouseButton(0, true);
			Engine.Step();
			Input.SetMouseButton(0, false);
		}
		else { Console.WriteLine("host: no visible object named '" + name + "'"); return; }
		Settle();
	}

	public static void Key(string name)
	{
		KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
		Input.SetKey(key, true);
		Engine.Step();
		Input.SetKey(key, false);
		Settle();
	}

	/// <summary>The app going to the background and back: Unity's OnApplicationPause, and the device side's message to the "PauseResumeListener".</summary>
	static void Pause(bool paused)
	{
		Engine.ApplicationPause(paused);
		GameObject listener = GameObject.Find("PauseResumeListener");
		if (listener != null) listener.SendMessage(paused ? "TriggerPause" : "TriggerResume");
		Settle();
	}

	/// <summary>Press at the first grid point (world x,z), move over the others, release; or "NAME DX": swipe that widget DX pixels.</summary>
	public static void Drag(string points)
	{
		int last = points.LastIndexOf(' ');
		float dx;
		if (last > 0 && points.IndexOf(',') < 0 && float.TryParse(points.Substring(last + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out dx))
		{
			GameObject go = Visible(points.Substring(0, last).Trim());
			if (go == null) { Console.WriteLine("host: no visible object named '" + points.Substring(0, last).Trim() + "'"); return; }
			UICamera.Drag(go, new Vector2(dx, 0f));
			Settle();
			return;
		}
		List<Vector3> path = new List<Vector3>();
		foreach (string p in points.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] xz = p.Split(',');
			path.Add(new Vector3(float.Parse(xz[0], CultureInfo.InvariantCulture), 0f, float.Parse(xz[1], CultureInfo.InvariantCulture)));
		}
		Camera cam = Camera.main;
		if (cam == null || path.Count == 0) { Console.WriteLine("host: nothing to drag on"); return; }
		Input.mousePosition = cam.WorldToScreenPoint(path[0]);
		Input.SetMouseButton(0, true);
		Engine.Step();
		for (int i = 1; i < path.Count; i++)
		{
			for (int s = 1; s <= 4; s++)
			{
				Input.mousePosition = cam.WorldToScreenPoint(Vector3.Lerp(path[i - 1], path[i], s / 4f));
				Engine.Step();
			}
		}
		Input.SetMouseButton(0, false);
		Settle();
	}

	/// <summary>An active object of that name (or path end "Parent/Name") that the player can see (Shown).</summary>
	public static GameObject Visible(string name)
	{
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
			if (Named(go, name) && Shown(go)) return go;
		return null;
	}

	static bool Named(GameObject go, string path)
	{
		int slash = path.LastIndexOf('/');
		if (slash < 0) return go.name == path;
		Transform parent = go.transform.parent;
		return go.name == path.Substring(slash + 1) && parent != null && Named(parent.gameObject, path.Substring(0, slash));
	}

	/// <summary>Its object and parents active, and the nearest UIPanel (which draws it) enabled.</summary>
	static bool Shown(GameObject go)
	{
		UIPanel panel = null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			if (!t.gameObject.active) return false;
			if (panel == null && (panel = t.GetComponent<UIPanel>()) != null && !panel.enabled) return false;
		}
		return true;
	}

	/// <summary>The visible objects with their labels and sprites (or positions), the camera, and the GUI texts of the last frame.</summary>
	public static string Show()
	{
		StringBuilder sb = new StringBuilder("== show: " + KQSceneManager.LoadedLevelName + "\n");
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
		{
			if (!Shown(go)) continue;
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			bool clickable = go.GetComponent<Collider>() != null && go.GetComponent<Collider>().enabled;
			if (label == null && sprite == null && !clickable) continue;
			sb.Append("  ").Append(go.name);
			if (label != null && label.enabled) sb.Append(" \"").Append(label.text).Append('"');
			if (sprite != null && sprite.enabled) sb.Append(" [").Append(sprite.spriteName).Append(']');
			if (label == null && sprite == null) sb.Append(" at ").Append(go.transform.position);
			sb.Append('\n');
		}
		if (Camera.main != null) sb.Append("  camera at ").Append(Camera.main.transform.position).Append(" fov ").Append(Camera.main.fov).Append('\n');
		foreach (string text in GUI.LastFrameTexts) sb.Append("  gui: ").Append(text).Append('\n');
		return sb.ToString();
	}
}
