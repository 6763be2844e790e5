/*
 * Adapts layout to screens whose aspect ratio differs from the design size. value is screen aspect
 * over design aspect, and f is the same ratio capped at 1, so f only shrinks. Each instance writes
 * value into the static scale used by Menu, adjusts its own transform by the chosen mode and then
 * disables itself after one run.
 */
using UnityEngine;
public class Scaler : MonoBehaviour
{
	public enum WhenToScale
	{
		OnAwake,
		OnStart,
	}
	public float edithorWidth;
	public float edithorHeight;
	public bool background;
	public bool both;
	public WhenToScale whenToScale;
	
	public static float scale;
	public float f;
	public bool button;
	public bool panelProblem;
	
	void Awake()
	{
		if (whenToScale == WhenToScale.OnAwake)
			Scale();
		
	}

   void Start()
   {
      if(whenToScale == WhenToScale.OnStart)
      {
         Scale();
      }
   }

   void Scale()
   {
      // A 800x480 design (1.667) on a 4:3 screen (1.333) gives f = value = 0.8; on 16:9 (1.778), f
      // is 1 and value about 1.067.
      float gameAspect = edithorWidth / edithorHeight;
      float screenAspect = (float)Screen.width / Screen.height;
      
      if (gameAspect < screenAspect)
      {
         f = 1;
      }

      else
      {
         f = (screenAspect / gameAspect);
      }
      
      float value = (screenAspect / gameAspect);      
      scale = value;
      
      // panelProblem resizes the widget in addition to the mode below, not instead of it.
      if(panelProblem)
      {
         UIWidget wantedWidget = GetComponent<UIWidget>();
         wantedWidget.width = (int)(wantedWidget.width * f);
         wantedWidget.height = (int)(wantedWidget.height * f);
         transform.localPosition = new Vector3(transform.localPosition.x * f, transform.localPosition.y);
         enabled = false;
      }
      
      // Only the first set flag among background, both and button applies; background moves world
      // position, and with none set only local x moves.
      if(background)
      {
         transform.localScale = new Vector3(transform.localScale.x * value, transform.localScale.y, transform.localScale.z);
         transform.position = new Vector3(transform.position.x * value, transform.position.y, transform.position.z);
      }
      
      else if(both)
      {
         transform.localScale = new Vector3(transform.localScale.x * value, transform.localScale.y * value, transform.localScale.z);
         transform.localPosition = new Vector3(transform.localPosition.x * value, transform.localPosition.y);
      }
      
      else if(button)
      {
         transform.localScale = new Vector3(transform.localScale.x * f, transform.localScale.y * f, transform.localScale.z);
         transform.localPosition = new Vector3(transform.localPosition.x * f, transform.localPosition.y);
      }
      
      else
      {
         transform.localPosition = new Vector3(transform.localPosition.x * value, transform.localPosition.y, transform.localPosition.z);         
      }
      
      enabled = false;
   }
}
