// Scene 0_main_menu: the main panel, sound toggle, level select, help, back button, title and
// the survival notice, under SUIMMRoot.
using UnityEngine;
using static SceneKit;

public static class MenuScene
{
	public static void Build()
	{
		Camera();
		GameObject music = Obj("music");
		music.tag = "Audio";
		AudioSource source = music.AddComponent<AudioSource>();
		// Plays the clip named bg_ingame, looped.
		source.clip = Clip("bg_ingame");
		source.loop = true;
		Fade(FadeScreen.Type.Out);
		Messages();

		Transform ui = Obj("UI").transform;
		// SUIMMRoot sits on the UI object itself, and every panel below is its child. Each panel
		// points back to it at once, but the root's own panel references are filled only at the
		// end.
		SUIMMRoot root = ui.gameObject.AddComponent<SUIMMRoot>();
		SpriteRenderer bg = SpriteObj("background", ui, 0, 0);

		SUIMain main = Panel<SUIMain>("main", ui, 0, 0, 400, 400);
		main.rootRef = root;
		main.btnStory = Button("btnStory", main.transform, 0, 1.2f, Button2D.Tags.Story);
		main.btnSurvival = Button("btnSurvival", main.transform, 0, 0.4f, Button2D.Tags.Survival);
		main.btnHelp = Button("btnHelp", main.transform, 0, -0.4f, Button2D.Tags.Helper);
		main.btnQuit = Button("btnQuit", main.transform, 0, -1.2f, Button2D.Tags.Quit);

		SUISound sound = Panel<SUISound>("sound", ui, 4.6f, 3.4f, 80, 80);
		sound.rootRef = root;
		sound.sMute = Sprite("sound_mute");
		sound.sLoud = Sprite("sound_loud");
		sound.button = Button("btnSound", sound.transform, 0, 0);

		SUIStoryMode story = Panel<SUIStoryMode>("storyMode", ui, 0, 0, 1000, 600);
		story.rootRef = root;
		story.btnLevels = new SUIButtonLevel[20];
		for (int i = 0; i < 20; i++)
		{
			// Five buttons a row, four rows; the name's first 10 characters are a prefix, then the number.
			Button2D btn = Button("btn_level_" + (i + 1), story.transform, -3.2f + 1.6f * (i % 5), 1.8f - 1.2f * (i / 5));
			SUIButtonLevel level = btn.gameObject.AddComponent<SUIButtonLevel>();
			level.starUnlocked = Sprite("star_on");
			level.starLocked = Sprite("star_off");
			level.stars = new SpriteRenderer[3];
			// Three stars per button at x -0.3, 0 and 0.3, just below its centre.
			for (int s = 0; s < 3; s++) level.stars[s] = SpriteObj("star" + s, btn.transform, -0.3f + 0.3f * s, -0.4f);
			story.btnLevels[i] = level;
		}

		SUIHelp help = Panel<SUIHelp>("help", ui, 0, 0, 1000, 600);
		help.rootRef = root;
		// Seven help rows from y 2.4 down to -2.4, 0.8 apart: six towers, then the level icon.
		help.towerArrow = HelpItem("helpArrow", help.transform, 2.4f);
		help.towerFlame = HelpItem("helpFlame", help.transform, 1.6f);
		help.towerIce = HelpItem("helpIce", help.transform, 0.8f);
		help.towerSige = HelpItem("helpSige", help.transform, 0f);
		help.towerWater = HelpItem("helpWater", help.transform, -0.8f);
		help.towerAir = HelpItem("helpAir", help.transform, -1.6f);
		help.levelIcon = HelpItem("helpLevel", help.transform, -2.4f);

		SUIBack back = Panel<SUIBack>("back", ui, -4.6f, 3.4f, 80, 80);
		back.rootRef = root;
		// The back panel gets the background sprite created at the start.
		back.sBg = bg;
		back.button = Button("btnBack", back.transform, 0, 0);

		SUITitle title = Panel<SUITitle>("title", ui, 0, 2.8f, 600, 150);
		SpriteObj("logo", title.transform);

		SUIMsgWin msgWin = Panel<SUIMsgWin>("msgWin", ui, 3.5f, 0, 300, 200);
		msgWin.txt = Label("txt", msgWin.transform, 0, 0);

		// The root's references are assigned here, after every panel already holds rootRef.
		root.mainRef = main;
		root.soundRef = sound;
		root.storyRef = story;
		root.helpRef = help;
		root.backRef = back;
		root.titleRef = title;
		root.msgWinRef = msgWin;
	}

	/// <summary>
	/// A help row nudged 0.5 right, with an icon 4 units left of it and one text label at its
	/// centre.
	/// </summary>
	static SUIItemHelp HelpItem(string name, Transform parent, float y)
	{
		SUIItemHelp item = Add<SUIItemHelp>(name, parent, 0.5f, y);
		SpriteObj("icon", item.transform, -4f, 0);
		item.txts = new[] { Label("txt", item.transform, 0, 0) };
		return item;
	}
}
