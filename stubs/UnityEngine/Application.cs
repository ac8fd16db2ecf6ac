// Stand-ins for UnityEngine.Application (level loading through Engine's scene registry, persistentDataPath),
// Time (fixed frame step set by Engine), Screen, Debug (prints to standard output), Resources (the game's
// Resources folder beside the build, TextAsset) and the editor attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		internal static bool s_IsLoadingLevel;
		internal static string s_LoadedLevelName = "";
		internal static int s_LoadedLevel = -1;
		static string s_DataPath;

		internal static void Reset() { s_IsLoadingLevel = false; s_LoadedLevelName = ""; s_LoadedLevel = -1; }

		/// <summary>The data folder: set by the host; default the GAME_DATA environment variable, else ./save.</summary>
		public static string persistentDataPath
		{
			get
			{
				// Unity's persistentDataPath is a read-only folder fixed per platform; this stub
				// lets the host set it, reads GAME_DATA or ./save on first use, and creates the
				// folder on every set.
				if (s_DataPath == null) persistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA") ?? "save";
				return s_DataPath;
			}
			set { s_DataPath = Path.GetFullPath(value); Directory.CreateDirectory(s_DataPath); }
		}
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		/// <summary>
		/// Unity gives a separate cache folder; here it is the same folder as persistentDataPath.
		/// </summary>
		public static string temporaryCachePath { get { return persistentDataPath; } }
		public static bool isLoadingLevel { get { return s_IsLoadingLevel; } }
		public static string loadedLevelName { get { return s_LoadedLevelName; } }
		public static int loadedLevel { get { return s_LoadedLevel; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// Always Android here, whatever the machine; Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; }

		public static void LoadLevel(string name) { Engine.QueueLoad(name, false, false); }
		public static void LoadLevel(int index) { Engine.QueueLoad(Engine.SceneName(index), false, false); }
		public static void LoadLevelAdditive(string name) { Engine.QueueLoad(name, true, false); }
		public static void LoadLevelAdditive(int index) { Engine.QueueLoad(Engine.SceneName(index), true, false); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.QueueLoad(name, false, true); }
		public static AsyncOperation LoadLevelAsync(int index) { return Engine.QueueLoad(Engine.SceneName(index), false, true); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.QueueLoad(name, true, true); }
		public static AsyncOperation LoadLevelAdditiveAsync(int index) { return Engine.QueueLoad(Engine.SceneName(index), true, true); }

		/// <summary>
		/// Only logs the URL; Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("[Application.OpenURL] " + url); }
		public static void Quit() { Debug.Log("[Application.Quit]"); Quitting = true; }
		/// <summary>Set by Quit; the host ends its loop.</summary>
		public static bool Quitting;
	}

	public static class Time
	{
		static float s_Time, s_DeltaTime, s_Real, s_TimeScale = 1f;
		internal static float s_LevelLoadTime;
		static int s_Frame;

		internal static void Reset() { s_Time = s_DeltaTime = s_Real = s_LevelLoadTime = 0f; s_TimeScale = 1f; s_Frame = 0; }
		internal static void Advance(float dt)
		{
			s_Frame++;
			s_Real += dt;
			s_DeltaTime = dt * s_TimeScale;
			s_Time += s_DeltaTime;
		}

		public static float time { get { return s_Time; } }
		public static float deltaTime { get { return s_DeltaTime; } }
		public static float smoothDeltaTime { get { return s_DeltaTime; } }
		/// <summary>
		/// Returns the current frame step and ignores assignment; Unity keeps its own settable
		/// fixed step apart from deltaTime.
		/// </summary>
		public static float fixedDeltaTime { get { return s_DeltaTime; } set { } }
		public static float fixedTime { get { return s_Time; } }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value; } }
		/// <summary>
		/// Grows by the host's step, not by wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return s_Real; } }
		public static float timeSinceLevelLoad { get { return s_Time - s_LevelLoadTime; } }
		public static int frameCount { get { return s_Frame; } }
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static bool sleepTimeout;
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		/// <summary>Where log lines go (standard output unless the host or a test changes it).</summary>
		public static Action<string> Sink = Console.WriteLine;
		public static void Log(object message) { Sink(Text(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Sink("Warning: " + Text(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Sink("Error: " + Text(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Engine.Report(exception); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void Break() { }
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}

	public class TextAsset : Object
	{
		string m_Text;
		public TextAsset() { }
		public TextAsset(string text) { m_Text = text; }
		public string text { get { return m_Text; } }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(m_Text ?? ""); } }
		public override string ToString() { return m_Text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

		/// <summary>The game's Resources folder, copied beside the build output.</summary>
		public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>Lets the host hand in an asset (material, texture...) that the scripts load by path.</summary>
		public static void Register(string path, Object asset) { s_Assets[path] = asset; }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			if (s_Assets.TryGetValue(path, out asset) && systemTypeInstance.IsInstanceOfType(asset)) return asset;
			// Unlike Unity, which loads any asset type from Resources, only registered assets or
			// text files (tried with the listed extensions) are found; any other type gives null.
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
			foreach (string ext in new[] { "", ".txt", ".bytes", ".xml", ".json", ".csv" })
			{
				string file = Path.Combine(Folder, path + ext);
				if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			}
			return null;
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_IsDone = true, m_Progress = 1f }; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
	}
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
