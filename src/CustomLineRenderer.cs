/*
 * A line through world-space vertices with widths and colours running from start to end. It keeps
 * them for drawing; a vertex index outside the count is ignored.
 */
using UnityEngine;

public class CustomLineRenderer : MonoBehaviour
{
	public Vector3[] positions = new Vector3[0];
	public float startWidth = 1.0f;
	public float endWidth = 1.0f;
	public Color startColor = Color.white;
	public Color endColor = Color.white;

	public void SetWidth(float start, float end)
	{
		startWidth = start;
		endWidth = end;
	}

	public void SetColor(Color start, Color end)
	{
		startColor = start;
		endColor = end;
	}

	public void SetVertexCount(int count)
	{
		System.Array.Resize(ref positions, count);
	}

	public void SetPosition(int index, Vector3 position)
	{
		if (index >= 0 && index < positions.Length)
		{
			positions[index] = position;
		}
	}
}
