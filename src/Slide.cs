using UnityEngine;

public class Slide : MonoBehaviour 
{
	public SpriteRenderer spriteRenderer;
	private Color color;

	public AudioController audioController;

	private float time;
	private bool hover;
	
	void Start () 
	{
		color = spriteRenderer.color;
	}
	
	void Update () 
	{
		if(hover && Time.time - time > 0.5f)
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
	
	void OnPress(bool isOver)
	{
		if(isOver)
		{
			time = Time.time;
			hover = true;
		}
		
		else
		{
			hover = false;
			time = 0;
			spriteRenderer.color = color;
		}
	}
}
