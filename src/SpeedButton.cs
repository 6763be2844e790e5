/*
 * Buttons in one group act as radio buttons that set the current animation's speed to the number
 * in the button's name; the "0.5" button starts selected, matching the speed Animations sets.
 */
using UnityEngine;

public class SpeedButton : MonoBehaviour 
{
	public Sprite normal;
	public Sprite pressed;
	
	public SpeedButton[] others;
	public bool press;
	
	private UI2DSprite sprite;
	
	void OnEnable () 
	{
		if(!sprite)
		{
			sprite = GetComponent<UI2DSprite>();
		}
		
		if(name == "0.5")
		{
			SetPressed();
			press = true;
		}
		
		else
		{
			SetNormalSprite();
			press = false;
		}
	}
	
	void OnClick()
	{
		// Clicking the already selected button does nothing.
		if(press)
		{
			return;
		}
		
		press = true;
		// Invariant culture makes names like "0.5" parse with a dot on any locale.
		Animations.anim.animation[Animations.anim.name].speed = (float)System.Convert.ToDouble(name, System.Globalization.CultureInfo.InvariantCulture);
		SetPressed();
		
		foreach(SpeedButton other in others)
		{
			other.SetNormalSprite();
			other.press = false;
		}
	}
	
	public void SetNormalSprite()
	{
		sprite.sprite2D = normal;
	}
	
	public void SetPressed()
	{
		sprite.sprite2D = pressed;
	}
}
