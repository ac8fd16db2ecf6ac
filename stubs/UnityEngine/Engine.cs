// The engine's own loop, which Unity would run: scene registry, object life cycle (Awake, OnEnable,
// Start, FixedUpdate, Update, LateUpdate, OnGUI, OnDisable, OnDestroy), coroutines, Invoke, deferred
// Destroy and level loading. Not a Unity API: the host and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		enum Phase { Fixed, Update, EndOfFrame }

		class InvokeEntry { public MonoBehaviour owner; public string method; public float at; public float repeat; }
		class DestroyEntry { public Object obj; public float at; }
		class PendingLoad { public string name; public bool additive; public AsyncOperation op; public int frames; }

		/// <summary>Length of one frame in seconds (unscaled).</summary>
		public static float FrameTime = 1f / 30f;
		/// <summary>Exceptions thrown by game code and caught by the engine, as Unity would log them.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		internal static int s_BuildingAsset;
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly List<DestroyEntry> s_Destroys = new List<DestroyEntry>();
		static readonly List<PendingLoad> s_Loads = new List<PendingLoad>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		static readonly List<string> s_SceneOrder = new List<string>();
		static int s_Deferring;
		static readonly List<GameObject> s_PendingWake = new List<GameObject>();
		static int s_Serial;

		// ---------------------------------------------------------------- host API
		/// <summary>Destroys every object (as unloading would) and forgets scenes, coroutines and timers; time goes back to zero.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.transform.parent == null) DestroyNow(go);
			s_Objects.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_Destroys.Clear(); s_Loads.Clear();
			s_Scenes.Clear(); s_SceneOrder.Clear(); s_PendingWake.Clear(); Exceptions.Clear();
			s_Deferring = 0; s_BuildingAsset = 0;
			Time.Reset(); Input.Reset(); Application.Reset(); Physics.Reset(); GUI.Reset();
		}

		/// <summary>Registers the builder of a scene; its build index is the order of registration.</summary>
		public static void RegisterScene(string name, Action build)
		{
			if (!s_Scenes.ContainsKey(name)) s_SceneOrder.Add(name);
			s_Scenes[name] = build;
		}
		public static bool HasScene(string name) { return s_Scenes.ContainsKey(name); }
		internal static string SceneName(int index) { return index >= 0 && index < s_SceneOrder.Count ? s_SceneOrder[index] : null; }

		/// <summary>Loads a scene at once (the first scene of the game).</summary>
		public static void LoadScene(string name) { DoLoad(name, false); }

		/// <summary>Builds objects that are assets (prefabs): not in the scene, never woken, kept across loads.</summary>
		public static T Asset<T>(Func<T> build)
		{
			s_BuildingAsset++;
			try { return build(); }
			finally { s_BuildingAsset--; }
		}

		/// <summary>Creates scene objects with the engine's wake-up held back until build returns, as a scene load does.</summary>
		public static void Build(Action build)
		{
			BeginDefer();
			try { build(); }
			finally { EndDefer(); }
		}

		public static void Run(float seconds)
		{
			int frames = Mathf.Max(1, Mathf.CeilToInt(seconds / FrameTime - 0.001f));
			for (int i = 0; i < frames; i++) Step();
		}

		/// <summary>The app goes to the background (true) or comes back: OnApplicationPause to every running script.</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (Live(mb) && mb.m_Started) Call(mb, "OnApplicationPause", paused);
		}

		/// <summary>Plays one frame.</summary>
		public static void Step()
		{
			// Each step advances time by exactly FrameTime and runs FixedUpdate, fixed-update
			// coroutines and physics once per frame. Unity instead takes deltaTime from real
			// elapsed time and runs its fixed-update pass zero or more times per frame on a
			// separate fixed timestep.
			Time.Advance(FrameTime);
			Input.BeginFrame();
			Next();
			RunStarts();
			Next();
			ForEachBehaviour("FixedUpdate");
			RunCoroutines(Phase.Fixed);
			Physics.Simulate();
			Next();
			RunStarts();
			ForEachBehaviour("Update");
			Next();
			RunCoroutines(Phase.Update);
			RunInvokes();
			Animation.UpdateAll(Time.deltaTime);
			Next();
			ForEachBehaviour("LateUpdate");
			Next();
			GUI.BeginFrame();
			ForEachBehaviour("OnGUI");
			GUI.EndFrame();
			Next();
			RunCoroutines(Phase.EndOfFrame);
			RunDestroys();
			RunLoads();
			Input.EndFrame();
		}

		static void Next() { s_Serial++; }

		// ---------------------------------------------------------------- objects
		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in s_Objects.ToArray()) if (!go.m_Destroyed) yield return go;
		}

		internal static void Register(GameObject go)
		{
			if (go.m_IsAsset) return;
			s_Objects.Add(go);
			if (s_Deferring > 0) { go.m_Pending = true; s_PendingWake.Add(go); }
		}

		internal static void BeginDefer() { s_Deferring++; }
		internal static void EndDefer()
		{
			if (--s_Deferring > 0) return;
			List<GameObject> pending = new List<GameObject>(s_PendingWake);
			s_PendingWake.Clear();
			foreach (GameObject go in pending) go.m_Pending = false;
			foreach (GameObject go in pending) if (!go.m_Destroyed && go.m_Active) WakeObject(go);
		}

		static void WakeObject(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed) continue;
				if (!mb.m_Awoken) Wake(mb); else RefreshEnable(mb);
				if (!go.m_Active || go.m_Destroyed) break;
			}
		}

		static void Wake(MonoBehaviour mb)
		{
			mb.m_Awoken = true;
			Call(mb, "Awake");
			RefreshEnable(mb);
		}

		static void RefreshEnable(MonoBehaviour mb)
		{
			GameObject go = mb.m_GameObject;
			bool should = mb.m_Awoken && mb.m_Enabled && !mb.m_Destroyed && go.m_Active && !go.m_Destroyed && !go.m_IsAsset;
			if (should && !mb.m_OnEnableCalled) { mb.m_OnEnableCalled = true; Call(mb, "OnEnable"); }
			else if (!should && mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; Call(mb, "OnDisable"); }
		}

		internal static void ComponentAdded(Component c)
		{
			GameObject go = c.m_GameObject;
			MonoBehaviour mb = c as MonoBehaviour;
			if (go.m_IsAsset || mb == null) return;
			if (s_Deferring > 0) { if (!go.m_Pending) { go.m_Pending = true; s_PendingWake.Add(go); } return; }
			if (go.m_Pending || !go.m_Active) return;
			Wake(mb);
		}

		internal static void ActiveChanged(GameObject go)
		{
			if (go.m_IsAsset || go.m_Pending || go.m_Destroyed) return;
			if (go.m_Active) { WakeObject(go); return; }
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				RefreshEnable(mb);
				StopCoroutines(mb, null);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null && mb.m_Awoken && !mb.m_GameObject.m_Pending) RefreshEnable(mb);
		}

		internal static Component CreateComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			go.Attach(c);
			return c;
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.m_Started || !Live(mb)) continue;
				mb.m_Started = true;
				Call(mb, "Start");
			}
		}

		static bool Live(MonoBehaviour mb)
		{
			GameObject go = mb.m_GameObject;
			return !mb.m_Destroyed && mb.m_Awoken && mb.m_Enabled && go.m_Active && !go.m_Destroyed && !go.m_Pending;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.m_Destroyed || !go.m_Active || go.m_Pending) continue;
				foreach (Component c in go.m_Components) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			}
			return list;
		}

		static void ForEachBehaviour(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (!Live(mb) || !mb.m_Started) continue;
				if (Messages.FindMethod(mb.GetType(), message, null, false) != null) Call(mb, message);
			}
		}

		/// <summary>Calls a parameterless message on one script (any access); a returned IEnumerator runs as a coroutine.</summary>
		internal static void Call(MonoBehaviour mb, string message, object arg = null)
		{
			MethodInfo m = Messages.FindMethod(mb.GetType(), message, arg, arg != null);
			if (m == null) return;
			object result = Invoke(mb, m, arg);
			IEnumerator e = result as IEnumerator;
			if (e != null) StartCoroutine(mb, e, message);
		}

		internal static object Invoke(object target, MethodInfo m, object arg)
		{
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
			}
			catch (TargetInvocationException ex)
			{
				Report(ex.InnerException ?? ex);
				return null;
			}
		}

		internal static void Report(Exception ex)
		{
			Exceptions.Add(ex);
			Debug.LogError(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		// ---------------------------------------------------------------- destroy
		internal static void QueueDestroy(Object obj, float t)
		{
			s_Destroys.Add(new DestroyEntry { obj = obj, at = Time.time + t });
		}

		static void RunDestroys()
		{
			foreach (DestroyEntry d in s_Destroys.ToArray())
			{
				if (d.at > Time.time + 1e-5f) continue;
				s_Destroys.Remove(d);
				if (!Object.IsNull(d.obj)) DestroyNow(d.obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<GameObject> tree = new List<GameObject>();
				Collect(go, tree);
				foreach (GameObject g in tree)
					foreach (Component c in g.m_Components.ToArray()) DisableAndDestroy(c);
				foreach (GameObject g in tree)
				{
					g.m_Destroyed = true;
					foreach (Component c in g.m_Components) c.m_Destroyed = true;
					s_Objects.Remove(g);
				}
				go.transform.DetachFromParent();
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'."); return; }
				DisableAndDestroy(comp);
				comp.m_Destroyed = true;
				comp.m_GameObject.m_Components.Remove(comp);
				return;
			}
			obj.m_Destroyed = true;
		}

		static void Collect(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform t in go.transform.m_Children) Collect(t.gameObject, into);
		}

		static void DisableAndDestroy(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.m_Destroyed) return;
			if (mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; Call(mb, "OnDisable"); }
			StopCoroutines(mb, null);
			CancelInvoke(mb, null);
			if (mb.m_Awoken) Call(mb, "OnDestroy");
		}

		// ---------------------------------------------------------------- coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.m_GameObject.m_Active || owner.m_Destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
			s_Coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.m_Routine.MoveNext(); }
			catch (Exception ex) { Report(ex); more = false; }
			if (c.m_Done) return;
			if (!more) { Finish(c); return; }
			object w = c.m_Routine.Current;
			c.m_Waiting = w;
			c.m_YieldFrame = s_Serial;
			WaitForSeconds ws = w as WaitForSeconds;
			if (ws != null) c.m_ResumeAt = Time.time + ws.m_Seconds;
			Coroutine child = w as Coroutine;
			if (child != null && !child.m_Done) child.m_Parent = c;
		}

		static void Finish(Coroutine c)
		{
			c.m_Done = true;
			s_Coroutines.Remove(c);
			Coroutine parent = c.m_Parent;
			if (parent != null && !parent.m_Done && parent.m_Waiting == c && Alive(parent)) Advance(parent);
		}

		static bool Alive(Coroutine c)
		{
			return !c.m_Owner.m_Destroyed && c.m_Owner.m_GameObject.m_Active && !c.m_Owner.m_GameObject.m_Destroyed;
		}

		static void RunCoroutines(Phase phase)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done) { s_Coroutines.Remove(c); continue; }
				if (!Alive(c)) { c.m_Done = true; s_Coroutines.Remove(c); continue; }
				if (c.m_YieldFrame >= s_Serial || !Ready(c, phase)) continue;
				Advance(c);
			}
		}

		static bool Ready(Coroutine c, Phase phase)
		{
			object w = c.m_Waiting;
			if (w is WaitForFixedUpdate) return phase == Phase.Fixed;
			if (w is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
			if (phase != Phase.Update) return false;
			if (w is WaitForSeconds) return Time.time >= c.m_ResumeAt - 1e-5f;
			if (w is Coroutine) return ((Coroutine)w).m_Done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is WWW) return ((WWW)w).isDone;
			return true;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Owner != owner && !ReferenceEquals(c.m_Owner, owner)) continue;
				if (methodName != null && c.m_MethodName != methodName) continue;
				c.m_Done = true;
				s_Coroutines.Remove(c);
			}
		}

		// ---------------------------------------------------------------- invoke
		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			s_Invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_Invokes.RemoveAll(e => ReferenceEquals(e.owner, owner) && (method == null || e.method == method));
		}
		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return s_Invokes.Exists(e => ReferenceEquals(e.owner, owner) && (method == null || e.method == method));
		}
		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (!s_Invokes.Contains(e)) continue;
				if (e.owner.m_Destroyed) { s_Invokes.Remove(e); continue; }
				if (Time.time < e.at - 1e-5f) continue;
				if (e.repeat >= 0f) e.at += Mathf.Max(e.repeat, FrameTime); else s_Invokes.Remove(e);
				MethodInfo m = Messages.FindMethod(e.owner.GetType(), e.method, null, false);
				if (m == null) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
				else Invoke(e.owner, m, null);
			}
		}

		// ---------------------------------------------------------------- levels
		internal static AsyncOperation QueueLoad(string name, bool additive, bool async)
		{
			AsyncOperation op = async ? new AsyncOperation() : null;
			s_Loads.Add(new PendingLoad { name = name, additive = additive, op = op, frames = async ? 2 : 0 });
			return op;
		}

		static void RunLoads()
		{
			foreach (PendingLoad l in s_Loads.ToArray())
			{
				// An async load here completes on the second end-of-frame pass after it is queued,
				// and reports a fixed progress of 0.5 before that. Unity's progress follows the
				// real loading work instead.
				if (l.op != null && --l.frames > 0) { l.op.m_Progress = 0.5f; continue; }
				s_Loads.Remove(l);
				DoLoad(l.name, l.additive);
				if (l.op != null) { l.op.m_Progress = 1f; l.op.m_IsDone = true; }
			}
		}

		static void DoLoad(string name, bool additive)
		{
			Action build;
			if (name == null || !s_Scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (!additive)
			{
				foreach (GameObject go in s_Objects.ToArray())
					if (!go.m_Destroyed && go.transform.parent == null && !go.m_DontDestroy) DestroyNow(go);
			}
			int index = s_SceneOrder.FindIndex(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
			Application.s_IsLoadingLevel = true;
			try
			{
				BeginDefer();
				try { build(); }
				catch (Exception ex) { Report(ex); }
				finally { EndDefer(); }
			}
			finally { Application.s_IsLoadingLevel = false; }
			if (!additive)
			{
				Application.s_LoadedLevelName = s_SceneOrder[index];
				Application.s_LoadedLevel = index;
				Time.s_LevelLoadTime = Time.time;
			}
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.m_Destroyed && mb.m_Awoken) Call(mb, "OnLevelWasLoaded", index);
		}
	}
}
