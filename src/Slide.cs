/*
 * Beeps on click and tints the sprite red while it is held longer than half a second, restoring
 * the original colour on release.
 */
using UnityEngine;

public class Slide : MonoBehaviour 
{
	public SpriteRenderer spriteRenderer;
	private Color color;

	public AudioController audioController;

	private float time;
	private bool held;
	
	void Start () 
	{
		// The starting colour is kept so release can restore it.
		color = spriteRenderer.color;
	}
	
	void Update () 
	{
		if(held && Time.time - time > 0.5f)
		{
			spriteRenderer.color = Color.red;
		}
	}
	
	void OnClick()
	{
		audioController.Beep();
	}
	
	void OnMouseOver()
	{
		Debug.Log("Over " + name);
	}
	
	void OnPress(bool isPressed)
	{
		if(isPressed)
		{
			time = Time.time;
			held = true;
		}
		
		else
		{
			held = false;
			time = 0;
			spriteRenderer.color = color;
		}
	}
}
