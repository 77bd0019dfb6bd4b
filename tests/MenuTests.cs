/*
 * Drives the main menu scene through a scripted host: each test starts the game with `Play.Fresh`,
 * optionally seeded with a save made by `Play.Save`, and advances game time with `Play.Wait`. The
 * screen is read back as text through `Play.Look` and `Play.Lines`, and state is read through
 * `DataManager`, `Messages`, `FadeScreen` and `Application.loadedLevelName`. The waits matter,
 * because the menu texts only appear after the intro has played and scene changes happen only
 * after a fade.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Per-level star counts, one digit per level; the assertions in the level-select test read the
	/// 2 as two stars on level 1, the 1 as one star on level 2 and the 0 as none on level 3.
	/// </summary>
	const string Stars = "21000000000000000000";

	[Fact]
	public void MenuOpensWithItsTextsAndCreatesTheSaveFile()
	{
		Play.Fresh();
		Play.Wait(0.3f);
		// At 0.3 s the menu texts are not yet drawn, and by 1.5 s they are.
		Assert.DoesNotContain("Story", Play.Look());
		Play.Wait(1.2f);
		string[] screen = Play.Lines();
		foreach (string text in new[] { "Story", "Survival", "Help", "Quit" }) Assert.Contains(text, screen);
		// The last line starting with "clickable" lists the buttons that currently take clicks.
		Assert.Contains("btnSound", screen.Last(l => l.StartsWith("clickable")));
		Assert.True(Play.Find("title").activeSelf);
		// With no save present, the menu writes the defaults: bastion 1 and twenty zero star
		// digits.
		Assert.Equal("topBastion=1\nseason=0\nlevel=0\nlevelStars=00000000000000000000\n", Play.SaveFile);
	}

	[Fact]
	public void SavedProgressIsReadOnLaterStarts()
	{
		Play.Fresh("0_main_menu", Play.Save(3, Stars));
		Play.Wait(1.5f);
		Assert.Equal(3, DataManager.Instance.TopBastion);
		Assert.Equal(Stars, DataManager.Instance.LevelStars);
		// A save with a value it cannot read is kept, not overwritten with defaults.
		string broken = Play.Save(3, Stars).Replace("level=0", "level=");
		Play.Fresh("0_main_menu", broken);
		Play.Wait(1.5f);
		// The save file must still match the broken text byte for byte after a full start.
		Assert.Equal(broken, Play.SaveFile);
	}

	[Fact]
	public void SoundButtonTogglesTheVolumeOfTaggedSources()
	{
		Play.Fresh();
		Play.Wait(1.5f);
		Play.Click("btnSound");
		// The first click sets the stored volume and the music source to zero and swaps the icon
		// to sound_mute; the second click restores volume 1 and sound_loud.
		Assert.Equal(0f, DataManager.Instance.VolumeMobile);
		Assert.Equal(0f, Play.Find("music").GetComponent<AudioSource>().volume);
		Assert.Contains("sound: sound_mute", Play.Lines());
		Play.Click("btnSound");
		Assert.Equal(1f, Play.Find("music").GetComponent<AudioSource>().volume);
		Assert.Contains("sound: sound_loud", Play.Lines());
	}

	[Fact]
	public void HelpShowsTheTowersAndBackReturnsToTheMainPanel()
	{
		Play.Fresh();
		Play.Wait(1.5f);
		Play.Click("btnHelp");
		Play.Wait(1f);
		string help = Play.Look();
		// Only the first word of each message text is matched against the help screen.
		Assert.Contains(Messages.Instance.ingame_SIGE_TOWER_DESCRIPTION.Split(' ')[0], help);
		Assert.Contains(Messages.Instance.msg_BTN_LEVEL_DESCRIPTION.Split(' ')[0], help);
		Assert.DoesNotContain("btnStory", help);
		Play.Click("btnBack");
		Play.Wait(1f);
		Assert.Contains("btnStory", Play.Look());
		Assert.False(Play.Find("help").activeSelf);
		Assert.True(Play.Find("title").activeSelf);
	}

	[Fact]
	public void LevelSelectUnlocksUpToTopBastionAndShowsStars()
	{
		Play.Fresh("0_main_menu", Play.Save(3, Stars));
		Play.Wait(1.5f);
		Play.Click("btnStory");
		Play.Wait(1f);
		string[] screen = Play.Lines();
		string clickable = screen.Last(l => l.StartsWith("clickable"));
		Assert.Contains("btn_level_3", clickable);
		// A top bastion of 3 makes levels 1 to 3 clickable, and level 4 is neither clickable nor
		// drawn with stars.
		Assert.DoesNotContain("btn_level_4", clickable);
		Assert.Contains("btn_level_1: star_on star_on star_off", screen);
		Assert.Contains("btn_level_2: star_on star_off star_off", screen);
		Assert.Contains("btn_level_3: star_off star_off star_off", screen);
		Assert.DoesNotContain(screen, l => l.StartsWith("btn_level_4"));
	}

	[Fact]
	public void LevelButtonFadesThenLoadsTheStoryAtThatBastion()
	{
		Play.Fresh("0_main_menu", Play.Save(3, Stars));
		Play.Wait(1.5f);
		Play.Click("btnStory");
		Play.Wait(1f);
		Play.Click("btn_level_2");
		Play.Wait(0.5f);
		// At 0.5 s the fade is still running and the menu scene is still loaded; by 1.1 s the
		// story scene has loaded with bastion 2 chosen.
		Assert.True(FadeScreen.Instance.IsFading);
		Assert.Equal("0_main_menu", Application.loadedLevelName);
		Play.Wait(0.6f);
		Assert.Equal("1_story", Application.loadedLevelName);
		Assert.Equal(2, DataManager.Instance.Bastion);
	}

	[Fact]
	public void SurvivalIsLockedUntilTheStoryIsDone()
	{
		Play.Fresh();
		Play.Wait(1.5f);
		Play.Click("btnSurvival");
		Play.Wait(0.5f);
		// Without a finished story, the notice appears and is gone again within 3.5 s, while the
		// scene stays on the menu.
		Assert.Contains(Messages.Instance.msg_SURVIVAL_EXCEPTION, Play.Look());
		Play.Wait(3f);
		Assert.DoesNotContain(Messages.Instance.msg_SURVIVAL_EXCEPTION, Play.Look());
		Assert.Equal("0_main_menu", Application.loadedLevelName);

		// A save with top bastion 21 is past all 20 story levels, so Survival loads within 1.1 s.
		Play.Fresh("0_main_menu", Play.Save(21));
		Play.Wait(1.5f);
		Play.Click("btnSurvival");
		Play.Wait(1.1f);
		Assert.Equal("2_survival", Application.loadedLevelName);
	}

	[Fact]
	public void QuitFadesThenEndsTheProgram()
	{
		Play.Fresh();
		Play.Wait(1.5f);
		Play.Click("btnQuit");
		Play.Wait(0.5f);
		// Quitting waits for the fade: no quit is requested at 0.5 s, and one is by 1.1 s.
		Assert.False(Host.QuitRequested);
		Play.Wait(0.6f);
		Assert.True(Host.QuitRequested);
	}
}
