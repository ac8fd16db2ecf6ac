// The engine's message dispatch behind SendMessage, BroadcastMessage and SendMessageUpwards: the method
// is found by name on the script's runtime class (most derived first, any access), with 0 or 1 argument;
// disabled scripts receive messages too, inactive objects do not.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string, Type, bool), MethodInfo> s_Cache = new Dictionary<(Type, string, Type, bool), MethodInfo>();

		/// <summary>The receiver of a message on a script class: a one-parameter method taking the value when one is sent, else a parameterless one.</summary>
		internal static MethodInfo FindMethod(Type type, string name, object value, bool hasValue)
		{
			var key = (type, name, value == null ? null : value.GetType(), hasValue);
			MethodInfo found;
			if (s_Cache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				MethodInfo none = null, one = null;
				foreach (MethodInfo m in t.GetMethods(Flags))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0) none = m;
					else if (ps.Length == 1 && hasValue && Accepts(ps[0].ParameterType, value)) one = m;
					else if (ps.Length == 1 && !hasValue && ps[0].IsOptional) one = one ?? m;
				}
				found = one ?? none;
				if (found != null) break;
			}
			s_Cache[key] = found;
			return found;
		}

		static bool Accepts(Type p, object value)
		{
			if (value == null) return !p.IsValueType || Nullable.GetUnderlyingType(p) != null;
			return p.IsInstanceOfType(value);
		}

		static int Deliver(GameObject go, string name, object value, bool hasValue)
		{
			if (go.m_Destroyed || !go.m_Active) return 0;
			int count = 0;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed) continue;
				MethodInfo m = FindMethod(mb.GetType(), name, value, hasValue);
				if (m == null) continue;
				count++;
				object arg = value;
				if (m.GetParameters().Length == 1 && !hasValue) arg = m.GetParameters()[0].DefaultValue;
				object result = Engine.Invoke(mb, m, arg);
				if (result is System.Collections.IEnumerator) Engine.StartCoroutine(mb, (System.Collections.IEnumerator)result, name);
			}
			return count;
		}

		static void Check(int count, GameObject go, string name, SendMessageOptions options)
		{
			if (count == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}

		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			if (go.m_Destroyed || !go.m_Active) return;
			Check(Deliver(go, name, value, hasValue), go, name, options);
		}

		internal static void Broadcast(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			if (go.m_Destroyed || !go.m_Active) return;
			Check(BroadcastTree(go, name, value, hasValue), go, name, options);
		}

		static int BroadcastTree(GameObject go, string name, object value, bool hasValue)
		{
			int count = Deliver(go, name, value, hasValue);
			foreach (Transform child in go.transform.ChildrenSnapshot())
				if (!child.m_Destroyed) count += BroadcastTree(child.gameObject, name, value, hasValue);
			return count;
		}

		internal static void Upwards(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			if (go.m_Destroyed || !go.m_Active) return;
			int count = 0;
			for (Transform t = go.transform; t != null; t = t.parent) count += Deliver(t.gameObject, name, value, hasValue);
			Check(count, go, name, options);
		}
	}
}
