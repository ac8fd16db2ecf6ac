// Stand-ins for the device side of Unity: the Android Java bridge (no Java here: each call is logged and
// answers a default value, or a blank Java object where one is asked for), full-screen movies (return at
// once), WWW (a file:// address is read from disk; any other address gives an offline error) and the
// iPhone keyboard settings.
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

		public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; Debug.Log("[Android] new " + className); }
		protected AndroidJavaObject(string className, bool quiet) { m_ClassName = className; }

		public void Call(string methodName, params object[] args) { Debug.Log("[Android] " + m_ClassName + "." + methodName + "(" + string.Join(", ", args) + ")"); }
		public T Call<T>(string methodName, params object[] args) { Call(methodName, args); return Answer<T>(methodName); }
		public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { Call(methodName, args); return Answer<T>(methodName); }
		public T Get<T>(string fieldName) { return Answer<T>(fieldName); }
		public T GetStatic<T>(string fieldName) { Debug.Log("[Android] " + m_ClassName + "." + fieldName); return Answer<T>(fieldName); }
		public IntPtr GetRawObject() { return IntPtr.Zero; }
		public IntPtr GetRawClass() { return IntPtr.Zero; }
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
		public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args) { return IntPtr.Zero; }
	}

	public static class AndroidJNIHelper
	{
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) { return IntPtr.Zero; }
		public static jvalue[] CreateJNIArgArray(object[] args) { return new jvalue[args.Length]; }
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
