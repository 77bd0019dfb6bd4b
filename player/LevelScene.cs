// Scenes 1_story and 2_survival (one builder; they differ by LevelManager.gameMode): the TD_Level
// world (terrain, two paths from the caves at z 31.5 down to the town door, the town base), the
// level's managers and pools, the prefabs the scripts instantiate (twenty platforms, cave, wave,
// creeps, towers, projectiles, effects) and SUIRoot with its fourteen panels.
// Geometry: Platform.Build lays cells on the grid x 0..7, z 0..3; the paths run down x 2.5 and 5.5
// (grid columns 2 and 5 are disabled cells), so every cell's tower range (2 units round
// cell + (0.5, 0, 0.5)) reaches a path, and cells on columns 3 and 4 reach both.
using UnityEngine;
using static SceneKit;
using TT = DataStorage.TowerType;
using CT = TDCreep.Type;

public static class LevelScene
{
	/// <summary>
	/// Button order for the tower bar: the UI loop reads TowerCaptions[i] beside TowerTypes[i], so
	/// both arrays must keep the same length and order. Sige is the enum's spelling and the caption
	/// shows Siege.
	/// </summary>
	static readonly TT[] TowerTypes = { TT.Arrow, TT.Ice, TT.Water, TT.Fire, TT.Air, TT.Sige };
	static readonly string[] TowerCaptions = { "Arrow", "Ice", "Water", "Flame", "Air", "Siege" };

	public static void BuildStory() { Build(LevelManager.GameMode.Story); }

	public static void BuildSurvival() { Build(LevelManager.GameMode.Survival); }

