// Stand-in for UnityEngine.GameObject with Unity 3.x active semantics: `active` sets this object only,
// SetActiveRecursively the whole tree; each change fires Awake/OnEnable/OnDisable on its behaviours.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_Active = true;
		internal bool m_DontDestroy;
		internal bool m_IsAsset;
		internal bool m_Pending;
		internal int m_SceneSerial;
		Transform m_Transform;

		/// <summary>
		/// This stub accepts any string as a tag, while Unity rejects tags that are not defined in
		/// its tag settings.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_IsAsset = Engine.s_BuildingAsset > 0;
			m_Transform = new Transform();
			Attach(m_Transform);
			Engine.Register(this);
			foreach (Type t in components) AddComponent(t);
		}
		// Used by the cloner: no components yet, transform added by it.
		internal GameObject(string name, bool isAsset)
		{
			this.name = name;
			m_IsAsset = isAsset;
			m_Transform = new Transform();
			Attach(m_Transform);
			Engine.Register(this);
		}

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }

		public bool active
		{
			get { return m_Active; }
			set
			{
				if (m_Active == value) return;
				m_Active = value;
				Engine.ActiveChanged(this);
			}
		}
		public bool activeSelf { get { return m_Active; } }
		/// <summary>
		/// This stub returns only this object's own flag, unlike Unity, where activeInHierarchy is
		/// false whenever any parent is inactive.
		/// </summary>
		public bool activeInHierarchy { get { return m_Active; } }
		public void SetActive(bool value) { active = value; }
		// The whole tree takes the state first, then each object that changed hears of it (parents first),
		// so a script that hides some of its children in OnEnable keeps them hidden.
		public void SetActiveRecursively(bool state)
		{
			List<GameObject> changed = new List<GameObject>();
			SetTree(state, changed);
			foreach (GameObject go in changed) if (go.m_Active == state) Engine.ActiveChanged(go);
		}
		void SetTree(bool state, List<GameObject> changed)
		{
			if (m_Active != state) { m_Active = state; changed.Add(this); }
			foreach (Transform child in transform.m_Children) child.gameObject.SetTree(state, changed);
		}

		public bool CompareTag(string t) { return tag == t; }

		// ---- components
		public Component AddComponent(Type type)
		{
			if (type == typeof(Collider)) type = typeof(BoxCollider);
			Component c = Engine.CreateComponent(this, type);
			foreach (RequireComponent req in (RequireComponent[])type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (t != null && GetComponent(t) == null) AddComponent(t);
			Engine.ComponentAdded(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			Type t = Engine.FindType(type);
			return t == null ? null : GetComponent(t);
		}
		public Component[] GetComponents(Type type)
		{
			List<Component> list = new List<Component>();
			foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) list.Add(c);
			return list.ToArray();
		}
		public T[] GetComponents<T>() where T : Component { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)c); }

		public Component GetComponentInChildren(Type type)
		{
			if (!m_Active) return null;
			Component c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform child in transform.ChildrenSnapshot())
			{
				c = child.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> list = new List<Component>();
			CollectInChildren(type, includeInactive, list);
			return list.ToArray();
		}
		void CollectInChildren(Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !m_Active) return;
			list.AddRange(GetComponents(type));
			foreach (Transform child in transform.ChildrenSnapshot()) child.gameObject.CollectInChildren(type, includeInactive, list);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)c);
		}
		public T GetComponentInParent<T>() where T : Component
		{
			// This stub walks up the parents without checking whether each object is active,
			// unlike Unity, which by default returns only components on active GameObjects.
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return null;
		}

		// ---- Unity 3 shortcuts
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		// ---- messages
		public void SendMessage(string methodName) { Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Messages.Send(this, methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(this, methodName, value, true, options); }
		public void BroadcastMessage(string methodName) { Messages.Broadcast(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { Messages.Broadcast(this, methodName, parameter, true, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Messages.Broadcast(this, methodName, null, false, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { Messages.Broadcast(this, methodName, parameter, true, options); }
		public void SendMessageUpwards(string methodName) { Messages.Upwards(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value) { Messages.Upwards(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { Messages.Upwards(this, methodName, null, false, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { Messages.Upwards(this, methodName, value, true, options); }

		// ---- finding (active scene objects only)
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject go in Engine.SceneObjects())
				{
					if (go.transform.parent != null || go.name != parts[0]) continue;
					Transform t = go.transform.Find(parts[1]);
					if (t != null && t.gameObject.m_Active) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in Engine.SceneObjects()) if (go.m_Active && go.name == name) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.SceneObjects()) if (go.m_Active && go.tag == tag) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.SceneObjects()) if (go.m_Active && go.tag == tag) list.Add(go);
			return list.ToArray();
		}
	}
}
