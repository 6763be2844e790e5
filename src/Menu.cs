/*
 * Navigates the menu by sliding this object horizontally so a different child panel sits in view,
 * activating the incoming panel before the slide and hiding the old one after it. Each navigation
 * method stops running coroutines and starts Move with the panels and the x offset to reach.
 * Animations 2 and 3 are gated by saved PlayerPrefs flags; if the flag is unset, a billing
 * purchase starts, and success or an "Already Owned" failure sets the flag and calls the same
 * method again. It also sets the static indices read by Animations and SlideScroll.
 */
using UnityEngine;
using System.Collections;

public class Menu : MonoBehaviour 
{
	public GameObject mainMenu;
	public GameObject howWorks;
	public GameObject slides;
	public GameObject slides_Show;
	public GameObject animationMenu;
	public GameObject animation_Show;
	
	private Animator anim;
	public int moveLeft;
	public int moveRight;
	public float smoothTime;
	public float maxTime;

	public UIScrollBar scrollBar;
	public SlideScroll slideScroll;

	private AudioController audioController;
	
	private bool pressedAnimation_3;
	private bool pressedAnimation_2;
	
	public UI2DSprite animation_2_Price;
	public UI2DSprite animation_3_Price;

	private string public_key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	/// <summary>
	/// Billing is initialised in Awake so it is ready before Start queries the inventory.
	/// </summary>
	void Awake()
	{
		string licenseKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

		GoogleIAB.init(licenseKey);
	}
	
	void Start () 
	{
		audioController = GetComponent<AudioController>();
		
		// The default of -1 stands for no saved purchase; only a stored 1 hides the price badge.
		if(PlayerPrefs.GetInt("Animation_2", -1) == 1)
		{
			animation_2_Price.gameObject.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("Animation_3", -1) == 1)
		{
			animation_3_Price.gameObject.SetActive(false);
		}
		
		string[] skus = { "com.syretia.animation_2", "com.syretia.animation_3" };
		GoogleIAB.queryInventory( skus );
	}
	