	/// <summary>
	/// Builds in dependency order. The managers and pools come first so later steps can wire into
	/// lm, and the prefabs are made before anything refers to them. The UI comes last because its
	/// tower buttons need the tower prefabs built just above it.
	/// </summary>
	static void Build(LevelManager.GameMode mode)
	{
		Camera();
		Fade(FadeScreen.Type.Out);
		Messages();
		GameObject music = Obj("music");
		music.tag = "Audio";
		music.AddComponent<AudioSource>().loop = true;

		// The level's settings; story levels take theirs from DataStorage.levels, survival uses these.
		LevelManager lm = Add<LevelManager>("LevelManager");
		lm.tag = "LevelManager";
		lm.gameMode = mode;
		lm.bgSoundRef = music;
		lm.seasons = new GameObject[0];
		// A copy, so anything that edits lm.towers leaves TowerTypes unchanged, and the UI loop
		// reads TowerTypes later.
		lm.towers = (TT[])TowerTypes.Clone();
		// Five types are offered to the level, although creep prefabs are made for seven type
		// values further down.
		lm.creepTypes = new[] { CT.Enigma, CT.Fire, CT.Ice, CT.Piglit, CT.Dragoon };
		lm.wavesOfTypes = new int[0];
		lm.NumOfCreeps = 10;
		lm.DelayBetweenCreeps = 2;
		lm.DelayBetweenWaves = 8;
		lm.RateBossWave = 5;
		lm.creepsTextures = new Texture2D[21];
		// Exactly 21 skins, each a blank 64×64 texture named creep_skin_0 to creep_skin_20.
		for (int i = 0; i < 21; i++) lm.creepsTextures[i] = new Texture2D(64, 64) { name = "creep_skin_" + i };
		// One pool per projectile, named with the TowerType spelling (Fire, Sige) rather than the
		// button captions.
		lm.poolAmmoRef = Pools("poolAmmo", new[] { "Air", "Arrow", "Fire", "Ice", "Sige", "Water" });
		// Pool names come from TDCreep.Type itself, so the pool list always matches the enum's
		// names one for one.
		lm.poolCreepRef = Pools("poolCreep", System.Enum.GetNames(typeof(CT)));
		lm.poolEffRef = Add<ObjectPool>("poolEff").gameObject;
		lm.poolSoundEffRef = Add<ObjectPool>("poolSoundEff").gameObject;

		Transform prefabs = PrefabRoot();
		PrefabsManager pm = Add<PrefabsManager>("PrefabsManager");
		pm.platforms = Platforms(prefabs);
		GameObject cave = Obj("cave", prefabs);
		cave.AddComponent<TDCave>();
		cave.AddComponent<Animation>().clip = new AnimationClip { name = "cave_idle", wrapMode = WrapMode.Loop };
		cave.AddComponent<PlayAnim>();
		pm.cave = cave.transform;

		TDWaves waves = Add<TDWaves>("waves");
		waves.managerRef = lm;
		waves.wavePrefab = Add<TDWave>("wave", prefabs);
		ParticleSystem dieEff = Add<ParticleSystem>("dieEffect", prefabs);
		// Prefab slot i holds creep type value i, cast from 0 to 6, so TDCreep.Type needs at least
		// seven values. All seven creeps share the one dieEffect particle system.
		waves.wavePrefab.prefabCreeps = new Transform[7];
		for (int i = 0; i < 7; i++) waves.wavePrefab.prefabCreeps[i] = Creep(prefabs, (CT)i, dieEff);
		lm.wavesRef = waves;

		// The world.
		Transform level = Obj("TD_Level").transform;
		// A terrain centre of (4, -0.1, 14) with a 24×0.1×44 box spans x -8..16 and z -8..36. That
		// covers the grid, the caves at z 31.5 and the town at z -7, so the whole level lies over
		// the collider.
		Add<TDTerrain>("terrain", level, 4, -0.1f, 14).gameObject.AddComponent<BoxCollider>().size = new Vector3(24, 0.1f, 44);
		Add<TDRange>("rangeMarker", level, 4, 0, 2);
		for (int p = 0; p < 2; p++)
		{
			GameObject path = Obj("path_" + p, level);
			path.tag = "Path";
			path.AddComponent<Path>();
			// p 0 gives x 2.5 and p 1 gives x 5.5.
			float x = 2.5f + 3 * p;
			// node_0 is made first, at the cave end, and node_1 at z -3, on the door's line.
			Node("node_0", path.transform, x, 31.5f);
			Node("node_1", path.transform, x, -3);
		}
		TDTownDoor door = Add<TDTownDoor>("townDoor", level, 4, 0, -3);
		door.gameObject.AddComponent<MeshRenderer>();
		BoxCollider doorTrigger = door.gameObject.AddComponent<BoxCollider>();
		doorTrigger.isTrigger = true;
		// The door centre is x 4 and the trigger is 6 wide, so it covers x 1..7. Both path ends,
		// at x 2.5 and 5.5, fall inside the trigger.
		doorTrigger.size = new Vector3(6, 2, 2);
		door.door = Add<MeshRenderer>("gate", door.transform).transform;

		TDTownBase town = Add<TDTownBase>("townBase", level, 4, 0, -7);
		town.tag = "TownBase";
		// Buildings sit along the town's x at -3, -1, 1 and 3, two units apart. Each pairs a
		// TownBuilding with the resource it yields, and the workshop yields None.
		town.TownHall = Building<TDBuilding>("townHall", town, DataStorage.TownBuilding.TownHall, DataManager.ResourceType.Gold, -3);
		town.StoneMine = Building<TDBuilding>("stoneMine", town, DataStorage.TownBuilding.StoneMine, DataManager.ResourceType.Rock, -1);
		town.LumberMill = Building<TDBuilding>("lumberMill", town, DataStorage.TownBuilding.LumberMill, DataManager.ResourceType.Wood, 1);
		town.WorkShoop = Building<TDWorkShoop>("workshop", town, DataStorage.TownBuilding.WorkShop, DataManager.ResourceType.None, 3);

		// Towers and their projectiles.
		Ammo[] ammo = { Add<Rocket>("rocket", prefabs), Add<Arrow>("arrow", prefabs), Add<FireBall>("fireBall", prefabs), null, Add<Bomb>("bomb", prefabs), Add<Splash>("splash", prefabs) };
		// Both this array and the ammo array above are read by (int)type, so slot i belongs to the
		// TowerType whose value is i, and both must follow the enum's order. The ammo array's
		// fourth slot is null, the slot IceTower takes here, so Tower leaves that tower's
		// prefabAmmo unset.
		TDTower[] towers = { Tower<AirTower>(prefabs, TT.Air, ammo), Tower<ArrowTower>(prefabs, TT.Arrow, ammo), Tower<FlameTower>(prefabs, TT.Fire, ammo),
			Tower<IceTower>(prefabs, TT.Ice, ammo), Tower<SigeTower>(prefabs, TT.Sige, ammo), Tower<WaterTower>(prefabs, TT.Water, ammo) };
		((IceTower)towers[(int)TT.Ice]).attackEffPrefab = Add<ParticleSystem>("iceEffect", prefabs);

		// One SUIRoot is shared by the level manager and the town base.
		lm.suiRootRef = town.suiRef = UI(towers);
		lm.townBaseRef = town;
	}

