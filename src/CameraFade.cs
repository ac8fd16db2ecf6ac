/*
 * A full-screen fade on the camera: alpha 1 is black, 0 clear, and it moves toward its target over the
 * time given. The static methods act on the main camera's fade.
 */
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	public float fadeOutTime = 1.0f;
	public float alpha = 0.0f;
	float target = 0.0f;
	float speed = 0.0f;
	float delay = 0.0f;

	static CameraFade Main()
	{
		return Camera.main.GetComponent<CameraFade>();
	}

	public static void FadeInMain(float t, float delay = 0.0f)
	{
		Main().StartFade(1.0f, 0.0f, t, delay);
	}

	public static void FadeOutMain(float t)
	{
		CameraFade fade = Main();
		fade.StartFade(fade.alpha, 1.0f, t, 0.0f);
	}

	public static void InstantReset()
	{
		Main().StartFade(0.0f, 0.0f, 0.0f, 0.0f);
	}

	public void FadeOut()
	{
		StartFade(alpha, 1.0f, fadeOutTime, 0.0f);
	}

	void StartFade(float from, float to, float t, float wait)
	{
		alpha = (t <= 0.0f && wait <= 0.0f) ? to : from;
		target = to;
		speed = (t > 0.0f) ? 1.0f / t : float.MaxValue;
		delay = wait;
	}

	void Update()
	{
		delay -= Time.deltaTime;
		if (delay <= 0.0f)
			alpha = Mathf.MoveTowards(alpha, target, speed * Time.deltaTime);
	}
}
