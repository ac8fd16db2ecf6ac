/*
 * Makes its widget blink (fades its alpha in and out) from StartANI until StopANI, which puts the
 * widget's colour back.
 */
using UnityEngine;

public class AnimateNGUI : MonoBehaviour
{
	public float speed = 2.0f;

	UIWidget widget;
	Color baseColor;
	bool playing = false;

	public void StartANI()
	{
		if (playing) return;
		widget = GetComponent<UIWidget>();
		baseColor = widget.color;
		playing = true;
	}

	public void StopANI()
	{
		if (!playing) return;
		playing = false;
		widget.color = baseColor;
	}

	void Update()
	{
		if (!playing) return;
		Color c = baseColor;
		c.a *= 0.5f + 0.5f * Mathf.Cos(Time.time * speed * Mathf.PI);
		widget.color = c;
	}
}
