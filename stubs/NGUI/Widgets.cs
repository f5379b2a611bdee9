// Stand-in for NGUI's widgets, panel, scroll view, bars and buttons: they keep the values set on them and draw nothing.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
	float _alpha = 1f;

	public virtual float alpha { get { return _alpha; } set { _alpha = value; } }
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public override float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : UIRect
{
	public Vector2 clipOffset;
}

public class UIScrollView : MonoBehaviour
{
	Vector2 dragAmount;

	public void SetDragAmount(float x, float y, bool updateScrollbars) { dragAmount = new Vector2(x, y); }
}

public class UIProgressBar : MonoBehaviour
{
	public float value = 1f;
}

public class UIScrollBar : UIProgressBar
{
}

public class UIButtonColor : MonoBehaviour
{
	public Color defaultColor = Color.white;
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	// NGUI sends OnClick to the pressed button; the host presses one with "call PATH.OnClick".
	void OnClick() { EventDelegate.Execute(onClick); }
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { if (go) go.SetActive(state); }
}
