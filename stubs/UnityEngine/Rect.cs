// Stand-in for UnityEngine.Rect: plain math, computed for real.
using System;

namespace UnityEngine
{
	public struct Rect
	{
		float m_X;
		float m_Y;
		float m_Width;
		float m_Height;

		public Rect(float x, float y, float width, float height)
		{
			m_X = x;
			m_Y = y;
			m_Width = width;
			m_Height = height;
		}

		public float x { get { return m_X; } set { m_X = value; } }
		public float y { get { return m_Y; } set { m_Y = value; } }
		public float width { get { return m_Width; } set { m_Width = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }

		// Setting a min edge keeps the opposite edge fixed; setting a max edge changes the size.
		public float xMin
		{
			get { return m_X; }
			set { float oldMax = xMax; m_X = value; m_Width = oldMax - m_X; }
		}

		public float yMin
		{
			get { return m_Y; }
			set { float oldMax = yMax; m_Y = value; m_Height = oldMax - m_Y; }
		}

		public float xMax
		{
			get { return m_X + m_Width; }
			set { m_Width = value - m_X; }
		}

		public float yMax
		{
			get { return m_Y + m_Height; }
			set { m_Height = value - m_Y; }
		}

		public Vector2 center
		{
			get { return new Vector2(m_X + m_Width / 2f, m_Y + m_Height / 2f); }
			set { m_X = value.x - m_Width / 2f; m_Y = value.y - m_Height / 2f; }
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public bool Contains(Vector3 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public override string ToString()
		{
			return "(x:" + Vector3.Fmt(m_X, "F2") + ", y:" + Vector3.Fmt(m_Y, "F2") + ", width:" + Vector3.Fmt(m_Width, "F2") + ", height:" + Vector3.Fmt(m_Height, "F2") + ")";
		}
	}
}