	void Update()
	{
		// The back key quits only while the main menu is active; other screens ignore it.
		if(mainMenu.active)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				Application.Quit();
			}
		}
	}
	
	public void HowWorks()
	{
		StopAllCoroutines();
		StartCoroutine(Move(false, mainMenu, howWorks));
	}
	
	public void Open_Slides(int index)
	{
		StopAllCoroutines();
		// Show pages sit at -1600 scaled, one step further left than the submenus at -800.
		StartCoroutine(Move(false, slides, slides_Show, 0, -1600));
		// Enabling slideScroll runs its OnEnable only if it was disabled, and that OnEnable reads
		// this index.
		SlideScroll.index = index;
		slideScroll.enabled = true;
	}
	
	public void Slides()
	{
		StopAllCoroutines();
		StartCoroutine(Move(false, mainMenu, slides));
	}
	
	public void AnimationMenu()
	{
		StopAllCoroutines();
		StartCoroutine(Move(false, mainMenu, animationMenu));
	}
	
	public void Animation_1()
	{
		audioController.Music();
		
		// StartCoroutine runs Move up to its first yield at once, activating animation_Show and so
		// running Animations.OnEnable, so the index must be set before this call.
		Animations.index = 0;
		StopAllCoroutines();
		StartCoroutine(Move(false, animationMenu, animation_Show, 0, -1600));
	}
	
	public void Animation_2()
	{
		if(PlayerPrefs.GetInt("Animation_2") == 1)
		{
			audioController.Music();
			
			Animations.index = 1;
			StopAllCoroutines();
			StartCoroutine(Move(false, animationMenu, animation_Show, 0, -1600));
		}
			
		else
		{
			// The flag tells the failure handler which item an "Already Owned" reply belongs to.
			pressedAnimation_2 = true;
			GoogleIAB.purchaseProduct("com.syretia.animation_2");
			
			GoogleIABManager.purchaseSucceededEvent += GoogleIABManager_purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent += GoogleIABManager_purchaseFailedEvent;
		}			
	}
	
	/// <summary>
	/// Records ownership, hides the price and calls the opener again, which now takes the owned
	/// branch and shows the animation.
	/// </summary>
	void GoogleIABManager_purchaseSucceededEvent (GooglePurchase purchase)
	{
		switch (purchase.productId)
		{
			case "com.syretia.animation_2":
			{
				PlayerPrefs.SetInt("Animation_2", 1);
				animation_2_Price.gameObject.SetActive(false);
				Animation_2();
				
				break;
			}
			case "com.syretia.animation_3":
			{
				PlayerPrefs.SetInt("Animation_3", 1);
				animation_3_Price.gameObject.SetActive(false);
				Animation_3();
				
				break;
			}
			
			default:
			{
				break;
			}
		}
	}
	
	public void Animation_3()
	{
		if(PlayerPrefs.GetInt("Animation_3") == 1)
		{
			Animations.index = 2;
			
			audioController.Music();

			StopAllCoroutines();
			StartCoroutine(Move(false, animationMenu, animation_Show, 0, -1600));
		}
			
		else
		{
			pressedAnimation_3 = true;
			GoogleIAB.purchaseProduct("com.syretia.animation_3");
			
			GoogleIABManager.purchaseSucceededEvent += GoogleIABManager_purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent += GoogleIABManager_purchaseFailedEvent;
		}
	}
	
	void GoogleIABManager_purchaseFailedEvent (string obj)
	{
		// Animation 3 is checked before 2, and each flag is cleared once it has been used.
		if(obj.Contains("Already Owned"))
		{
			if(pressedAnimation_3)
			{
				PlayerPrefs.SetInt("Animation_3", 1);
				pressedAnimation_3 = false;
				animation_3_Price.gameObject.SetActive(false);
				new WaitForSeconds(0.1f);
				Animation_3();
			}

			else if(pressedAnimation_2)
			{
				PlayerPrefs.SetInt("Animation_2", 1);
				pressedAnimation_2 = false;
				animation_2_Price.gameObject.SetActive(false);
				new WaitForSeconds(0.1f);
				Animation_2();
			}
		}
	}

	public void BackFromAnimationsShow()
	{
		// audio is the same source AudioController plays music on, as both belong to this object,
		// so leaving the show stops the music.
		audio.Stop();
		
		StopAllCoroutines();
		StartCoroutine(Move(true, animation_Show, animationMenu, -800, -800));
	}

	public void BackFromHowWorks()
	{
		StopAllCoroutines();
		StartCoroutine(Move(true, howWorks, mainMenu));
	}
	
	public void BackFromSlides()
	{
		StopAllCoroutines();
		StartCoroutine(Move(true, slides, mainMenu));
	}
	
	public void BackFromSlides_Show()
	{
		// SlideScroll adds to the scroll value on each enable, so it is reset here to a base value
		// scaled like the panels before the viewer is disabled.
		scrollBar.value = 0.012f * Scaler.scale;
		StopAllCoroutines();
		StartCoroutine(Move(true, slides_Show, slides, -800, -800));
		slideScroll.enabled = false;
	}
	
	public void BackFromAnimationMenu()
	{
		StopAllCoroutines();
		StartCoroutine(Move(true, animationMenu, mainMenu));
	}
	
	IEnumerator HideAfter(GameObject whatToHide, float seconds)
	{
		yield return new WaitForSeconds(seconds);
		
		whatToHide.SetActive(false);
	}
	
	/// <summary>
	/// The target x is rightValue when moving right, otherwise leftValue, times Scaler.scale; with
	/// scale 1.2 and the default -800 the target is -960.
	/// </summary>
	IEnumerator Move(bool right, GameObject whatToHide, GameObject whatToShow, float rightValue = 0, float leftValue = -800)
	{
		// Activating first keeps the incoming panel visible for the whole slide.
		if(whatToShow)
		{
			whatToShow.SetActive(true);
		}
		
		Vector3 to = new Vector3(right ? (rightValue * Scaler.scale) : (leftValue * Scaler.scale), 0, 0);
		
		float t = Time.time;
		Vector3 velocity = Vector3.zero;
        
		while (Vector3.Distance(transform.localPosition, to) > 0.25)
		{
			// The step time is a fixed 90/4000 = 0.0225 s per frame rather than Time.deltaTime, so
			// the slide advances per frame whatever the frame time; maxSpeed 100000 leaves the
			// speed practically uncapped.
			transform.localPosition = Vector3.SmoothDamp(transform.localPosition, to, ref velocity, smoothTime, 100000, 90f/4000);
            yield return null;
		}
		
		// The old panel is hidden only after the position is within 0.25 units of the target.
		if(whatToHide)
		{
			whatToHide.SetActive(false);
		}
	}
}
