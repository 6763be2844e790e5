/*
 * Opens the slides at the index parsed from this object's integer name.
 */
using UnityEngine;

public class SlideButton : MonoBehaviour 
{
	public Menu menu;

	void OnClick()
	{		
		menu.Open_Slides(System.Convert.ToInt32(name));
	}
}
