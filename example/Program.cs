// The start: loads the scene, plays input lines (see README) and prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;

Menu menu = Scene.Load();
string line = "";
// line starts empty, so the first pass only runs frames and prints the starting screen; the loop
// ends when input runs out (ReadLine gives null) or the app quits.
while(line != null && !Engine.quit)
{
	// The two padding spaces make words[1] and words[2] always exist: "key Escape" splits to key,
	// Escape and two empty words, and a one-word line gets empty strings for both.
	string[] words = (line + "  ").Split(' ');
	if(words[0] == "key")
		Engine.Press(Enum.Parse<KeyCode>(words[1]));
	else if(line != "")
		GameObject.Find(words[0])?.SendMessage(words[1], words[2]);
	for(float end = Time.time + 2; Time.time < end && !Engine.quit; )
		Engine.Frame();
	GameObject[] shown = { menu.mainMenu, menu.howWorks, menu.slides, menu.slides_Show, menu.animationMenu, menu.animation_Show,
		menu.animation_2_Price.gameObject, menu.animation_3_Price.gameObject };
	Console.WriteLine(Engine.quit ? "quit" : "shown: " + string.Join(" ", shown.Where(g => g.active).Select(g => g.name))
		+ " | x: " + menu.transform.localPosition.x.ToString("0.0") + " | audio: " + (menu.audio.isPlaying ? menu.audio.clip.name : "off")
		+ " | scroll: " + menu.scrollBar.value.ToString("0.000") + " | red:" + string.Concat(new[] { "Slide1", "Slide2", "Slide3" }.Select(GameObject.Find)
		.Where(s => s && s.GetComponent<SpriteRenderer>().color.Equals(Color.red)).Select(s => " " + s.name)));
	GameObject anim = Animations.anim;
	if(menu.animation_Show.active)
		Console.WriteLine(anim.name + " speed " + anim.animation[anim.name].speed + " time " + anim.animation[anim.name].time.ToString("0.00")
			+ (anim.animation.isPlaying ? " playing" : " held") + " | pressed: " + new[] { "0.5", "1", "2" }.Select(GameObject.Find)
			.First(b => b.GetComponent<UI2DSprite>().sprite2D == b.GetComponent<SpeedButton>().pressed).name);
	line = Console.ReadLine();
}
