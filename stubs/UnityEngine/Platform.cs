// Stand-ins for the device side of Unity: the Android Java bridge (no Java here: each call is logged and
// answers a default value, or a blank Java object where one is asked for; a java.util.HashMap keeps what
// JNI puts into it and a Java object prints as its constructor's text, so the log shows what was sent),
// full-screen movies (return at once), WWW (a file:// address is read from disk; any other address gives
// an offline error) and the iPhone keyboard settings.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public struct jvalue { public IntPtr l; }

	public class AndroidJavaObject : IDisposable
	{
		/// <summary>Answers of Java methods by name, for the host or a test to set; a method not listed answers default.</summary>
		public static readonly Dictionary<string, object> Answers = new Dictionary<string, object>();
		protected readonly string m_ClassName;
		readonly object[] m_Args = new object[0];
		internal readonly SortedDictionary<string, string> m_Map;
		/// <summary>What the raw JNI handles stand for: Java objects, arguments and method names.</summary>
		static readonly List<object> s_Handles = new List<object>();

		public AndroidJavaObject(string className, params object[] args)
		{
			m_ClassName = className;
			m_Args = args;
			if (className == "java.util.HashMap") m_Map = new SortedDictionary<string, string>();
			Debug.Log("[Android] new " + className + (args.Length > 0 ? "(" + string.Join(", ", args) + ")" : ""));
		}
		protected AndroidJavaObject(string className, bool quiet) { m_ClassName = className; }

		public override string ToString()
		{
			if (m_Map != null) return "{" + string.Join(", ", System.Linq.Enumerable.Select(m_Map, e => e.Key + "=" + e.Value)) + "}";
			return m_Args.Length == 1 ? m_Args[0].ToString() : m_ClassName;
		}

		internal static IntPtr Handle(object o) { s_Handles.Add(o); return (IntPtr)s_Handles.Count; }
		internal static object Of(IntPtr handle) { return s_Handles[(int)handle - 1]; }

		public void Call(string methodName, params object[] args) { Debug.Log("[Android] " + m_ClassName + "." + methodName + "(" + string.Join(", ", args) + ")"); }
		public T Call<T>(string methodName, params object[] args) { Call(methodName, args); return Answer<T>(methodName); }
		public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { Call(methodName, args); return Answer<T>(methodName); }
		public T Get<T>(string fieldName) { return Answer<T>(fieldName); }
		public T GetStatic<T>(string fieldName) { Debug.Log("[Android] " + m_ClassName + "." + fieldName); return Answer<T>(fieldName); }
		public IntPtr GetRawObject() { return Handle(this); }
		public IntPtr GetRawClass() { return Handle(m_ClassName); }
		public void Dispose() { }

		static T Answer<T>(string name)
		{
			object value;
			if (Answers.TryGetValue(name, out value)) return (T)value;
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name, true);
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true) { }
	}

	public static class AndroidJNI
	{
		/// <summary>A map's put keeps the pair; other methods do nothing and answer null.</summary>
		public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
		{
			AndroidJavaObject target = AndroidJavaObject.Of(obj) as AndroidJavaObject;
			if (target != null && target.m_Map != null && (string)AndroidJavaObject.Of(methodID) == "put")
				target.m_Map[AndroidJavaObject.Of(args[0].l).ToString()] = AndroidJavaObject.Of(args[1].l).ToString();
			return IntPtr.Zero;
		}
	}

	public static class AndroidJNIHelper
	{
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) { return AndroidJavaObject.Handle(methodName); }
		public static jvalue[] CreateJNIArgArray(object[] args) { return Array.ConvertAll(args, a => new jvalue { l = AndroidJavaObject.Handle(a) }); }
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Debug.Log("[Handheld] movie " + path);
			return true;
		}
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { return PlayFullScreenMovie(path, bgColor, controlMode); }
	}

	public static class iPhoneKeyboard
	{
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
	}

	public class WWW : IDisposable
	{
		readonly string m_Url;
		byte[] m_Bytes;
		string m_Error;
		public WWW(string url)
		{
			m_Url = url;
			if (url.StartsWith("file://"))
			{
				string path = url.Substring("file://".Length);
				if (File.Exists(path)) m_Bytes = File.ReadAllBytes(path);
				else m_Error = "Couldn't open file " + path;
			}
			else m_Error = "Could not resolve host: no network";
		}
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public string url { get { return m_Url; } }
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public string error { get { return m_Error; } }
		public byte[] bytes { get { return m_Bytes ?? new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public void Dispose() { }
	}
}