	/// <summary>
	/// Makes a bare parent object with one ObjectPool child per name and returns the parent, which
	/// is what the manager keeps.
	/// </summary>
	static GameObject Pools(string name, string[] children)
	{
		GameObject go = Obj(name);
		foreach (string child in children) Add<ObjectPool>(child, go.transform);
		return go;
	}

	/// <summary>
	/// A path node at ground height (y 0) at (x, z), with a renderer, a collider and a PathNode.
	/// Nodes are added under the path in call order.
	/// </summary>
	static void Node(string name, Transform path, float x, float z)
	{
		GameObject node = Obj(name, path, x, 0, z);
		node.AddComponent<MeshRenderer>();
		node.AddComponent<BoxCollider>();
		node.AddComponent<PathNode>();
	}

	/// <summary>Twenty platforms alike (8×4 cells, columns 2 and 5 under the paths disabled); the first holds the tutorial's cell and arrow.</summary>
	static Transform[] Platforms(Transform prefabs)
	{
		// One shared cell prefab on layer 9, reused by all twenty platforms.
		GameObject cell = Obj("cell", prefabs);
		cell.layer = 9;
		cell.AddComponent<MeshRenderer>();
		cell.AddComponent<BoxCollider>();
		TDCell cellPrefab = cell.AddComponent<TDCell>();
		Transform[] platforms = new Transform[20];
		for (int i = 0; i < 20; i++)
		{
			Platform p = Add<Platform>("platform_" + i.ToString("00"), prefabs);
			p.gameObject.AddComponent<AudioSource>().clip = Clip("cell_click");
			p.cellPrefab = cellPrefab;
			p.columns = 8;
			p.rows = 4;
			// Build is called right here, so every field it might need is set beforehand, and the
			// cells exist when the loop below scans them.
			p.Build();
			// The test is an exact match on world x, so it relies on cells sitting at whole-number
			// x with the platform at x 0. For example, the cell at x 2 spans 2..3, and its middle,
			// 2.5, lies under path 0.
			foreach (Transform c in p.transform)
				if (c.position.x == 2 || c.position.x == 5) c.GetComponent<TDCell>().stateCell = TDCell.StateCell.Disable;
			platforms[i] = p.transform;
		}
		// Only platform_00 carries the tutorial markers. FindChild gives null if Build made no
		// child of that name, and this line would then throw.
		platforms[0].FindChild("cell_31").gameObject.tag = "CellArrow";
		GameObject arrow = SpriteObj("guideArrow", platforms[0]).gameObject;
		// Local (3.5, 0.2, 1.5) is the middle of the cell at x 3, z 1, raised 0.2 above it.
		arrow.transform.localPosition = new Vector3(3.5f, 0.2f, 1.5f);
		arrow.tag = "Arrow";
		arrow.AddComponent<Animator>();
		return platforms;
	}

	/// <summary>
	/// Builds one creep prefab with tag Creep and layer 10, a collider lifted to centre 0.5, and a
	/// looping walk clip set as the default clip. It also adds one body renderer, an origin point
	/// and a life bar that faces the camera.
	/// </summary>
	static Transform Creep(Transform prefabs, CT type, ParticleSystem dieEff)
	{
		GameObject go = Obj("creep_" + type, prefabs);
		go.tag = "Creep";
		go.layer = 10;
		go.AddComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
		TDCreep c = go.AddComponent<TDCreep>();
		// The type is written both on the component and on its creep data so the two agree. Only
		// Dragoon is an air attacker; every other type is ground.
		c.type = c.creep.type = type;
		c.creep.attack = type == CT.Dragoon ? DataStorage.AttackType.Air : DataStorage.AttackType.Ground;
		c.creep.speed = 1;
		c.creep.baseDamage = 1;
		c.animWalk = new AnimationClip { name = "walk", wrapMode = WrapMode.Loop };
		c.animations = go.AddComponent<Animation>();
		c.animations.clip = c.animWalk;
		c.meshs = new Renderer[] { Add<MeshRenderer>("body", go.transform, 0, 0.5f) };
		c.origin = Obj("origin", go.transform, 0, 0.5f).transform;
		c.timeBar = Bar("lifeBar", go.transform, 0, 1.3f);
		c.timeBar.gameObject.AddComponent<LookAtCamera>();
		c.dieEff = dieEff;
		return go.transform;
	}

