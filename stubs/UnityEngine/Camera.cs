// Stand-in for UnityEngine.Camera: nothing is drawn; Camera.main is the active camera tagged MainCamera,
// and screen/world conversions use a pinhole (or orthographic) projection of the camera's transform.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = Color.black;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public float fov { get { return fieldOfView; } set { fieldOfView = value; } }
		/// <summary>
		/// Read-only here and always follows pixelRect; in Unity, aspect can be set to override the
		/// ratio.
		/// </summary>
		public float aspect { get { return pixelRect.height == 0f ? 1f : pixelRect.width / pixelRect.height; } }
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		public static float GetScreenWidth() { return Screen.width; }
		public static float GetScreenHeight() { return Screen.height; }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		// view-space offset (camera looks along +z) of a screen point at depth 1
		Vector3 ViewDirection(Vector3 screen)
		{
			Rect r = pixelRect;
			float nx = r.width == 0f ? 0f : (screen.x - r.x) / r.width * 2f - 1f;
			float ny = r.height == 0f ? 0f : (screen.y - r.y) / r.height * 2f - 1f;
			float halfH = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(nx * halfH * aspect, ny * halfH, 1f);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = ViewDirection(position);
			if (orthographic)
				return new Ray(transform.position + transform.rotation * new Vector3(v.x, v.y, nearClipPlane), transform.forward);
			return new Ray(transform.position, transform.rotation * v);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 v = ViewDirection(position);
			Vector3 local = orthographic ? new Vector3(v.x, v.y, position.z) : v * position.z;
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfH = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float depthScale = orthographic ? 1f : (Mathf.Abs(local.z) < 1e-6f ? 1e-6f : local.z);
			float nx = local.x / depthScale / (halfH * aspect), ny = local.y / depthScale / halfH;
			Rect r = pixelRect;
			return new Vector3(r.x + (nx + 1f) * 0.5f * r.width, r.y + (ny + 1f) * 0.5f * r.height, local.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
		}
	}
}
