// The engine's copy behind Object.Instantiate: copies a GameObject tree and its components; scripts get
// their serialized fields (public or [SerializeField]), references into the copied tree point into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal sealed class Cloner
	{
		readonly Dictionary<Object, Object> m_Map = new Dictionary<Object, Object>(ReferenceEq.Instance);

		sealed class ReferenceEq : IEqualityComparer<Object>
		{
			public static readonly ReferenceEq Instance = new ReferenceEq();
			public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Object o) { return RuntimeHelpers.GetHashCode(o); }
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (source == null)
			{
				// Objects that are neither GameObjects nor Components get every field copied,
				// non-serialized ones included; Unity's Instantiate copies only serialized data.
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				new Cloner().CopyFields(original, copy, true);
				copy.name = original.name;
				return copy;
			}
			Cloner cloner = new Cloner();
			Engine.BeginDefer();
			GameObject root;
			try
			{
				List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
				root = cloner.CloneTree(source, null, pairs);
				root.name = source.name + "(Clone)";
				foreach (KeyValuePair<Component, Component> p in pairs) p.Value.CopyFrom(p.Key, cloner);
				root.transform.position = position ?? source.transform.position;
				root.transform.rotation = rotation ?? source.transform.rotation;
				root.transform.localScale = source.transform.localScale;
			}
			finally { Engine.EndDefer(); }
			return original is GameObject ? root : cloner.m_Map[original];
		}

		GameObject CloneTree(GameObject src, Transform parent, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.name, false);
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.m_Active = src.m_Active;
			m_Map[src] = dst;
			m_Map[src.transform] = dst.transform;
			if (parent != null) dst.transform.SetParent(parent, false);
			dst.transform.CopyFrom(src.transform, this);
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component copy = Engine.CreateComponent(dst, c.GetType());
				m_Map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in src.transform.m_Children)
				if (!child.m_Destroyed) CloneTree(child.gameObject, dst.transform, pairs);
			return dst;
		}

		/// <summary>Copies the fields declared below the engine's base classes; all of them, or only those Unity serializes.</summary>
		internal void CopyFields(object src, object dst, bool all)
		{
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!all && !Serialized(f)) continue;
					f.SetValue(dst, Copy(f.GetValue(src), all));
				}
			}
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) return false;
			if (!f.IsPublic && f.GetCustomAttribute(typeof(SerializeField)) == null) return false;
			return SerializableType(f.FieldType);
		}

		static bool SerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return SerializableType(t.GetElementType());
			// Element types are checked recursively, so nested arrays and lists count as
			// serializable here, though Unity does not serialize them.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
			if (t.IsValueType) return t.Namespace == "UnityEngine" || t.IsSerializable;
			return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IDictionary).IsAssignableFrom(t);
		}

		object Copy(object value, bool all)
		{
			// A null field stays null in the copy; Unity's serializer gives a null field of a
			// serializable class a new instance.
			if (value == null) return null;
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return m_Map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || t.IsValueType || value is string) return value;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), all), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) list.Add(Copy(item, all));
				return list;
			}
			if (t.IsSerializable && !(value is Delegate) && !(value is IDictionary))
			{
				object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
				for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
					foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (all || (!f.IsNotSerialized && SerializableType(f.FieldType))) f.SetValue(copy, Copy(f.GetValue(value), all));
				return copy;
			}
			return all ? value : null;
		}
	}
}