	/// <summary>
	/// A TDBuildBarTime with a bg and a bar sprite as children, used both for the creeps' life bars
	/// and for the towers' build bars.
	/// </summary>
	static TDBuildBarTime Bar(string name, Transform parent, float x, float y)
	{
		TDBuildBarTime bar = Add<TDBuildBarTime>(name, parent, x, y);
		bar.bg = SpriteObj("bg", bar.transform).gameObject;
		bar.bar = SpriteObj("bar", bar.transform).gameObject;
		return bar;
	}

	/// <summary>Five building steps (the head on the last), the range disc, the build bar and child "base".</summary>
	static TDTower Tower<T>(Transform prefabs, TT type, Ammo[] ammo) where T : TDTower, new()
	{
		GameObject go = Obj(type + "Tower", prefabs);
		go.tag = "Tower";
		go.AddComponent<BoxCollider>().center = new Vector3(0.5f, 0.5f, 0.5f);
		T t = go.AddComponent<T>();
		t.type = type;
		// Only the Fire tower gets an exceptions entry, the Fire creep type; every other tower's
		// list is empty.
		t.exceptions = type == TT.Fire ? new[] { CT.Fire } : new CT[0];
		Obj("base", go.transform, 0.5f, 0, 0.5f);
		// Fills slots 0..4 of buildingSteps without creating the array, so TDTower must allocate
		// at least five. The steps stack at y 0, 0.25, 0.5, 0.75 and 1, all centred on the cell at
		// x 0.5, z 0.5.
		for (int i = 0; i < 5; i++) t.buildingSteps[i] = Add<MeshRenderer>("step" + i, go.transform, 0.5f, 0.25f * i, 0.5f).transform;
		// headY sits 0.4 above the top step, headX is its child, and the muzzle is 0.5 forward of
		// headX. Turning headY therefore carries the X pivot and the muzzle with it.
		t.headRotateOnY = Obj("headY", t.buildingSteps[4], 0, 0.4f).transform;
		t.headRotateOnX = Obj("headX", t.headRotateOnY).transform;
		t.headTriggerPoint = Obj("muzzle", t.headRotateOnX, 0, 0, 0.5f).transform;
		MeshRenderer range = Add<MeshRenderer>("range", go.transform, 0.5f, 0, 0.5f);
		// The range disc starts hidden and lies centred on the cell at ground height.
		range.enabled = false;
		t.range = range.transform;
		t.buildTimeBar = Bar("buildBar", go.transform, 0.5f, 1.8f);
		t.buildBaseSound = Clip("build_base");
		t.buildHeadSound = Clip("build_head");
		t.buildEff = Add<ParticleSystem>("buildEffect", go.transform);
		if (ammo[(int)type] != null) t.prefabAmmo = ammo[(int)type].transform;
		return t;
	}

