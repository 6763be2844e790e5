using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: the tests stay in this one class, so that none run at once.
public class JobTests
{
	Menu menu;
	/// <summary>
	/// Screen shape over edithor shape: (1280/720)/(800/480) ≈ 1.778/1.667 ≈ 1.0667, so one panel
	/// width of 800 shows as x ≈ -853.3.
	/// </summary>
	float scale = 1280f / 720 / (800f / 480);

	public JobTests()
	{
		// The handlers are static and outlive a test instance, so without this a handler left by
		// an earlier test could fire in this one.
		PlayerPrefs.DeleteAll();
		GoogleIABManager.purchaseSucceededEvent = null;
		GoogleIABManager.purchaseFailedEvent = null;
		menu = Scene.Load();
	}

	static void Run(float seconds)
	{
		for(float t = Time.time + seconds; Time.time < t; )
			Engine.Frame();
	}

	void Send(string target, string message, object value = null)
	{
		// Find sees only active objects, so a hidden target gives null and the test throws here.
		GameObject.Find(target).SendMessage(message, value);
		Run(2);
	}

	void Click(string method)
	{
		Send("Menu", method);
	}

	void Open(string animation)
	{
		Click("AnimationMenu");
		Click(animation);
	}

	float X { get { return menu.transform.localPosition.x; } }
	AnimationState State { get { return Animations.anim.animation[Animations.anim.name]; } }
	string Playing { get { return menu.audio.isPlaying ? menu.audio.clip.name : "off"; } }

	string Shown()
	{
		GameObject[] panels = { menu.mainMenu, menu.howWorks, menu.slides, menu.slides_Show, menu.animationMenu, menu.animation_Show };
		return string.Join(" ", panels.Where(p => p.active).Select(p => p.name));
	}

	[Fact]
	public void StartScalesAndHidesBoughtPriceTags()
	{
		PlayerPrefs.SetInt("Animation_3", 1);
		// The pref is set before reloading so the scene starts with Animation_3 already bought.
		menu = Scene.Load();
		Assert.Equal(scale, Scaler.scale, 0.0001);
		Click("AnimationMenu");
		Assert.NotNull(GameObject.Find("Animation_2_Price"));
		Assert.Null(GameObject.Find("Animation_3_Price"));
	}

	[Theory]
	[InlineData("HowWorks", "BackFromHowWorks")]
	[InlineData("Slides", "BackFromSlides")]
	[InlineData("AnimationMenu", "BackFromAnimationMenu")]
	public void MenuSlidesToAPanelAndBack(string panel, string back)
	{
		Click(panel);
		Assert.Equal(-800 * scale, X, 0.5);
		Assert.Equal(panel, Shown());
		Click(back);
		Assert.Equal(0, X, 0.5);
		Assert.Equal("MainMenu", Shown());
	}

	[Fact]
	public void SlideButtonOpensItsSlide()
	{
		Click("Slides");
		Send("3", "OnClick");
		Assert.Equal(-1600 * scale, X, 0.5);
		Assert.Equal(0.05419199 * 2, menu.scrollBar.value, 0.0001);
		Click("BackFromSlides_Show");
		Assert.Equal(0.012 * scale, menu.scrollBar.value, 0.0001);
		Assert.False(menu.slideScroll.enabled);
		Assert.Equal("Slides", Shown());
	}

	[Fact]
	public void SlideBeepsTurnsRedWhileHeldAndLogsTheMouse()
	{
		Click("Slides");
		Send("1", "OnClick");
		GameObject slide = GameObject.Find("Slide2");
		SpriteRenderer renderer = slide.GetComponent<SpriteRenderer>();
		Color white = renderer.color;
		slide.SendMessage("OnClick");
		Assert.Equal("beep", Playing);
		slide.SendMessage("OnPress", true);
		// Red appears between 0.4 and 0.6 seconds of holding: still white after 0.4, red after
		// 0.6.
		Run(0.4f);
		Assert.Equal(white, renderer.color);
		Run(0.2f);
		Assert.Equal(Color.red, renderer.color);
		slide.SendMessage("OnPress", false);
		Assert.Equal(white, renderer.color);
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		slide.SendMessage("OnMouseOver");
		Assert.Equal("Over Slide2", log.ToString().Trim());
	}

	[Fact]
	public void FreeAnimationPlaysWithMusicAtHalfSpeed()
	{
		Open("Animation_1");
		Assert.Equal("music", Playing);
		Assert.True(menu.audio.loop);
		Assert.Equal("Animation_Show", Shown());
		Assert.Equal(new[] { true, false, false }, menu.animation_Show.GetComponent<Animations>().animations.Select(a => a.active));
		// Open's two seconds at half speed give time 0.5 × 2 = 1.
		Assert.Equal(1, State.time, 0.05);
	}

