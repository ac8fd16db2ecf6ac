// Stand-in for NGUI's input side (UICamera, UIDragObject, UIDragCamera, UISlider). There is no touch
// screen: the host stands for it by calling UICamera.Click (a tap) or UICamera.Drag (a swipe), which send
// what UICamera would send.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always, BasedOnDelta }

	public class MouseOrTouch
	{
		public Vector2 delta;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	/// <summary>The touch whose events are being sent (null between events).</summary>
	public static MouseOrTouch currentTouch;

	/// <summary>Presses, releases and clicks the object, as a tap on it would.</summary>
	public static void Click(GameObject go)
	{
		MouseOrTouch previous = currentTouch;
		currentTouch = new MouseOrTouch();
		try
		{
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
		finally { currentTouch = previous; }
	}

	/// <summary>Presses the object, drags it by delta screen pixels and releases it, as a swipe on it would.</summary>
	public static void Drag(GameObject go, Vector2 delta)
	{
		MouseOrTouch previous = currentTouch;
		currentTouch = new MouseOrTouch { delta = delta };
		try
		{
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		}
		finally { currentTouch = previous; }
	}
}

public class UIDragObject : MonoBehaviour
{
	public enum DragEffect { None, Momentum, MomentumAndSpring }
}

public class UIDragCamera : MonoBehaviour
{
	public Vector3 scrollMin;
}

public class UISlider : MonoBehaviour
{
	const float Length = 200f; // screen pixels of a drag from 0 to 1
	[SerializeField] protected float rawValue = 1f;

	/// <summary>Would redraw the slider at rawValue; nothing is drawn.</summary>
	protected void Start() { }

	void OnDrag(Vector2 delta) { UpdateDrag(); }

	protected virtual void UpdateDrag()
	{
		if (UICamera.currentTouch != null) rawValue = Mathf.Clamp01(rawValue + UICamera.currentTouch.delta.x / Length);
	}
}
