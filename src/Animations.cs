/*
 * Shows one of the first three animation objects, chosen by the static index the menu sets before
 * enabling this, at half speed, and publishes it through the static anim field so speed buttons
 * can change its rate.
 */
using UnityEngine;

public class Animations : MonoBehaviour 
{
	public GameObject[] animations;
	public static int index;
	
	public static GameObject anim;

	private float time;

	void OnEnable () 
	{
		// Only the first three entries are toggled, so index must be 0 to 2 for any animation to
		// be activated.
		for(int i = 0; i < 3; i++)
		{
			if(i == index)
			{
				animations[i].SetActive(true);
			}
			
			else
			{
				animations[i].SetActive(false);
			}
		}
		
		anim = animations[index];
		anim.animation[anim.name].speed = 0.5f;
	}
	
	void OnPress(bool isPressed)
	{
		if(isPressed)
		{
			audio.Play();
			// Stop rewinds the clip, so its time is saved on press and restored on release to
			// resume from the same point.
			time = animations[index].animation[animations[index].name].time;
			animations[index].animation.Stop();
		}
		
		else
		{
			animations[index].animation[animations[index].name].time = time;
			animations[index].animation.Play();
		}
	}
}
