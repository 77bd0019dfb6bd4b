/*
 * Drives the tower-defence game from its main menu through story and survival levels, with one
 * test per feature followed by the rules those features rest on. Each test starts fresh from a
 * saved progress value, waits with Play.Wait and clicks objects by name. It then checks the screen
 * text, the loaded scene and shared singletons: DataManager for resources, score and stars,
 * DataStorage for creep life and town lives, and LevelManager for waves and UI. Many tests write
 * those singletons or static counters directly to set up a case, and set Time.timeScale to 3 to
 * run the game faster.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 8–21 (story and survival levels), each from the main menu, then a few of the rules they rest on.
/// The console is watched (ConsoleWatch).</summary>
public class LevelTests : ConsoleWatch
{
	/// <summary>From the main menu: story level b (saved progress unlocks it), until its HUD is in.</summary>
	static void Story(int b)
	{
		// Play.Save(b) is the saved progress that makes level b selectable; the three waits let
		// the menu, the story screen and the level load finish before the next click, and the
		// check stops the test here if the level never opened.
		Play.Fresh("0_main_menu", Play.Save(b));
		Play.Wait(1.5f);
		Play.Click("btnStory");
		Play.Wait(1f);
		Play.Click("btn_level_" + b);
		Play.Wait(1.8f);
		Assert.Equal("1_story", Application.loadedLevelName);
	}

	static bool Shown(string name) { return Play.Find(name)?.activeInHierarchy == true; }

	static SUIRoot Root { get { return LevelManager.Instance.suiRootRef; } }

	/// <summary>
	/// Inactive objects are skipped, so only creeps in play count; the query runs again on every
	/// read.
	/// </summary>
	static IEnumerable<TDCreep> Creeps { get { return Host.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<TDCreep>()).Where(c => c != null); } }

	/// <summary>
	/// Throws if no active creep exists, so callers must wait until a wave is out.
	/// </summary>
	static TDCreep Creep { get { return Creeps.First(); } }

	/// <summary>
	/// Single throws unless exactly one active object tagged Tower has a TDTower, so tests that use
	/// it build one tower only.
	/// </summary>
	static TDTower Tower { get { return Host.Objects.Select(g => g.GetComponent<TDTower>()).Single(t => t != null && t.gameObject.tag == "Tower" && t.gameObject.activeInHierarchy); } }

	static void Stock(int gold, int rock, int wood)
	{
		DataManager.Instance.Gold = gold;
		DataManager.Instance.Rock = rock;
		DataManager.Instance.Wood = wood;
	}

	static void Build(string cell, string tower)
	{
		// The first tower click only selects the tower and shows its cost, and the second one
		// builds; the waits let the bar appear and the build start.
		Play.Click(cell);
		Play.Wait(0.3f);
		Play.Click(tower);
		Play.Click(tower);
		Play.Wait(0.3f);
	}

	// ---- One test per job ----

	[Fact]
	public void StoryLevelStartsWithItsStockCostsLivesBannerAndWaves()
	{
		Story(5);
		string screen = Play.Look();
		// Contains checks substrings of the whole screen, so "180" and "360" would also pass on
		// "1800" and "3600" alone; the first three are the starting gold, rock and wood, and 720,
		// 1800 and 3600 are the level's cost.
		foreach (string text in new[] { "180", "360", "660", "720", "1800", "3600", "25/25", "Level 5", "menu_pause" }) Assert.Contains(text, screen);
		Assert.Equal("0", Root.livesWavesRef.txtWaves.Text);
		Assert.NotNull(GameObject.Find("platform_04(Clone)"));
		Assert.Equal(2, Host.Objects.Count(g => g.name == "cave(Clone)"));
		Play.Wait(1f);
		Assert.Equal("1", Root.livesWavesRef.txtWaves.Text);
	}

	[Fact]
	public void TutorialLeadsTheFirstTowerOntoTheArrowCellThenStartsTheWave()
	{
		Story(1);
		Assert.Contains(Messages.Instance.tutsTxts[0], Play.Look());
		Assert.False(Shown("townHall"));
		Play.Click("btnTutorial");
		Play.Click("btnTutorial");
		Play.Wait(0.6f);
		string screen = Play.Look();
		Assert.Contains(Messages.Instance.tutsTxts[2], screen);
		// At this step only cell_31 is on screen, not its neighbour cell_30, and the bar that
		// follows offers no ice tower.
		Assert.Contains("cell_31", screen);
		Assert.DoesNotContain("cell_30", screen);
		Assert.True(GameObject.FindWithTag("Arrow").activeSelf);
		Play.Click("cell_31");
		Play.Wait(0.3f);
		Assert.DoesNotContain("tower_Ice", Play.Look());
		Play.Click("tower_Arrow");
		Play.Click("tower_Arrow");
		Play.Wait(0.6f);
		Assert.Contains(Messages.Instance.tutsTxts[3], Play.Look());
		// The first wave waits for the tower: the count is 0 right after building and 1 within 0.8
		// s more.
		Assert.Equal(0, TDWave.waveCount);
		Play.Wait(0.8f);
		Assert.Equal(1, TDWave.waveCount);
		// After the first wave and a collection, the looping waves wait for a tower: a building's click is none.
		Time.timeScale = 3;
		Play.Wait(20f);
		Play.Click("btnTutorial");
		Play.Wait(0.6f);
		Play.Click("townHall");
		Play.Wait(1f);
		Play.Click("btnTutorial");
		Play.Wait(1f);
		Play.Click("btnTutorial");
		Play.Wait(1f);
		Play.Click("stoneMine");
		Play.Wait(1f);
		Assert.False(LevelManager.Instance.wavesRef.Loop);
		// Tower_Arrow is the built tower; tower_Arrow, in lower case, is the bar's button.
		Play.Click("Tower_Arrow");
		Assert.True(LevelManager.Instance.wavesRef.Loop);
	}

	[Fact]
	public void WavesComeEveryIntervalAndWalkAPathWithTougherCreeps()
	{
		Story(5);
		Time.timeScale = 3;
		Play.Wait(0.5f);
		Assert.Equal("1", Root.livesWavesRef.txtWaves.Text);
		float life1 = DataStorage.Instance.LifeCreep;
		Play.Wait(3f);
		TDCreep creep = Creep;
		Assert.True(creep.transform.position.z < 31, "the creep walks down its path");
		// The counter is read 9.1 and 9.8 waited seconds after the level opened (0.5 + 3 + 5.6,
		// then 0.7 more), so the next wave must come between them; the first wave brought ten
		// creeps.
		Play.Wait(5.6f);
		Assert.Equal("1", Root.livesWavesRef.txtWaves.Text);
		Assert.Equal(10, TDCreep.creepCount);
		Play.Wait(0.7f);
		Assert.Equal("2", Root.livesWavesRef.txtWaves.Text);
		Assert.True(DataStorage.Instance.LifeCreep > life1);
	}

	[Fact]
	public void CreepsAtTheDoorTakeLivesUntilDefeatThenQuitToTheMenu()
	{
		Story(5);
		// With two lives, defeat comes quickly: the first creep at the door leaves 1/25 and the
		// next leaves 0.
		DataStorage.Instance.CurrentLevel.townLife.current = 2;
		Time.timeScale = 3;
		Play.Wait(11.8f);
		Assert.Contains("1/25", Play.Look());
		Play.Wait(1.5f);
		string screen = Play.Look();
		Assert.Equal(0, DataStorage.Instance.CurrentLevel.townLife.current);
		// Creeps at the door take lives but are not kills: no score, no reward.
		Assert.Contains("Score 0", screen);
		Assert.Equal(180, DataManager.Instance.Gold);
		Assert.False(LevelManager.Instance.wavesRef.ExistWave);
		Play.Click("defeat_quit");
		Play.Wait(0.5f);
		Assert.Equal("0_main_menu", Application.loadedLevelName);
	}

	[Fact]
	public void AFreeCellRaisesTheTowerBarAndASecondClickBuilds()
	{
		Story(5);
		Play.Click("cell_31");
		Play.Wait(0.3f);
		string bar = Play.Look();
		foreach (string t in new[] { "Arrow", "Ice", "Water", "Fire", "Air", "Sige" }) Assert.Contains("tower_" + t, bar);
		Play.Click("tower_Arrow");
		Play.Wait(0.3f);
		// The first click only shows the cost of 80 gold; the second spends it (180 − 80 = 100)
		// and marks the cell as taken while the build bar runs.
		Assert.Equal("80", Root.needsInfoRef.gold.Text);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Tower"));
		Play.Click("tower_Arrow");
		Assert.Equal(100, DataManager.Instance.Gold);
		Assert.False(Play.Find("cell_31").GetComponent<TDCell>().IsEmpty);
		Assert.True(Tower.buildTimeBar.ShowBar);
		Play.Wait(7.1f);
		Assert.True(Tower.Enable);
		Assert.Contains("Tower_Arrow", Play.Look());
	}

	[Fact]
	public void EachTowerFiresItsProjectileIceSlowsAndKillsPayOneThreeFive()
	{
		Story(5);
		LevelManager.Instance.creepTypes = new[] { TDCreep.Type.Enigma };
		Stock(700, 1700, 3500);
		DataStorage.Instance.LifeCreep = 100; // tough creeps walk into every tower's range
		string[] towers = { "Ice", "Air", "Water", "Fire", "Arrow", "Sige" };
		string[] cells = { "cell_33", "cell_43", "cell_32", "cell_42", "cell_31", "cell_41" };
		for (int i = 0; i < 6; i++) Build(cells[i], "tower_" + towers[i]);
		// These are taken after all six towers are built, so later changes are what the kills
		// brought in.
		int gold = DataManager.Instance.Gold, rock = DataManager.Instance.Rock, wood = DataManager.Instance.Wood;
		Time.timeScale = 3;
		bool slowed = false;
		int bombHits = 0;
		Dictionary<TDCreep, float> before = new Dictionary<TDCreep, float>();
		// There are 390 frames of Player.FrameStep each; before holds each live creep's life from
		// the previous frame, so a drop of 12 is one frame's damage.
		for (int i = 0; i < 390; i++)
		{
			Play.Wait(Player.FrameStep);
			List<TDCreep> creeps = Creeps.Where(c => c.isAlive).ToList();
			slowed |= creeps.Any(c => c.creep.speed < 1);
			// Only the Sige tower's bomb deals 12: one impact hits every creep around it in the same frame.
			bombHits = Math.Max(bombHits, creeps.Count(c => before.ContainsKey(c) && before[c] - c.life == 12));
			before = creeps.ToDictionary(c => c, c => c.life);
		}
		Assert.True(slowed);
		Assert.True(bombHits > 1, "a bomb hits more than one creep");
		foreach (string shot in new[] { "arrow", "rocket", "fireBall", "bomb", "splash" }) Assert.Contains(Host.Objects, g => g.name == shot + "(Clone)");
		int kills = DataManager.Instance.Score;
		// Only the towers' kills score; creeps at the door take lives only.
		Assert.True(kills > 25 - DataStorage.Instance.CurrentLevel.townLife.current, "the towers killed creeps");
		// Each kill pays exactly 1 gold and 3 rock, and 5 to 6 wood; with 10 kills, wood must rise
		// by 50 to 60.
		Assert.Equal(gold + kills, DataManager.Instance.Gold);
		Assert.Equal(rock + 3 * kills, DataManager.Instance.Rock);
		Assert.InRange(DataManager.Instance.Wood - wood, 5 * kills, 6 * kills);
	}

	[Fact]
	public void TowerPanelShowsStatsUpgradesDemolishesAndCloses()
	{
		Story(5);
		Build("cell_31", "tower_Arrow");
		Time.timeScale = 3;
		Play.Wait(2.4f);
		Play.Click("Tower_Arrow");
		Play.Wait(0.2f);
		Assert.True(Tower.ShowRange);
		string panel = Play.Look();
		// 225 is the range before the upgrade (248 after it); -128 is the gold the upgrade takes,
		// as 300 becomes 172 below.
		foreach (string text in new[] { "Arrow tower", "225", "-128", "-320", "-640", "+32", "+80", "+160" }) Assert.Contains(text, panel);
		Play.Click("info_close");
		Play.Wait(0.2f);
		Assert.False(Root.towerInfoRef.Active);
		Play.Click("Tower_Arrow");
		Assert.False(Tower.ShowRange); // reselecting the selected tower deselects it
		Stock(300, 600, 1000);
		Play.Click("info_upgrade");
		Assert.Equal(172, DataManager.Instance.Gold);
		Play.Wait(2.5f);
		Assert.Equal(8, Tower.tower.skill.damage.current);
		Assert.Equal(248, Tower.tower.skill.range.current);
		Assert.Equal(1, Tower.UpgradeLevel);
		Play.Click("info_destroy");
		// Demolishing pays back 51 gold at once; the tower and the cell clear only after the 2.5 s
		// wait.
		Assert.Equal(172 + 51, DataManager.Instance.Gold);
		Play.Wait(2.5f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Tower"));
		Assert.True(Play.Find("cell_31").GetComponent<TDCell>().IsEmpty);
	}

	[Fact]
	public void TownBuildingsGatherOverAHundredSecondsAndAClickCollects()
	{
		Story(5);
		Time.timeScale = 3;
		Play.Wait(3.33f);
		int gold = DataManager.Instance.Gold, rock = DataManager.Instance.Rock, wood = DataManager.Instance.Wood;
		foreach (string b in new[] { "townHall", "stoneMine", "lumberMill" }) Play.Click(b);
		Play.Wait(0.7f);
		// Each range is about a tenth of the 200, 500 and 1000 yields the workshop lists; for
		// example, gold gains 18 to 24 of 200.
		Assert.InRange(DataManager.Instance.Gold - gold, 18, 24);
		Assert.InRange(DataManager.Instance.Rock - rock, 45, 60);
		Assert.InRange(DataManager.Instance.Wood - wood, 90, 120);
	}

	[Fact]
	public void WorkshopShowsYieldsAndUpgradesABuildingWhenAffordable()
	{
		Story(5);
		Play.Click("workshop");
		Play.Wait(0.4f);
		string panel = Play.Look();
		foreach (string text in new[] { "Workshop", "200 +20", "500 +50", "1000 +100", "220" }) Assert.Contains(text, panel);
		Play.Click("shop_rock");
		// Selecting the stone mine shows its upgrade cost of 550 gold, more than the 180 in stock,
		// so the upgrade click is refused with a message that is gone after 3.3 s.
		Assert.Equal("550", Root.workshopRef.upgradeRef.txtGold.Text);
		Play.Click("shop_upgrade");
		Play.Wait(0.3f);
		Assert.Contains(Messages.Instance.msg_NOT_ENOUGHT_RESOURCES, Play.Look());
		Play.Wait(3.3f);
		Assert.False(Root.messagesRef.Active);
		Stock(600, 600, 1000);
		Play.Click("shop_upgrade");
		// 600 − 550 = 50 and 1000 − 550 = 450: the upgrade takes 550 of each resource, and the
		// mine's yield grows from 500 to 550.
		Assert.Equal(new[] { 50, 50, 450 }, new[] { DataManager.Instance.Gold, DataManager.Instance.Rock, DataManager.Instance.Wood });
		Assert.True(LevelManager.Instance.townBaseRef.StoneMine.IsUpgrading);
		Assert.Equal(550, LevelManager.Instance.townBaseRef.StoneMine.building.amountOfResource);
		// One upgrade only: once it is done and the button is back, a click spends nothing.
		Play.Wait(11.5f);
		Stock(600, 600, 1000);
		Play.Click("shop_upgrade");
		Assert.Equal(new[] { 600, 600, 1000 }, new[] { DataManager.Instance.Gold, DataManager.Instance.Rock, DataManager.Instance.Wood });
		Assert.Equal(1, LevelManager.Instance.townBaseRef.StoneMine.UpgradeLevel);
		Play.Click("shop_rock");
		Assert.False(Root.workshopRef.upgradeRef.btnUpgrade.Enable);
	}

	[Fact]
	public void ReachingTheCostTurnsTheAdvanceButtonOnAndOpensTheWinner()
	{
		Story(5);
		Stock(720, 1800, 600);
		Assert.False(Root.advanceRef.btnAdvance.Enable);
		Assert.False(Root.winnerRef.Active);
		// No frame passes between this write and the checks, so the button and the winner must
		// respond as soon as the resource changes.
		DataManager.Instance.Wood = 3600;
		Assert.True(Root.advanceRef.btnAdvance.Enable);
		Assert.True(Root.winnerRef.Active);
		Play.Click("btnAdvance");
		Play.Wait(0.3f);
		Assert.True(Root.advanceRef.panelRef.Active);
		Assert.Equal(Messages.Instance.ingame_BTN_NEXT_LEVEL, Root.advanceRef.panelRef.txtTitle.Text);
		Assert.Equal("3600", Root.advanceRef.panelRef.txtWood.Text);
		Play.Click("btnNextLevel");
		Assert.True(Root.winnerRef.Active);
	}

	[Theory]
	[InlineData("btnNext", "1_story", 6, "topBastion=6\nseason=0\nlevel=1\nlevelStars=00003000000000000000\n")]
	[InlineData("btnReplay", "1_story", 5, "topBastion=6\nseason=0\nlevel=0\nlevelStars=00003000000000000000\n")]
	[InlineData("btnQuit", "0_main_menu", 5, null)]
	public void WinnerGivesStarsByLifeThenNextReplayOrQuit(string button, string scene, int bastion, string saved)
	{
		Story(5);
		Stock(720, 1800, 3600);
		Time.timeScale = 3;
		Play.Wait(2.4f);
		Assert.All(Root.winnerRef.stars, s => Assert.Equal("star_on", s.sprite.name));
		Assert.Equal('3', DataManager.Instance.LevelStars[4]);
		Play.Click(button);
		Play.Wait(0.4f);
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(bastion, DataManager.Instance.Bastion);
		if (saved != null) Assert.Equal(saved, Play.SaveFile);
	}

	[Theory]
	[InlineData("btnReplay", "1_story")]
	[InlineData("btnQuit", "0_main_menu")]
	public void VictoryOnTheLastLevelUnlocksSurvival(string button, string scene)
	{
		Story(20);
		// This is three and a half times level 5's cost (720, 1800, 3600), enough to win level 20
		// outright.
		Stock(2520, 6300, 12600);
		Play.Wait(0.8f);
		Assert.True(Root.victoryRef.Active);
		Assert.Contains(Messages.Instance.msg_SURVIVAL_UNLOCKED, Play.Look());
		// Winning level 20 raises topBastion to 21, the progress that Play.Save(21) gives the
		// survival test.
		Assert.Equal("topBastion=21\nseason=0\nlevel=0\nlevelStars=00000000000000000003\n", Play.SaveFile);
		Play.Click(button);
		Play.Wait(1.1f);
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void MenuSpeedsPausesResumesAndQuitsSaving()
	{
		Story(5);
		Play.Click("menu_speed");
		Assert.Equal(3f, Time.timeScale);
		Play.Click("menu_speed");
		Assert.Equal(1f, Time.timeScale);
		Play.Wait(1.5f);
		Play.Click("menu_pause");
		Play.Wait(0.5f);
		string paused = Play.Look();
		Assert.DoesNotContain("menu_quit", paused);
		Assert.DoesNotContain("25/25", paused);
		Assert.Equal(0f, GameObject.Find("music").audio.volume);
		Vector3 at = Creep.transform.position;
		Play.Wait(2f);
		Assert.True(Vector3.Distance(at, Creep.transform.position) < 0.001f);
		Play.Click("menu_pause");
		Play.Wait(0.4f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("25/25", Play.Look());
		// Resumed before the pause took hold: the game still runs.
		Play.Click("menu_pause");
		Play.Wait(0.1f);
		Play.Click("menu_pause");
		Play.Wait(0.4f);
		Assert.Equal(1f, Time.timeScale);
		File.Delete(System.IO.Path.Combine(Application.persistentDataPath, "settings"));
		Play.Click("menu_quit");
		Play.Wait(1.1f);
		Assert.Equal("0_main_menu", Application.loadedLevelName);
		// Quitting saves progress: topBastion=5 is level 5's own value, since it is not raised
		// without a win.
		Assert.Contains("topBastion=5", Play.SaveFile);
	}

	[Fact]
	public void SurvivalLoopsWavesAtOnceWithGrowingLifeAndDefeatReplaysIt()
	{
		Play.Fresh("0_main_menu", Play.Save(21));
		Play.Wait(1.5f);
		Play.Click("btnSurvival");
		Play.Wait(2.2f);
		Assert.Equal("2_survival", Application.loadedLevelName);
		// Survival starts with its own stock of 120, 300 and 600, and a first wave already out
		// with creep life 15.
		Assert.Equal(new[] { 120, 300, 600 }, new[] { DataManager.Instance.Gold, DataManager.Instance.Rock, DataManager.Instance.Wood });
		Assert.DoesNotContain("Next level:", Play.Look());
		Assert.True(Shown("townHall"));
		Assert.Equal(1, TDWave.waveCount);
		Assert.Equal(15f, DataStorage.Instance.LifeCreep);
		// With one life left, the first creep to reach the door ends the run.
		DataStorage.Instance.CurrentLevel.townLife.current = 1;
		Time.timeScale = 3;
		Play.Wait(12.5f);
		Assert.True(Root.losserRef.Active);
		Play.Click("defeat_replay");
		Play.Wait(0.5f);
		Assert.Equal("2_survival", Application.loadedLevelName);
	}

	// ---- Rules the jobs rest on ----

	[Fact]
	public void EveryFifthWaveIsOneBossOfDoubleSizeAndLifeThatCostsFiveLives()
	{
		Story(5);
		// The next wave is the fifth.
		TDWave.waveCount = 4;
		Time.timeScale = 3;
		Play.Wait(3f);
		TDCreep boss = Creep;
		Assert.Equal(DataStorage.MobType.Boss, boss.mobType);
		Assert.Equal(2f, boss.transform.localScale.x);
		Assert.Equal(2 * DataStorage.Instance.LifeCreep, boss.life);
		Assert.Equal(1, TDCreep.creepCount);
		Play.Wait(10f);
		// 25 − 20 = 5 lives are lost to the one boss.
		Assert.Equal(20, DataStorage.Instance.CurrentLevel.townLife.current);
	}

	[Theory]
	[InlineData(24, '3')]
	[InlineData(12, '2')]
	[InlineData(6, '1')]
	[InlineData(5, '0')]
	public void StarsFollowTheTownLifeLeft(int life, char stars)
	{
		Story(5);
		// Lives are set before the resources, so the win is judged at this town life.
		DataStorage.Instance.CurrentLevel.townLife.current = life;
		Stock(720, 1800, 3600);
		Play.Wait(0.6f);
		Assert.Equal(stars, DataManager.Instance.LevelStars[4]);
	}

	[Fact]
	public void AnUnaffordableTowerMarksTheShortResourcesRedAndBuildsNothing()
	{
		Story(5);
		Play.Click("cell_31");
		Play.Wait(0.3f);
		Play.Click("tower_Sige");
		Play.Click("tower_Sige");
		// Sige costs 180 gold, 450 rock and 900 wood; against a stock of 180, 360 and 660, only
		// the gold is enough, so only rock and wood are shown in red.
		Assert.Equal("180", Root.needsInfoRef.gold.Text);
		string[] screen = Play.Lines();
		Assert.DoesNotContain("180 (red)", screen);
		Assert.Contains("450 (red)", screen);
		Assert.Contains("900 (red)", screen);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Tower"));
		Assert.Equal(new[] { 180, 360, 660 }, new[] { DataManager.Instance.Gold, DataManager.Instance.Rock, DataManager.Instance.Wood });
		Assert.True(Play.Find("cell_31").GetComponent<TDCell>().IsEmpty);
	}

	[Fact]
	public void TheFlameTowerSparesFireCreeps()
	{
		Story(5);
		LevelManager.Instance.creepTypes = new[] { TDCreep.Type.Fire };
		Build("cell_31", "tower_Fire");
		Time.timeScale = 3;
		Play.Wait(14f);
		Assert.True(Tower.Enable);
		// No fireball ever left the Fire pool, so the flame tower never fired at fire creeps.
		Assert.Equal(0, LevelManager.Instance.poolAmmoRef.transform.FindChild("Fire").childCount);
		Assert.True(DataStorage.Instance.CurrentLevel.townLife.current < 25, "fire creeps walked past it");
	}
}
