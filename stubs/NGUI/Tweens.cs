// Stand-in for NGUI's animation helpers (IgnoreTimeScale, UITweener, TweenColor, TweenPosition,
// SpringPosition): enabling a tween plays it; it moves its value over its duration with Time.deltaTime,
// then disables itself and sends callWhenFinished to its eventReceiver. The spring eases toward its target.
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
	float mTime;

	void OnEnable() { mTime = Time.realtimeSinceStartup; }

	/// <summary>Real seconds since the last call (or since the script was enabled).</summary>
	protected float UpdateRealTimeDelta()
	{
		float now = Time.realtimeSinceStartup, delta = Mathf.Max(0f, now - mTime);
		mTime = now;
		return delta;
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float mFactor;
	int mDirection = 1;

	/// <summary>Plays forward (from -> to) or backward from where the tween stands.</summary>
	public void Play(bool forward)
	{
		mDirection = forward ? 1 : -1;
		enabled = true;
	}

	void Update()
	{
		mFactor = duration > 0f ? Mathf.Clamp01(mFactor + mDirection * Time.deltaTime / duration) : (mDirection > 0 ? 1f : 0f);
		Sample(mFactor);
		if (mFactor != (mDirection > 0 ? 1f : 0f)) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	protected abstract void Sample(float factor);
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;

	protected override void Sample(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.color = Color.Lerp(from, to, factor);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class SpringPosition : IgnoreTimeScale
{
	public Vector3 target;
	public float strength = 10f;
	public bool worldSpace, ignoreTimeScale;

	/// <summary>Starts (or retargets) the spring on the object.</summary>
	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null) sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		float real = UpdateRealTimeDelta(), delta = ignoreTimeScale ? real : Time.deltaTime;
		Vector3 now = worldSpace ? transform.position : transform.localPosition;
		Vector3 next = (now - target).sqrMagnitude < 1e-6f ? target : NGUIMath.SpringLerp(now, target, strength, delta);
		if (worldSpace) transform.position = next; else transform.localPosition = next;
		if (next == target) enabled = false;
	}
}