	/// <summary>
	/// Places a building at x along the town base and wires it back to the town. It sets its type
	/// and resource, four resource icons (gold, rock, wood, tools in that order), a hidden upgrade
	/// effect and a pick-up sound.
	/// </summary>
	static T Building<T>(string name, TDTownBase town, DataStorage.TownBuilding type, DataManager.ResourceType resource, float x) where T : TDBuilding, new()
	{
		GameObject go = Obj(name, town.transform, x);
		go.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 1.5f);
		go.AddComponent<Animator>();
		go.AddComponent<AudioSource>();
		T b = go.AddComponent<T>();
		b.townBaseRef = town;
		b.type = type;
		b.typeResource = resource;
		b.resourceIcons = new[] { Sprite("icon_gold"), Sprite("icon_rock"), Sprite("icon_wood"), Sprite("icon_tools") };
		b.sResourceIcon = SpriteObj("resourceIcon", go.transform);
		b.sTimeBar = SpriteObj("timeBar", go.transform, 0, 1.2f);
		b.hightlight = SpriteObj("highlight", go.transform).gameObject;
		b.upgradeEffect = Add<ParticleSystem>("upgradeEffect", go.transform);
		b.upgradeEffect.gameObject.SetActive(false);
		b.arrow = SpriteObj("arrow", go.transform, 0, 2).gameObject;
		b.pickUpSound = Clip("pick_up");
		return b;
	}

	// ---- The 2D UI ----

	static void Text(string name, Transform parent, float x, float y, string text)
	{
		Add<TextMesh>(name, parent, x, y).text = text;
	}

	/// <summary>A value label after a fixed caption, so `look` tells what the number is.</summary>
	static Label2D Field(string name, string caption, Transform parent, float x, float y)
	{
		// The caption sits one unit left of the value.
		Text(name + "Caption", parent, x - 1, y, caption);
		return Label(name, parent, x, y);
	}

	static SpriteRenderer[] Stars(Transform parent)
	{
		SpriteRenderer[] stars = new SpriteRenderer[3];
		// Three stars at x -1, 0 and 1, 0.8 above the parent's centre.
		for (int i = 0; i < 3; i++) stars[i] = SpriteObj("star" + i, parent, -1 + i, 0.8f);
		return stars;
	}

	/// <summary>SUIRoot starts off: LevelManager turns it on, and each panel hides itself on its Start.</summary>
	static SUIRoot UI(TDTower[] towerPrefabs)
	{
		SUIRoot root = Panel<SUIRoot>("SUIRoot", null, 0, 0, 1024, 768);
		Transform ui = root.transform;

		SUIResources res = root.resourcesRef = Panel<SUIResources>("resources", ui, 0, 3.4f, 900, 80);
		res.rootRef = root;
		res.goldRef = Field("gold", "Gold", res.transform, -3.5f, 0.2f);
		res.rockRef = Field("rock", "Rock", res.transform, -1.5f, 0.2f);
		res.woodRef = Field("wood", "Wood", res.transform, 0.5f, 0.2f);
		res.sArrows = new SpriteRenderer[3];
		// Three hidden arrows at x -3, -1 and 1, each half a unit right of the gold, rock and wood
		// fields at -3.5, -1.5 and 0.5.
		for (int i = 0; i < 3; i++) (res.sArrows[i] = SpriteObj("needArrow" + i, res.transform, -3 + 2 * i, -0.3f)).gameObject.SetActive(false);
		// The next level's costs, the advance button and its panel sit on the strip SUIResources shows in story only.
		SpriteRenderer next = SpriteObj("nextLevel", res.transform, 0, -0.3f);
		res.sBgs = new[] { next };
		Text("nextCaption", next.transform, -4.5f, 0, "Next level:");
		res.goldNextRef = Label("goldNext", next.transform, -3.5f, 0);
		res.rockNextRef = Label("rockNext", next.transform, -1.5f, 0);
		res.woodNextRef = Label("woodNext", next.transform, 0.5f, 0);

		SUIAdvance adv = root.advanceRef = Panel<SUIAdvance>("advance", ui, -4.6f, 1.2f, 100, 100);
		adv.rootRef = root;
		// The advance button and its panel are children of the nextLevel strip, not of the advance
		// panel, so they move and hide with that strip.
		adv.btnAdvance = Button("btnAdvance", next.transform, 3.5f, 0, caption: "Advance");
		SUIAdvancePanel ap = adv.panelRef = Panel<SUIAdvancePanel>("advancePanel", next.transform, 3, 0, 300, 220);
		ap.parentRef = adv;
		ap.txtTitle = Label("title", ap.transform, 0, 0.8f);
		ap.txtGold = Field("gold", "Gold", ap.transform, 0.5f, 0.4f);
		ap.txtRock = Field("rock", "Rock", ap.transform, 0.5f, 0);
		ap.txtWood = Field("wood", "Wood", ap.transform, 0.5f, -0.4f);
		ap.btnNextLevel = Button("btnNextLevel", ap.transform, 0, -0.9f, caption: "Next level");

		SUILivesWaves lw = root.livesWavesRef = Panel<SUILivesWaves>("livesWaves", ui, -4.2f, 2.6f, 200, 100);
		lw.rootRef = root;
		lw.txtLives = Field("lives", "Lives", lw.transform, 0.3f, 0.2f);
		lw.txtWaves = Field("waves", "Waves", lw.transform, 0.3f, -0.2f);

		SUIMenu menu = root.menuRef = Panel<SUIMenu>("menu", ui, -4.4f, -2.4f, 200, 240);
		menu.rootRef = root;
		menu.btnPause = Button("menu_pause", menu.transform, 0, 0.8f, caption: "Pause");
		menu.btnSpeedUp = Button("menu_speed", menu.transform, 0, 0, caption: "Speed");
		menu.btnQuit = Button("menu_quit", menu.transform, 0, -0.8f, caption: "Quit");

		SUITowers bar = root.towersRef = Panel<SUITowers>("towers", ui, 0, -3.1f, 1000, 120);
		bar.rootRef = root;
		bar.towers = new SUITower[6];
		for (int i = 0; i < 6; i++)
		{
			SUITower b = bar.towers[i] = Button<SUITower>("tower_" + TowerTypes[i], bar.transform, 0, 0, TowerCaptions[i]);
			b.gameObject.AddComponent<AudioSource>();
			b.rootRef = root;
			b.towerType = TowerTypes[i];
			// The prefab is looked up by enum value, not by i, so button order can differ from the
			// prefab array. For example, i 0 is Arrow and takes towerPrefabs[(int)TT.Arrow], the
			// ArrowTower.
			b.towerPrefab = towerPrefabs[(int)TowerTypes[i]];
		}

		SUITowerNeedsInfo cost = root.needsInfoRef = Panel<SUITowerNeedsInfo>("towerCost", ui, 0, -2, 300, 100);
		cost.rootRef = root;
		// The cost background is a GameObject2D panel that gets its SpriteRenderer added
		// afterwards.
		cost.sprite = Panel<GameObject2D>("costBg", cost.transform, 0, 0, 300, 100);
		cost.sprite.gameObject.AddComponent<SpriteRenderer>();
		cost.gold = Field("costGold", "Gold", cost.transform, -0.5f, 0.3f);
		cost.rock = Field("costRock", "Rock", cost.transform, -0.5f, 0);
		cost.wood = Field("costWood", "Wood", cost.transform, -0.5f, -0.3f);

		SUITowerInfo info = root.towerInfoRef = Panel<SUITowerInfo>("towerInfo", ui, 3.9f, 0, 250, 560);
		info.rootRef = root;
		info.iconTower = SpriteObj("icon", info.transform, 0, 2.4f);
		info.txtDescription = Label("title", info.transform, 0, 2);
		info.txtRate = Field("rate", "Fire rate", info.transform, 0.5f, 1.6f);
		info.txtDamage = Field("damage", "Damage", info.transform, 0.5f, 1.3f);
		info.txtRay = Field("range", "Range", info.transform, 0.5f, 1);
		Text("upgradeCaption", info.transform, 0, 0.6f, "Upgrade cost");
		info.txtUpgradeGold = Label("upgradeGold", info.transform, -0.6f, 0.3f);
		info.txtUpgradeRock = Label("upgradeRock", info.transform, 0, 0.3f);
		info.txtUpgradeWood = Label("upgradeWood", info.transform, 0.6f, 0.3f);
		Text("destroyCaption", info.transform, 0, -0.1f, "Demolish refund");
		info.txtDestroyGold = Label("destroyGold", info.transform, -0.6f, -0.4f);
		info.txtDestroyRock = Label("destroyRock", info.transform, 0, -0.4f);
		info.txtDestroyWood = Label("destroyWood", info.transform, 0.6f, -0.4f);
		info.btnUpgrade = Button("info_upgrade", info.transform, 0, -1, caption: "Upgrade");
		info.btnDestroy = Button("info_destroy", info.transform, 0, -1.6f, caption: "Destroy");
		info.btnClose = Button("info_close", info.transform, 0, -2.2f, caption: "Close");

		SUIWorkshop ws = root.workshopRef = Panel<SUIWorkshop>("workshopPanel", ui, 3.7f, 0, 300, 600);
		ws.rootRef = root;
		ws.txtTitle = Label("title", ws.transform, 0, 2.6f);
		ws.txtDescription = Label("description", ws.transform, 0, 2.1f);
		ws.selectBg = SpriteObj("selected", ws.transform, 0, 1.2f);
		ws.btnGold = Button("shop_gold", ws.transform, -0.8f, 1.2f, caption: "Town hall");
		ws.btnRock = Button("shop_rock", ws.transform, -0.8f, 0.6f, caption: "Stone mine");
		ws.btnWood = Button("shop_wood", ws.transform, -0.8f, 0, caption: "Lumber mill");
		ws.txtGold = Label("yieldGold", ws.transform, 0.8f, 1.2f);
		ws.txtRock = Label("yieldRock", ws.transform, 0.8f, 0.6f);
		ws.txtWood = Label("yieldWood", ws.transform, 0.8f, 0);
		ws.btnClose = Button("shop_close", ws.transform, 0, -2.6f, caption: "Close");
		SUIWorkshopUpgrade up = ws.upgradeRef = Add<SUIWorkshopUpgrade>("upgrade", ws.transform, 0, -1.2f);
		up.workshopRef = ws;
		up.txtCosts = Label("costs", up.transform, 0, 0.5f);
		up.txtGold = Field("gold", "Gold", up.transform, -0.3f, 0.2f);
		up.txtRock = Field("rock", "Rock", up.transform, -0.3f, -0.1f);
		up.txtWood = Field("wood", "Wood", up.transform, -0.3f, -0.4f);
		up.btnUpgrade = Button("shop_upgrade", up.transform, 0, -0.8f, caption: "Upgrade");

		SUIWinner win = root.winnerRef = Panel<SUIWinner>("winner", ui, 0, 0, 600, 400);
		win.rootRef = root;
		Text("title", win.transform, 0, 1.5f, "Level complete!");
		win.stars = Stars(win.transform);
		win.starSprites = new[] { Sprite("star_off"), Sprite("star_on") };
		// The end-of-level buttons carry Button2D tags (Next, Refresh, Quit); the other buttons
		// here pass only a caption.
		win.btnOk = Button("btnNext", win.transform, -1.6f, -1.2f, Button2D.Tags.Next, "Next level");
		win.btnReplay = Button("btnReplay", win.transform, 0, -1.2f, Button2D.Tags.Refresh, "Replay");
		win.btnQuit = Button("btnQuit", win.transform, 1.6f, -1.2f, Button2D.Tags.Quit, "Quit");

		SUILosser lose = root.losserRef = Panel<SUILosser>("losser", ui, 0, 0, 600, 400);
		lose.rootRef = root;
		Text("title", lose.transform, 0, 1.5f, "Defeat! The town has fallen.");
		lose.txtScore = new[] { Label("score", lose.transform, 0, 0.5f) };
		lose.btnReplay = Button("defeat_replay", lose.transform, -1, -1.2f, caption: "Replay");
		lose.btnQuit = Button("defeat_quit", lose.transform, 1, -1.2f, caption: "Quit");

		SUIVictory vic = root.victoryRef = Panel<SUIVictory>("victory", ui, 0, 0, 600, 400);
		vic.rootRef = root;
		Text("title", vic.transform, 0, 1.5f, "Victory! Every bastion holds.");
		vic.txt = Label("txt", vic.transform, 0, 0.2f);
		vic.stars = Stars(vic.transform);
		vic.starSprites = new[] { Sprite("star_off"), Sprite("star_on") };
		vic.btnReplay = Button("btnReplay", vic.transform, -1, -1.2f, Button2D.Tags.Refresh, "Replay");
		vic.btnQuit = Button("btnQuit", vic.transform, 1, -1.2f, Button2D.Tags.Quit, "Quit");

		SUITutorial tut = root.tutorialRef = Panel<SUITutorial>("tutorial", ui, -2.4f, -1.6f, 500, 150);
		tut.rootRef = root;
		tut.txt = Label("txt", tut.transform, 0, 0.2f);
		tut.btnArrow = Button("btnTutorial", tut.transform, 2, -0.4f, caption: "Next");

		SUIInfoBastion banner = root.infoBastionRef = Panel<SUIInfoBastion>("infoBastion", ui, 0, 1.5f, 400, 100);
		banner.txt = Label("txt", banner.transform, 0, 0);

		SUIMessages msg = root.messagesRef = Panel<SUIMessages>("messages", ui, 0, 2.4f, 500, 80);
		msg.rootRef = root;
		msg.txt = Label("txt", msg.transform, 0, 0);

		// Switched off only after every panel and reference is set.
		root.gameObject.SetActive(false);
		return root;
	}
}
