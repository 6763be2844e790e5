// Stand-in for the NGUI widget kit: only the widgets' members that the scripts and the start use.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width;
	public int height;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

public class UIScrollBar : MonoBehaviour
{
	float position;

	public float value
	{
		get { return position; }
		set { position = Math.Clamp(value, 0, 1); }
	}
}
