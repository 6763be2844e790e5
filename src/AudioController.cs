/*
 * Switches the attached audio source between a one-shot beep and looping music; Control toggles
 * playback on or off.
 */
using UnityEngine;

public class AudioController : MonoBehaviour 
{
	public AudioClip beep;
	public AudioClip music;
	private bool play = true;
	
	public void Beep()
	{
		audio.Stop();
		
		audio.clip = beep;
		audio.loop = false;
		
		audio.Play();
	}
	
	public void Music()
	{
		audio.Stop();
		
		audio.clip = music;
		audio.loop = true;
		
		audio.Play();
	}
	
	public void Control()
	{
		// play starts true, so the first Control call stops the sound.
		play = play ? false : true;
		
		if(play)
		{
			audio.Play();
		}
		
		else
		{
			audio.Stop();
		}
	}
}
