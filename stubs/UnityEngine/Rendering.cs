// Stand-ins for Unity's rendering types: nothing is drawn, they keep the state the scripts set and read
// back (renderers and their materials, textures, meshes, line renderers, particles).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Always returns a new Shader with the given name, so a name that no shader has still
		/// gives an object here, while Unity returns null.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public int width = 1;
		public int height = 1;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Mesh : Object { }
	public class Font : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureScale = Vector2.one;
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name; shader = source.shader; mainTexture = source.mainTexture; mainTextureScale = source.mainTextureScale;
			foreach (KeyValuePair<string, Color> c in source.m_Colors) m_Colors[c.Key] = c.Value;
			foreach (KeyValuePair<string, Vector2> o in source.m_Offsets) m_Offsets[o.Key] = o.Value;
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public void SetColor(string propertyName, Color color) { m_Colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return m_Colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { m_Offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 o; return m_Offsets.TryGetValue(propertyName, out o) ? o : Vector2.zero; }
	}

	public class Renderer : Component
	{
		Material[] m_Shared = { new Material() };
		bool m_Instanced;
		public bool enabled = true;
		public bool castShadows = true;
		public bool receiveShadows = true;

		// .material/.materials give this renderer its own copies, as Unity does; the shared ones stay as they were.
		public Material[] materials
		{
			get
			{
				if (!m_Instanced) { m_Shared = System.Array.ConvertAll(m_Shared, m => m == null ? null : new Material(m)); m_Instanced = true; }
				return m_Shared;
			}
			set { m_Shared = value; m_Instanced = true; }
		}
		public Material material
		{
			get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
			set { if (m_Shared.Length == 0) m_Shared = new Material[1]; m_Shared[0] = value; m_Instanced = true; }
		}
		public Material sharedMaterial
		{
			get { return m_Shared.Length > 0 ? m_Shared[0] : null; }
			set { if (m_Shared.Length == 0) m_Shared = new Material[1]; m_Shared[0] = value; }
		}
		public Material[] sharedMaterials { get { return m_Shared; } set { m_Shared = value; m_Instanced = false; } }
		/// <summary>
		/// Built only from the transform's position and lossy scale, while Unity gives the
		/// world-space bounds of the rendered mesh.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

		internal override void CopyFrom(Component source, Cloner cloner)
		{
			Renderer r = (Renderer)source;
			m_Shared = (Material[])r.m_Shared.Clone();
			m_Instanced = false;
			enabled = r.enabled;
			CopyOwn(r, cloner);
		}
		internal virtual void CopyOwn(Renderer source, Cloner cloner) { }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		internal override void CopyOwn(Renderer source, Cloner cloner) { sharedMesh = ((SkinnedMeshRenderer)source).sharedMesh; }
	}

	public class LineRenderer : Renderer
	{
		readonly List<Vector3> m_Positions = new List<Vector3>();
		public bool useWorldSpace = true;
		public float startWidth = 1f, endWidth = 1f;
		public Color startColor = Color.white, endColor = Color.white;
		public void SetVertexCount(int count)
		{
			while (m_Positions.Count < count) m_Positions.Add(Vector3.zero);
			if (m_Positions.Count > count) m_Positions.RemoveRange(count, m_Positions.Count - count);
		}
		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= m_Positions.Count) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
			m_Positions[index] = position;
		}
		public int positionCount { get { return m_Positions.Count; } }
		public Vector3 GetPosition(int index) { return m_Positions[index]; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// Starts false and only Play sets it, even when playOnAwake is left true, while Unity
		/// starts such a system playing by itself.
		/// </summary>
		bool m_Playing;
		public float startLifetime = 5f;
		public bool loop = true;
		public bool playOnAwake = true;
		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
		public void Clear() { }
		/// <summary>
		/// Emit and Clear do nothing here, while Unity adds or removes particles.
		/// </summary>
		public void Emit(int count) { }
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
