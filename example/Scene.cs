// The app's scene as Unity would load it: its objects, their scripts and the fields it wires.
using UnityEngine;

public static class Scene
{
	public static Menu Load()
	{
		// Clearing every object and the loaded and quit flags first lets Load run again, as the
		// tests do, without leftovers from an earlier scene.
		Engine.Reset();
		Screen.width = 1280;
		// With the 800x480 edithor size below, the tests expect Scaler.scale of
		// (1280/720)/(800/480), about 1.067.
		Screen.height = 720;
		GameObject root = new GameObject("Menu");
		root.AddComponent<AudioSource>();
		AudioController audioController = root.AddComponent<AudioController>();
		audioController.beep = new AudioClip { name = "beep" };
		audioController.music = new AudioClip { name = "music" };
		Scaler scaler = root.AddComponent<Scaler>();
		scaler.edithorWidth = 800;
		scaler.edithorHeight = 480;
		Menu menu = root.AddComponent<Menu>();
		menu.smoothTime = 0.1f;
		menu.mainMenu = Make("MainMenu", root);
		menu.howWorks = Make("HowWorks", root, false);
		menu.slides = Make("Slides", root, false);
		menu.slides_Show = Make("Slides_Show", root, false);
		menu.animationMenu = Make("AnimationMenu", root, false);
		menu.animation_Show = Make("Animation_Show", root, false);
		menu.scrollBar = Make("ScrollBar", menu.slides_Show).AddComponent<UIScrollBar>();
		menu.slideScroll = menu.slides_Show.AddComponent<SlideScroll>();
		menu.slideScroll.scrollBar = menu.scrollBar;
		// The slide scroller starts disabled; the tests expect leaving Slides_Show to disable it
		// again.
		menu.slideScroll.enabled = false;
		menu.animation_2_Price = Make("Animation_2_Price", menu.animationMenu).AddComponent<UI2DSprite>();
		menu.animation_3_Price = Make("Animation_3_Price", menu.animationMenu).AddComponent<UI2DSprite>();
		menu.animation_Show.AddComponent<AudioSource>();
		Animations animations = menu.animation_Show.AddComponent<Animations>();
		animations.animations = new GameObject[3];
		SpeedButton[] buttons = new SpeedButton[3];
		string[] speeds = { "0.5", "1", "2" };
		for(int i = 0; i < 3; i++)
		{
			Make((i + 1).ToString(), menu.slides).AddComponent<SlideButton>().menu = menu;
			GameObject slide = Make("Slide" + (i + 1), menu.slides_Show);
			Slide s = slide.AddComponent<Slide>();
			s.spriteRenderer = slide.AddComponent<SpriteRenderer>();
			s.audioController = audioController;
			animations.animations[i] = Make("Animation" + (i + 1), menu.animation_Show);
			animations.animations[i].AddComponent<Animation>();
			GameObject button = Make(speeds[i], menu.animation_Show);
			button.AddComponent<UI2DSprite>();
			buttons[i] = button.AddComponent<SpeedButton>();
			buttons[i].normal = new Sprite { name = "normal" };
			buttons[i].pressed = new Sprite { name = "pressed" };
		}
		for(int i = 0; i < 3; i++)
			buttons[i].others = new[] { buttons[(i + 1) % 3], buttons[(i + 2) % 3] };
		// Loading last means Awake and OnEnable run only after every field above is wired; before
		// this, SetActive and AddComponent run no script code.
		Engine.Load();
		return menu;
	}

	static GameObject Make(string name, GameObject parent, bool active = true)
	{
		// The parent is set before SetActive so the object's active state already follows its
		// parent, e.g. a slide under the hidden Slides_Show counts as inactive.
		GameObject g = new GameObject(name) { parent = parent };
		g.SetActive(active);
		return g;
	}
}
