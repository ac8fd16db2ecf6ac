// Stand-in for the NGUI widgets (UIWidget, UISprite, UILabel, UIPanel, UIAtlas): they keep the state the
// game sets and reads back; nothing is drawn, so the layout calls do nothing. A disabled UIPanel stands
// for a hidden window (its object stays active).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;

	public virtual void MakePixelPerfect() { }
	public void MarkAsChanged() { }
	public virtual void OnUpdate() { }
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIPanel : MonoBehaviour
{
	public bool depthPass;
}

public class UIAtlas : MonoBehaviour { }