	[Theory]
	[InlineData("Animation_2", null)]
	[InlineData("Animation_3", "Item Already Owned")]
	public void PaidAnimationOpensOnlyOnceSold(string name, string failure)
	{
		Open(name);
		// A plain failure leaves AnimationMenu shown; only the sale or the owned message below
		// opens the animation.
		GoogleIABManager.purchaseFailedEvent("Network error");
		Assert.Equal("AnimationMenu", Shown());
		if(failure == null)
			GoogleIABManager.purchaseSucceededEvent(new GooglePurchase { productId = "com.syretia." + name.ToLower() });
		else
			GoogleIABManager.purchaseFailedEvent(failure);
		// The shown animation object drops the underscore: Animation_2 becomes Animation2, as
		// named in Scene.
		Assert.Equal(name.Replace("_", ""), Animations.anim.name);
		Click("BackFromAnimationsShow");
		// Once sold, the price tag stays hidden after returning, and a second click opens the
		// animation without buying.
		Assert.Null(GameObject.Find(name + "_Price"));
		Click(name);
		Assert.Equal("Animation_Show", Shown());
	}

	[Fact]
	public void HeldAnimationPlaysOnFromThatTime()
	{
		Open("Animation_1");
		float time = State.time;
		Send("Animation_Show", "OnPress", true);
		Assert.True(menu.animation_Show.GetComponent<AudioSource>().isPlaying);
		Assert.False(Animations.anim.animation.isPlaying);
		Send("Animation_Show", "OnPress", false);
		// Held time does not count: two seconds held, then two released at speed 0.5, add only 1.
		Assert.Equal(time + 1, State.time, 0.05);
	}

	[Fact]
	public void SpeedButtonSetsTheSpeedUnlessPressed()
	{
		Open("Animation_1");
		Func<string> sprites = () => string.Join(" ", new[] { "0.5", "1", "2" }.Select(n => GameObject.Find(n).GetComponent<UI2DSprite>().sprite2D.name));
		Assert.Equal("pressed normal normal", sprites());
		Send("2", "OnClick");
		Assert.Equal(2, State.speed);
		Assert.Equal("normal normal pressed", sprites());
		// German culture writes decimals with a comma; the 0.5 button must still set 0.5.
		System.Globalization.CultureInfo.CurrentCulture = new("de");
		Send("0.5", "OnClick");
		Assert.Equal(0.5, State.speed);
		// Clicking the already pressed button changes nothing: the speed set by hand to 1 stays 1.
		State.speed = 1;
		Send("0.5", "OnClick");
		Assert.Equal(1, State.speed);
	}

	[Fact]
	public void ControlTogglesTheMusic()
	{
		Open("Animation_1");
		Click("Control");
		Assert.Equal("off", Playing);
		Click("Control");
		Assert.Equal("music", Playing);
	}

	[Fact]
	public void BackFromAnimationStopsTheAudio()
	{
		Open("Animation_1");
		Click("BackFromAnimationsShow");
		Assert.Equal("off", Playing);
		Assert.Equal(-800 * scale, X, 0.5);
		Assert.Equal("AnimationMenu", Shown());
	}

	[Fact]
	public void EscapeQuitsFromTheMainMenuOnly()
	{
		Click("HowWorks");
		Engine.Press(KeyCode.Escape);
		// Input holds Escape for one frame only, and from HowWorks it must not quit.
		Run(0.1f);
		Click("BackFromHowWorks");
		Assert.False(Engine.quit);
		Engine.Press(KeyCode.Escape);
		Run(0.1f);
		Assert.True(Engine.quit);
	}

	[Theory]
	[InlineData("plain", 1280, "1 1 106.67 100")]
	[InlineData("background", 1280, "1.067 1 106.67 100")]
	[InlineData("both", 1280, "1.067 1.067 106.67 100")]
	[InlineData("button", 1280, "1 1 100 100")]
	[InlineData("panelProblem", 960, "1 1 64 80")]
	public void ScalerScalesByTheScreensShape(string mode, int width, string scaled)
	{
		Engine.Reset();
		Screen.width = width;
		GameObject g = new GameObject("Widget");
		UI2DSprite widget = g.AddComponent<UI2DSprite>();
		widget.width = 100;
		Scaler scaler = g.AddComponent<Scaler>();
		scaler.edithorWidth = 800;
		scaler.edithorHeight = 480;
		// When Scaler has no public field of that name, ?. skips the set and the scaler keeps its
		// defaults.
		typeof(Scaler).GetField(mode)?.SetValue(scaler, true);
		g.transform.localPosition = new Vector3(100, 50);
		Engine.Load();
		Transform t = g.transform;
		// For width 960 the ratio is (960/720)/(800/480) = 0.8, and the 100-pixel widget is
		// expected at width 80.
		Assert.Equal(scaled, $"{t.localScale.x:0.###} {t.localScale.y:0.###} {t.localPosition.x:0.##} {widget.width}");
	}
}
