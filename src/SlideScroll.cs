/*
 * On enable, advances the scroll bar one fixed step per slide past index 1, so index 3 adds two
 * steps.
 */
using UnityEngine;

public class SlideScroll : MonoBehaviour 
{
	public UIScrollBar scrollBar;
	
	public static int index = 0;

	void OnEnable()
	{
		scrollBar.value += 0.05419199f * (index - 1);
	}
	
	private enum SwipeDirection
	{
		Left,
		Right,
	}
}
