/*
 * Holds one shared, game-wide store for a tower-defense game: the enums and structs that describe
 * towers, creeps, buildings and levels, the per-level setup table, the current cell, tower and
 * building selection, and the level's resource and life values. InitGame seeds workshop and
 * upgrade values once. InitLevelStory or InitLevelSurvival then fills CurrentLevel and builds the
 * building, tower and creep records from fixed base amounts. The selection setters chain together:
 * choosing a building clears the cell and the tower, and choosing a cell clears the tower, each
 * raising its event before it stores the new value. Advancing and Replay move progress forward in
 * DataManager and save it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DataStorage
{
    #region ENUM

    public enum MobType
    {
        Mob,
        Boss
    }
        
    public enum TownBuilding
    {
        TownHall,
        StoneMine,
        LumberMill,
        WorkShop
    }
    
    /// <summary>
    /// InitLevelTowers never registers a tower of type None, so GetIndexByTowerType finds it only
    /// if something else adds one.
    /// </summary>
    public enum TowerType
    {
        Air,
        Arrow,
        Fire,
        Ice,
        Sige,
        Water,
        None
    }
    
    public enum AttackType
    {
        Air,
        Ground,
        Both
    }
    
    public enum ResourceType
    {
        Gold,
        Rock,
        Wood
    }
    
    #endregion
    
    #region STRUCTS

    /// <summary>
    /// Serves as a stock, a price or a base amount; the init methods scale one fixed base of 20
    /// gold, 50 rock and 100 wood into tower prices and building amounts.
    /// </summary>
    public struct Resource
    {
        public int gold;
        public int rock;
        public int wood;
    }

    /// <summary>
    /// bastion is the level number that the story formulas scale by; townLife starts at 25 with
    /// current equal to init.
    /// </summary>
    public struct Level
    {
        public int bastion;
        public Resource resource;
        public Int2 townLife;
    }

    /// <summary>
    /// A starting value paired with a live value; the init methods copy init into current when they
    /// build a record.
    /// </summary>
    public struct Int2
    {
        public int init;
        public int current;
    }

    public struct Float2
    {
        public float init;
        public float current;
    }

    public struct Skills
    {
        public int 		timeToBuild;

        public Int2		range;
        public Int2 	damage;
        public Float2 	fireRate;

        public AttackType attack;
    }
    
    /// <summary>
    /// InitLevelTowers leaves iconName and hasSplashDamage at their defaults, null and false.
    /// </summary>
    public struct Tower
    {
        public string iconName;
        public TowerType type;

        public string title;
        public string description;
        public int upgradeLevel;
        
        public bool hasSplashDamage;

        public Skills skill;
        public Resource resource;
    }

    public struct Wave
    {
        public int 			numberOfCreeps;
        public TDCreep.Type type;
    }

    /// <summary>
    /// InitLevelBuildings sets only title, description, type, amountOfResource, regenerateDelay and
    /// the upgrade level and delay, and gives WorkShop nothing beyond its text; the other fields
    /// stay zero.
    /// </summary>
    public struct Building
    {
        public string title;
        public string description;
        public ResourceType type;
        public float regenerateDelay;
        public int amountOfResource;
        public int upgradeLevel;
        public float upgradeDelay;
        public int amountOfResourceUpgrade;
        public Resource needsForUpgrade;
    }
    
    /// <summary>
    /// InitGame sets these to 60, 10 and 50.
    /// </summary>
    public struct UpgradeValues
    {
        public int resources;
        public int skills;
        public int level;
    }
    
    public struct MobCreep
    {
        public TDCreep.Type type;

        public AttackType attack;

        public Float2 life;

        public int baseDamage;

        public float speed;
    }
    
    /// <summary>
    /// For levels 1 and 2, wavesOfTypes holds as many entries as creepsType, in increasing order;
    /// all other levels get an empty array.
    /// </summary>
    public struct LevelInit
    {
        public TowerType[]  towersType;
        public TDCreep.Type[]  creepsType;
        public int[]        wavesOfTypes;
        public int          numOfCreeps;
        public int          delayBetweenCreeps;
        public int          delayBetweenWaves;
        public int          rateBossWave;
    }
    
    /// <summary>
    /// This is a struct, so _newTowerEnum and _selectedTowerEnum change only when used directly as
    /// fields; a copy in a local or parameter changes on its own and leaves the field as it was.
    /// </summary>
    public struct SelectedTowerEnum
    {
        public TowerType type;
        
        public cancelSelection cancel;
		
		private bool _isSet;
		
		/// <summary>
		/// Setting false also runs Reset, which turns off the held tower's range display and drops
		/// the tower; setting true only sets the flag.
		/// </summary>
		public bool IsSet
		{
			get
			{
				return this._isSet;
			}
			set
			{
				this._isSet = value;
				if (!value) 
				{
					this.Reset();
				}
			}
		}
		
		private TDTower _towerTD;
	
		public TDTower TowerTD
		{
			get
			{
				return this._towerTD;
			}
			set
			{
				// Any non-null tower marks the selection as set, and null runs Reset through
				// IsSet while the old tower is still held.
				this.IsSet = value != null;
				this._towerTD = value;
			}
		}
		
        /// <summary>
        /// Does nothing when no tower is held, and IsSet keeps its value. The cancel delegate must
        /// be assigned before a tower is held, since it is called without a null check, and it
        /// receives the tower's GameObject before Reset clears the selection.
        /// </summary>
        public void Cancel()
        {
            if (_towerTD != null)
			{
				cancel(_towerTD.gameObject);
				Reset();
			}
        }
        
        /// <summary>
        /// Leaves type and cancel untouched, so a selection can be reused with the same callback.
        /// </summary>
        public void Reset()
        {
        	_isSet = false;
        	if (_towerTD != null) _towerTD.ShowRange = false;
			_towerTD = null;
        }
    }

    #endregion

    #region DELEGATE

    /// <summary>
    /// The selection setters raise these events with the new value, which may be null, before
    /// storing it, so a handler that reads the property still sees the previous selection.
    /// </summary>
    public delegate void selectionCell(TDCell cell);
    public event selectionCell SelectionCell;

    public delegate void selectionTower(TDTower tower);
    public event selectionTower SelectionTower;

    public delegate void selectionBuilding(TDBuilding building);
    public event selectionBuilding SelectionBuilding;

    public delegate void cancelSelection(GameObject tower);
    public event cancelSelection CancelSelection;
    
    #endregion

    #region SIMPLE SINGLTON

    private static DataStorage instance;
	
	private TDCell _selectedCell;
	
    private TDTower _selectedTower;
    
    private TDBuilding _selectedBuilding;
	
	public bool wasResourcesCollected = false;
	
	/// <summary>
	/// Exposed through the Workshop property; InitGame sets it to 20, 50 and 100.
	/// </summary>
	private Resource incResourceUpgradeWorkshop;

	private Resource needsForUpgradeWorkshop;
	
	public Building TownHall;
	
	public Building StoneMine;
	
	public Building LumberMill;
	
	public Building WorkShop;
	
	public Tower TowerAir;
	
	public Tower TowerArrow;
	
	public Tower TowerFlame;
	
	public Tower TowerIce;
	
	public Tower TowerSige;
	
	public Tower TowerWater;
	
	/// <summary>
	/// InitLevelTowers adds six entries on each call and never clears the list. Each entry is a
	/// copy of the struct, so changing TowerAir and the others afterward does not change the list.
	/// </summary>
	public List<Tower> allTowers = new List<Tower>();
	
	public List<MobCreep> allCreeps = new List<MobCreep>();
	
	/// <summary>
	/// Both level init methods Reset this at their end.
	/// </summary>
	public SelectedTowerEnum _newTowerEnum;
	
	public SelectedTowerEnum _selectedTowerEnum;
	
	public MobCreep CreepDragoon;
		
	public MobCreep CreepEnigma;
	
	public MobCreep CreepFlame;
	
	public MobCreep CreepIce;
	
	public MobCreep CreepPiglit;
	
	public MobCreep CreepSamur;

	public MobCreep Portal;
	
	/// <summary>
	/// Each read of ID makes a new call to getRandom on this object.
	/// </summary>
	private Randomizer randomID = new Randomizer(1000000, 2000000);

	public int destroyedWave = -1;

	public UpgradeValues percentageUpgradeValues;

	public Int2 baseCenterLife;

	public Level CurrentLevel;

	public Level NextLevel;

	public TDWave lastWave;
	
	/// <summary>
	/// Starts at 10 and is grown in place by each IncreaseLifeCreep call.
	/// </summary>
	private float			lifeCreep = 10f;

	

	/// <summary>
	/// Scans from the front and returns the first match, or -1 when no entry has that type or the
	/// list is empty.
	/// </summary>
	public int GetIndexByTowerType(TowerType _type)
	{
		for (int i = 0; i < allTowers.Count; i++) 
		{
			if (_type == allTowers[i].type) 
			{
				return i;
			}
		}
		
		return -1;
	}

    /// <summary>
    /// Built from Application.dataPath when the instance is created.
    /// </summary>
    public string XMLPath = Application.dataPath + "/DataXML/";

    public void LoadScene(string _name)
    {
		Application.LoadLevel(_name);
    }

	public string passKey = string.Empty;

	public string scoreURL = string.Empty;

	/// <summary>
	/// All 20 entries stay zeroed, with null arrays, until SetLevels runs.
	/// </summary>
	public LevelInit[]		levels = new LevelInit[20];
	
	/// <summary>
	/// Levels 0 to 2 are set one by one and add towers and creep types as the index rises. The loop
	/// gives every later level all six playable towers and five creep types.
	/// </summary>
	public void SetLevels()
	{
		levels[0].towersType = new TowerType[2] { TowerType.Arrow, TowerType.Ice };
		levels[0].creepsType = new TDCreep.Type[1] { TDCreep.Type.Enigma };
		levels[0].wavesOfTypes = new int[0];
		levels[0].numOfCreeps = 10;
		levels[0].delayBetweenCreeps = 3;
        levels[0].delayBetweenWaves = 8;
		levels[0].rateBossWave 	= 5;
		
		levels[1].towersType = new TowerType[3] { TowerType.Arrow, TowerType.Ice, TowerType.Water };
		levels[1].creepsType = new TDCreep.Type[2] { TDCreep.Type.Enigma, TDCreep.Type.Fire };
		levels[1].wavesOfTypes = new int[2] { 1, 3 };
		levels[1].numOfCreeps = 10;
		levels[1].delayBetweenCreeps = 3;
        levels[1].delayBetweenWaves = 8;
		levels[1].rateBossWave 	= 5;
		
		levels[2].towersType = new TowerType[4] { TowerType.Arrow, TowerType.Ice, TowerType.Water, TowerType.Fire };
		levels[2].creepsType = new TDCreep.Type[3] { TDCreep.Type.Enigma, TDCreep.Type.Fire, TDCreep.Type.Ice };
		levels[2].wavesOfTypes = new int[3] { 1, 3, 6 };
		levels[2].numOfCreeps = 10;
		levels[2].delayBetweenCreeps = 3;
        levels[2].delayBetweenWaves = 8;
		levels[2].rateBossWave 	= 5;
		
		for (int i = 3; i < levels.Length; i++) 
        {
            // With 20 entries the loop covers 3 to 19; indices 3 to 18 take this branch and only
            // index 19 takes the else, which differs only in a delayBetweenWaves of 5 instead of
            // 8.
            if (i < 19)
            {
                levels[i].towersType = new TowerType[6] { TowerType.Arrow, TowerType.Ice, TowerType.Water, TowerType.Fire, TowerType.Air, TowerType.Sige };
                levels[i].creepsType = new TDCreep.Type[5] { TDCreep.Type.Enigma, TDCreep.Type.Fire, TDCreep.Type.Ice, TDCreep.Type.Piglit, TDCreep.Type.Dragoon };
                levels[i].wavesOfTypes = new int[0];
                levels[i].numOfCreeps = 10;
                levels[i].delayBetweenCreeps = 2;
                levels[i].delayBetweenWaves 	= 8;
                levels[i].rateBossWave 	= 5;
            }
            else
            {
                levels[i].towersType = new TowerType[6] { TowerType.Arrow, TowerType.Ice, TowerType.Water, TowerType.Fire, TowerType.Air, TowerType.Sige };
                levels[i].creepsType = new TDCreep.Type[5] { TDCreep.Type.Enigma, TDCreep.Type.Fire, TDCreep.Type.Ice, TDCreep.Type.Piglit, TDCreep.Type.Dragoon };
                levels[i].wavesOfTypes 	= new int[0];
                levels[i].numOfCreeps 	= 10;
                levels[i].delayBetweenCreeps 	= 2;
                levels[i].delayBetweenWaves 	= 5;
                levels[i].rateBossWave 	= 5;
            }
		}
	}	

	public TDCell SelectedCell
	{
		// Clearing turns off the old cell's highlight and renderer. Choosing a new cell over an
		// old one does not touch the old cell here. Every set also clears the tower selection
		// through SelectedTower, which raises SelectionTower with null.
		set
		{
			if (value == null && _selectedCell != null) 
			{
			    _selectedCell.IsHighlighted = false;
			    _selectedCell.renderer.enabled = false;
			}
			
			if (SelectionCell != null) SelectionCell(value);
			
		    _selectedCell = value;
			
			SelectedTower = null;
		}

		get
		{
		    return _selectedCell;
		}
		
	}
	
	public TDTower SelectedTower 
	{
		// Choosing the held tower again flips its Select. For example: pick A, and A.Select is
		// true; pick A again, and it is false while A stays stored; pick B, and A goes false and B
		// true. Setting null deselects the previous tower.
		set
		{
		    if (_selectedTower != null && _selectedTower != value) _selectedTower.Select = false;

		    if (value != null)
		    {
		        if (value == _selectedTower)
		        {
		            value.Select = !value.Select;
		        }
		        else
		        {
		            value.Select = true;
		        }
		    }

		    if (SelectionTower != null) SelectionTower(value);
			
		    _selectedTower = value;
		}
		
		get
		{
			return _selectedTower;
		}
	}

    public TDBuilding SelectedBuilding
    {
        // Clears the cell first, which already clears the tower and raises both events with null,
        // then clears the tower again. Choosing the held building again leaves it selected.
        set
        {
            SelectedCell = null;
			SelectedTower = null;

            if (_selectedBuilding != null && _selectedBuilding != value) _selectedBuilding.Select = false;

            if (value != null && _selectedBuilding != value) value.Select = true;

            if (SelectionBuilding != null) SelectionBuilding(value);

            _selectedBuilding = value;
        }

        get
        {
            return _selectedBuilding;
        }
    }
	
	public Resource Workshop
	{
		set
		{
			incResourceUpgradeWorkshop = value;
		}
		
		get
		{
			return incResourceUpgradeWorkshop;
		}
	}
	
	public Resource NeedsForUpgradeWorkshop
	{
		set
		{
			needsForUpgradeWorkshop = value;
		}
		
		get
		{
			return needsForUpgradeWorkshop;
		}
	}
	
	/// <summary>
	/// Creates the instance on first access and returns the same one afterward.
	/// </summary>
	public static DataStorage Instance
	{
		get
		{
			if (instance == null)
			instance = new DataStorage();
			
			return instance;
		}
	}

	private bool wasInit = false;
	
	/// <summary>
	/// Runs only once per instance, because wasInit is set at the end. The resource amounts it
	/// copies from DataManager into CurrentLevel are therefore read only on the first call; later
	/// changes must go through the level init methods.
	/// </summary>
	public void InitGame()
	{
		if (wasInit) return;
		
		
		
		incResourceUpgradeWorkshop.gold = 20;
		incResourceUpgradeWorkshop.rock = 50;
		incResourceUpgradeWorkshop.wood = 100;
		
		needsForUpgradeWorkshop.gold = 1;
		needsForUpgradeWorkshop.rock = 1;
		needsForUpgradeWorkshop.wood = 1;
		
		percentageUpgradeValues.resources = 60;
		percentageUpgradeValues.skills = 10;
		percentageUpgradeValues.level = 50;
		
		CurrentLevel.resource.gold		= DataManager.Instance.Gold;
		CurrentLevel.resource.rock		= DataManager.Instance.Rock;
		CurrentLevel.resource.wood		= DataManager.Instance.Wood;

		wasInit = true;
	}

	private int indexTutorial;
	
	public int IndexTutorial
	{
		set
		{
			indexTutorial = value;
		}
		
		get
		{
			return indexTutorial;
		}
	}
	
	public int ID
	{
		get
		{
			return randomID.getRandom();
		}
	}

	public float LifeCreep
	{
		set
		{
			lifeCreep = value;
		}
		
		get
		{
			return lifeCreep;
		}
	}

	/// <summary>
	/// Scales the starting stock by bastion with integer division. For example, bastion 5 gives
	/// gold 120 + 600/10 = 180, rock 360 and wood 660, and bastion 1 gives gold 132. The same
	/// values go to both DataManager and CurrentLevel.
	/// </summary>
	public void InitLevelStory()
	{
		UnityEngine.Debug.Log("story");

		CurrentLevel.bastion 			= DataManager.Instance.Bastion;

		Resource r;

		r.gold = 120 + (120* CurrentLevel.bastion)/10;
		r.rock = 300 + (120* CurrentLevel.bastion)/10;
		r.wood = 600 + (120* CurrentLevel.bastion)/10;

		DataManager.Instance.Gold = r.gold;
		DataManager.Instance.Rock = r.rock;
		DataManager.Instance.Wood = r.wood;

		Resource _initResorce;
		
		_initResorce.gold = 20;
		_initResorce.rock = 50;
		_initResorce.wood = 100;
		
		CurrentLevel.resource.gold			= r.gold;
		CurrentLevel.resource.rock			= r.rock;
		CurrentLevel.resource.wood			= r.wood;

		DataManager.Instance.Gold = CurrentLevel.resource.gold;
		DataManager.Instance.Rock = CurrentLevel.resource.rock;
		DataManager.Instance.Wood = CurrentLevel.resource.wood;
		
		CurrentLevel.townLife.init			= 25;
		CurrentLevel.townLife.current		= CurrentLevel.townLife.init;
		
		NextLevel.bastion 					= CurrentLevel.bastion + 1;
		
		// Evaluated left to right as ((12 * base) * bastion) / 2. For bastion 5, gold is 120 +
		// 1200/2 = 720, rock 1800 and wood 3600.
		NextLevel.resource.gold				= 120	+ 12 * _initResorce.gold * CurrentLevel.bastion/2;
		NextLevel.resource.rock				= 300	+ 12 * _initResorce.rock * CurrentLevel.bastion/2;
		NextLevel.resource.wood				= 600	+ 12 * _initResorce.wood * CurrentLevel.bastion/2;

		// Buildings, towers and creeps all get the fixed 20/50/100 base here, so TownHall holds
		// 200, StoneMine 500 and LumberMill 1000.
		InitLevelBuildings(_initResorce);
		InitLevelTowers(_initResorce);
		InitLevelCreeps(_initResorce);
		
		_newTowerEnum.Reset();
	}
	
	/// <summary>
	/// Uses a fixed 120/300/600 stock whatever the level. It takes bastion from DataManager.Level
	/// rather than Bastion and leaves NextLevel untouched.
	/// </summary>
	public void InitLevelSurvival()
	{
		UnityEngine.Debug.Log("survival");
		
		Resource r;
		
		r.gold = 120;
		r.rock = 300;
		r.wood = 600;
		
		DataManager.Instance.Gold = r.gold;
		DataManager.Instance.Rock = r.rock;
		DataManager.Instance.Wood = r.wood;
		
		Resource _initResorce;
		
		_initResorce.gold = 20;
		_initResorce.rock = 50;
		_initResorce.wood = 100;
		
		CurrentLevel.bastion			= DataManager.Instance.Level;

		CurrentLevel.resource			= r;

		CurrentLevel.townLife.init			= 25;
		CurrentLevel.townLife.current		= CurrentLevel.townLife.init;

		// Buildings get the full starting stock r instead of the 20/50/100 base, so TownHall holds
		// 1200, StoneMine 3000 and LumberMill 6000, while towers and creeps use the base.
		InitLevelBuildings(r);
		InitLevelTowers(_initResorce);
		InitLevelCreeps(_initResorce);
		
		_newTowerEnum.Reset();
	}
	
	/// <summary>
	/// Each building's amount is ten times its matching resource in the argument. All three
	/// resource buildings start at upgrade level 1, with a regenerate delay of 100 and an upgrade
	/// delay of 10.
	/// </summary>
	private void InitLevelBuildings(Resource _initResorce)
	{
		TownHall.title						= Messages.Instance.ingame_TOWNHALL_BUILDING_TITLE;
		TownHall.description					= Messages.Instance.ingame_TOWNHALL_BUILDING_DESCRIPTION;
		TownHall.type						= ResourceType.Gold;
		TownHall.amountOfResource			= _initResorce.gold * 10;
		TownHall.regenerateDelay				= 100f;

		TownHall.upgradeLevel				= 1;
		TownHall.upgradeDelay				= 10f;

		StoneMine.title						= Messages.Instance.ingame_STONEMINE_BUILDING_TITLE;
		StoneMine.description					= Messages.Instance.ingame_STONEMINE_BUILDING_DESCRIPTION;
		StoneMine.type						= ResourceType.Rock;
		StoneMine.amountOfResource			= _initResorce.rock * 10;
		StoneMine.regenerateDelay				= 100f;

		StoneMine.upgradeLevel				= 1;
		StoneMine.upgradeDelay				= 10f;

		LumberMill.title						= Messages.Instance.ingame_LUMBERMILL_BUILDING_TITLE;
		LumberMill.description					= Messages.Instance.ingame_LUMBERMILL_BUILDING_DESCRIPTION;
		LumberMill.type							= ResourceType.Wood;
		LumberMill.amountOfResource			= _initResorce.wood * 10;
		LumberMill.regenerateDelay				= 100f;

		LumberMill.upgradeLevel				= 1;
		LumberMill.upgradeDelay				= 10f;

		WorkShop.title						= Messages.Instance.ingame_WORKSHOP_BUILDING_TITLE;
		WorkShop.description					= Messages.Instance.ingame_WORKSHOP_BUILDING_DESCRIPTION;
	}
	
	/// <summary>
	/// Registers the towers in the order Air, Arrow, Flame, Ice, Sige, Water, so on a first call
	/// their indices are 0 to 5. Each price is a multiple of the base: for example, Ice at 6 times
	/// costs 120/300/600 and Sige at 9 times costs 180/450/900.
	/// </summary>
	private void InitLevelTowers(Resource _initResorce)
	{
		#region AIR

		TowerAir.type					= TowerType.Air;

		TowerAir.title					= Messages.Instance.ingame_AIR_TOWER_TITLE;
		TowerAir.description				= Messages.Instance.ingame_AIR_TOWER_DESCRIPTION;

		TowerAir.skill.attack 			= AttackType.Air;

		TowerAir.skill.timeToBuild 		= 7;

		TowerAir.skill.range.init 		= 200;
		TowerAir.skill.range.current		= TowerAir.skill.range.init;

		TowerAir.skill.damage.init		= 3;
		TowerAir.skill.damage.current	= TowerAir.skill.damage.init;

		TowerAir.skill.fireRate.init		= .5f;
		TowerAir.skill.fireRate.current	= TowerAir.skill.fireRate.init;
		
		TowerAir.resource.gold			= 3 * _initResorce.gold;
		TowerAir.resource.rock			= 3 * _initResorce.rock;
		TowerAir.resource.wood			= 3 * _initResorce.wood;
		
		TowerAir.upgradeLevel 			= 1;
		
		allTowers.Add(TowerAir);
		#endregion
		
		#region ARROW

		TowerArrow.type					= TowerType.Arrow;

		TowerArrow.title					= Messages.Instance.ingame_ARROW_TOWER_TITLE;
		TowerArrow.description				= Messages.Instance.ingame_ARROW_TOWER_DESCRIPTION;

		TowerArrow.skill.attack 			= AttackType.Both;

		TowerArrow.skill.timeToBuild 		= 7;

		TowerArrow.skill.range.init 		= 225;
		TowerArrow.skill.range.current		= TowerArrow.skill.range.init;

		TowerArrow.skill.damage.init		= 7;
		TowerArrow.skill.damage.current	= TowerArrow.skill.damage.init;

		TowerArrow.skill.fireRate.init	= 1f;
		TowerArrow.skill.fireRate.current	= TowerArrow.skill.fireRate.init;
		
		TowerArrow.resource.gold			= 4 * _initResorce.gold;
		TowerArrow.resource.rock			= 4 * _initResorce.rock;
		TowerArrow.resource.wood			= 4 * _initResorce.wood;

		TowerArrow.upgradeLevel 			= 1;
		
		allTowers.Add(TowerArrow);
		#endregion
		
		#region FLAME

		TowerFlame.type					= TowerType.Fire;

		TowerFlame.title					= Messages.Instance.ingame_FLAME_TOWER_TITLE;
		TowerFlame.description				= Messages.Instance.ingame_FLAME_TOWER_DESCRIPTION;

		TowerFlame.skill.attack 				= AttackType.Both;

		TowerFlame.skill.timeToBuild 		= 7;

		TowerFlame.skill.range.init 			= 250;
		TowerFlame.skill.range.current		= TowerFlame.skill.range.init;

		TowerFlame.skill.damage.init			= 4;
		TowerFlame.skill.damage.current		= TowerFlame.skill.damage.init;

		TowerFlame.skill.fireRate.init		= 0.5f;
		TowerFlame.skill.fireRate.current		= TowerFlame.skill.fireRate.init;
		
		TowerFlame.resource.gold				= 3 * _initResorce.gold;
		TowerFlame.resource.rock				= 3 * _initResorce.rock;
		TowerFlame.resource.wood				= 3 * _initResorce.wood;
		
		TowerFlame.upgradeLevel 				= 1;
		
		allTowers.Add(TowerFlame);
		#endregion
		
		#region ICE

		TowerIce.type					= TowerType.Ice;

		TowerIce.title						= Messages.Instance.ingame_ICE_TOWER_TITLE;
		TowerIce.description				= Messages.Instance.ingame_ICE_TOWER_DESCRIPTION;

		TowerIce.skill.attack 			= AttackType.Both;

		TowerIce.skill.timeToBuild 		= 7;

		TowerIce.skill.range.init 		= 250;
		TowerIce.skill.range.current		= TowerIce.skill.range.init;

		TowerIce.skill.damage.init		= 2;
		TowerIce.skill.damage.current		= TowerIce.skill.damage.init;

		TowerIce.skill.fireRate.init		= 1f;
		TowerIce.skill.fireRate.current	= TowerIce.skill.fireRate.init;
		
		TowerIce.resource.gold			= 6 * _initResorce.gold;
		TowerIce.resource.rock			= 6 * _initResorce.rock;
		TowerIce.resource.wood			= 6 * _initResorce.wood;

		TowerIce.upgradeLevel 			= 1;
		
		allTowers.Add(TowerIce);
		#endregion
		
		#region SIGE

		TowerSige.type					= TowerType.Sige;

		TowerSige.title					= Messages.Instance.ingame_SIGE_TOWER_TITLE;
		TowerSige.description			= Messages.Instance.ingame_SIGE_TOWER_DESCRIPTION;

		TowerSige.skill.attack 			= AttackType.Ground;

		TowerSige.skill.timeToBuild 		= 7;

		TowerSige.skill.range.init 		= 200;
		TowerSige.skill.range.current		= TowerSige.skill.range.init;

		TowerSige.skill.damage.init		= 12;
		TowerSige.skill.damage.current	= TowerSige.skill.damage.init;

		TowerSige.skill.fireRate.init		= 2f;
		TowerSige.skill.fireRate.current	= TowerSige.skill.fireRate.init;
		
		TowerSige.resource.gold			= 9 * _initResorce.gold;
		TowerSige.resource.rock			= 9 * _initResorce.rock;
		TowerSige.resource.wood			= 9 * _initResorce.wood;

		TowerSige.upgradeLevel 			= 1;
		
		allTowers.Add(TowerSige);
		#endregion

		#region WATER

		TowerWater.type					= TowerType.Water;

		TowerWater.title					= Messages.Instance.ingame_WATER_TOWER_TITLE;
		TowerWater.description			= Messages.Instance.ingame_WATER_TOWER_DESCRIPTION;

		TowerWater.skill.attack 			= AttackType.Ground;

		TowerWater.skill.timeToBuild 		= 7;

		TowerWater.skill.range.init 		= 200;
		TowerWater.skill.range.current	= TowerWater.skill.range.init;

		TowerWater.skill.damage.init		= 4;
		TowerWater.skill.damage.current	= TowerWater.skill.damage.init;

		TowerWater.skill.fireRate.init	= 0.5f;
		TowerWater.skill.fireRate.current	= TowerWater.skill.fireRate.init;
		
		TowerWater.resource.gold			= 3 * _initResorce.gold;
		TowerWater.resource.rock			= 3 * _initResorce.rock;
		TowerWater.resource.wood			= 3 * _initResorce.wood;

		TowerWater.upgradeLevel 			= 1;

		allTowers.Add(TowerWater);
		#endregion
	}
	
	/// <summary>
	/// Appends in the order Dragoon, Enigma, Ice, Flame, Piglit, Samur; Portal is never filled.
	/// Only Dragoon gets life.current equal to init; the others get -1.
	/// </summary>
	private void InitLevelCreeps(Resource _initResorce)
	{
		#region DRAGOON

		CreepDragoon.type				= TDCreep.Type.Dragoon;
		CreepDragoon.attack			= AttackType.Air;
		
		CreepDragoon.life.init		= 10f;
		CreepDragoon.life.current	= CreepDragoon.life.init;

		CreepDragoon.baseDamage		= 1;

		CreepDragoon.speed			= 1f;
		
		allCreeps.Add(CreepDragoon);
		#endregion
		
		#region ENIGMA

		CreepEnigma.type				= TDCreep.Type.Enigma;
		CreepEnigma.attack			= AttackType.Ground;
		
		CreepEnigma.life.init		= 10f;
		CreepEnigma.life.current		= -1;
		
		CreepEnigma.baseDamage		= 1;
		
		CreepEnigma.speed			= 1f;
		
		allCreeps.Add(CreepEnigma);
		#endregion
		
		#region ICE

		CreepIce.type				= TDCreep.Type.Ice;
		CreepIce.attack			= AttackType.Ground;
		
		CreepIce.life.init		= 10f;
		CreepIce.life.current		= -1;

		CreepIce.baseDamage		= 1;

		CreepIce.speed			= 1f;
		
		allCreeps.Add(CreepIce);
		#endregion
		
		#region FLAME

		CreepFlame.type				= TDCreep.Type.Fire;
		CreepFlame.attack			= AttackType.Ground;
		
		CreepFlame.life.init		= 10f;
		CreepFlame.life.current	= -1;

		CreepFlame.baseDamage		= 1;
		
		CreepFlame.speed			= 1f;
		
		allCreeps.Add(CreepFlame);
		#endregion
		
		#region PIGLIT

		CreepPiglit.type				= TDCreep.Type.Piglit;
		CreepPiglit.attack			= AttackType.Ground;
		
		CreepPiglit.life.init		= 10f;
		CreepPiglit.life.current	= -1;

		CreepPiglit.baseDamage		= 1;
		
		CreepPiglit.speed			= 1f;
		
		allCreeps.Add(CreepPiglit);
		#endregion

		#region SAMUR
		
		// Samur differs from the others: it has 1000 life, 25 base damage and a speed of 0.
		CreepSamur.type				= TDCreep.Type.Samur;
		CreepSamur.attack			= AttackType.Ground;
		
		CreepSamur.life.init		= 1000f;
		CreepSamur.life.current	= -1;
		
		CreepSamur.baseDamage		= 25;
		
		CreepSamur.speed			= 0f;
		
		allCreeps.Add(CreepSamur);
		#endregion
	}

	/// <summary>
	/// Adds num, 3 times num and 5 times num. Mathf.RoundToInt rounds halves to even, so num 2.5
	/// adds gold 2, rock 8 and wood 12.
	/// </summary>
	public void AddToResource(float num)
	{
		DataManager.Instance.Gold 	+= Mathf.RoundToInt(num * 1f);
		DataManager.Instance.Rock 	+= Mathf.RoundToInt(num * 3f);
		DataManager.Instance.Wood 	+= Mathf.RoundToInt(num * 5f);
	}

	/// <summary>
	/// Finds objects by the tag Tower, and each one must carry a TDTower component. Only towers
	/// whose Enable is true get their collider switched.
	/// </summary>
	public void ActivateAllTowers(bool state)
	{
		GameObject[] towers = GameObject.FindGameObjectsWithTag("Tower");

		foreach (GameObject t in towers) 
		{
			if (t.GetComponent<TDTower>().Enable)
			{
				t.collider.enabled = state;
			}
		}
	}

	/// <summary>
	/// Restores normal time and moves CurrentLevel and NextLevel up one. Below bastion 21 it also
	/// advances DataManager. Level wraps at 5: Level 4 becomes 5, is set back to 0, and Season goes
	/// up by one. From 21 on, there is no increment and no scene load, but TopBastion can still
	/// rise by one and the data is saved.
	/// </summary>
	public void Advancing()
	{
		Time.timeScale = 1f;

		CurrentLevel.bastion++;
		NextLevel.bastion = CurrentLevel.bastion + 1;

		if (DataManager.Instance.Bastion < 21)
		{
			DataManager.Instance.Bastion++;
			DataManager.Instance.Level++;
			
			if (DataManager.Instance.Level == 5)
			{
				DataManager.Instance.Level = 0;
				DataManager.Instance.Season++;
			}
			
			LoadScene("1_story");
		}

		if (DataManager.Instance.TopBastion < DataManager.Instance.Bastion)
		{
			DataManager.Instance.TopBastion ++;
		}
		
		DataManager.Instance.SetDataSaved();
	}

	/// <summary>
	/// Raises TopBastion to at least Bastion + 1; for example, Bastion 3 with TopBastion 3 gives 4.
	/// It saves before reloading the story scene, and reloads only below bastion 21.
	/// </summary>
	public void Replay()
	{
		Time.timeScale = 1f;
		
		if (DataManager.Instance.TopBastion < DataManager.Instance.Bastion + 1)
		{
			DataManager.Instance.TopBastion = DataManager.Instance.Bastion + 1;
		}
		
		DataManager.Instance.SetDataSaved();
		
		if (DataManager.Instance.Bastion < 21)
		{
			LoadScene("1_story");
		}
	}

	/// <summary>
	/// _count / 200 is integer division, so the exponent is 0 below 200 and the result is default +
	/// 1. For example, count 250 and default 10 give 10 + 250 = 260.
	/// </summary>
	public float IncreaseSkillFormula(int _count, int _defaultValue)
	{
		return _defaultValue + UnityEngine.Mathf.Pow(_count, (_count/200));
	}

	/// <summary>
	/// Changes the stored value and returns it. In story mode, life 10 at Level 2 becomes 10 + 0.25
	/// + 0.5 = 10.75; in the other mode it becomes 15.
	/// </summary>
	public float IncreaseLifeCreep()
	{
		if (LevelManager.Instance.gameMode == LevelManager.GameMode.Story)
		{
			lifeCreep += lifeCreep* 0.025f + DataManager.Instance.Level * 0.25f;
		}
		else
		{
			lifeCreep += lifeCreep* 0.5f;
		}
		
		return lifeCreep;
	}

	/// <summary>
	/// _count / 70 is integer division, so Tan(0) = 0 below 70 and the result is count + default.
	/// For example, count 5 and default 3 give 8, while count 70 and default 3 give 74 + tan(1) ≈
	/// 75.557, which rounds to 76.
	/// </summary>
	public int IncreaseSkillFormulaUpTower(int _count, int _defaultValue)
	{
		return UnityEngine.Mathf.RoundToInt(UnityEngine.Mathf.Tan(_count/70) + (_count+1) + (_defaultValue-1));
	}

	/// <summary>
	/// Sets the same 120/300/600 stock that InitLevelSurvival starts with.
	/// </summary>
	public void ResetResources()
	{
		DataManager.Instance.Gold = 120;
		DataManager.Instance.Rock = 300;
		DataManager.Instance.Wood = 600;
	}
	#endregion
}
