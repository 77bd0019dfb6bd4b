/// <summary>
/// Holds game-wide state in one lazily created shared instance: resource counts, mobile volume,
/// progress indices and a star string. The Gold, Rock, Wood and VolumeMobile setters raise an event
/// carrying the new value, while the other setters just store it. Progress is kept in a SaveFile
/// named "settings", and fileSettingsSave is only assigned in CreateSaveFile, so GetSavedData and
/// SetDataSaved need it to have run first.
/// </summary>
public class DataManager
{

	public  enum ResourceType : int {
		Gold,
		Rock,
		Wood,
		None
	}

	public delegate void changeVolume(float _volume, VolumeType _type);
	public enum VolumeType : int {
		Music,
		Effect,
		Voice,
		Mobile
	}

	public delegate void resoucesChanged(ResourceType type, int val);
	public enum Platform : int {
		Android,
		iOS,
		OSX,
		WIN
	}
	private Platform _platformType;

	public Platform PlatformType {
		get { return _platformType; }
	}
	
	/// <summary>
	/// Created on the first read of Instance; every later read returns that same object.
	/// </summary>
	private static DataManager instance;

	public event changeVolume ChangeVolume;
	public event resoucesChanged ResourcesChanged;

	private SaveFile fileSettingsSave;

	private int _indexSeason;
	private int _indexLevel;
	private int _bastion;
	private float _volumeMobile = 1f;
	private int _rGold = 120;
	private int _rRock = 300;
	private int _rWood = 600;
	private int _topBastion = 1;
	public  string _strLevelStars = "00000000000000000000";
	
	public static DataManager Instance {
		get {
			if (instance == null) {
				instance = new DataManager ();
			}
			return instance;
		}
	}

	public int Season {
		get {
			return _indexSeason;
		}
		set {
			_indexSeason = value;
		}
	}

	public int Level {
		get {
			return _indexLevel;
		}
		set {
			_indexLevel = value;
		}
	}

	public int Bastion {
		get {
			return _bastion;
		}
		set {
			_bastion = value;
		}
	}

	public int Gold {
		get {
			return _rGold;
		}
		set {
			_rGold = value;
			if (ResourcesChanged != null)
				ResourcesChanged (ResourceType.Gold, _rGold);
		}
	}

	public int Rock {
		get {
			return _rRock;
		}
		set {
			_rRock = value;
			if (ResourcesChanged != null)
				ResourcesChanged (ResourceType.Rock, _rRock);
		}
	}

	public int Wood {
		get {
			return _rWood;  
		}
		set {
			_rWood = value;
			if (ResourcesChanged != null)
				ResourcesChanged (ResourceType.Wood, _rWood);
		}
	}

	public float VolumeMobile {
		get {
			return _volumeMobile;  
		}
		set {
			_volumeMobile = value;
			if (ChangeVolume != null) {
				ChangeVolume (value, VolumeType.Mobile);
			}
		}
	}

	/// <summary>
	/// Reads the static counter that TDCreep.Die raises for each killed creep, so the score is
	/// shared by all creeps and not stored here.
	/// </summary>
	public int Score {
		get {
			return TDCreep.deadCreepCount;
		}
	}

	/// <summary>
	/// Only ever rises: setting 3 while 5 is stored leaves 5, and setting 7 stores 7.
	/// </summary>
	public int TopBastion {
		get {
			return _topBastion;
		}
		set {
			if(value > _topBastion)
				_topBastion = value;
		}
	}

	public string LevelStars {
		get {
			return _strLevelStars;
		}
		set {
			_strLevelStars = value;
		}
	}



	/** Sauvegarde **/
	public void CreateSaveFile()
	{
		try
		{
			fileSettingsSave = new SaveFile( "settings", false );
			GetSavedData();
		}
		catch (System.IO.IOException)
		{
			// Reached when opening the existing file throws IOException. The new file is seeded
			// from the current fields, so if nothing set them earlier it stores topBastion 1,
			// season 0, level 0 and the default star string.
			fileSettingsSave = new SaveFile( "settings", true );
			fileSettingsSave.addFlag("topBastion", _topBastion);
			fileSettingsSave.addFlag("season", _indexSeason);
			fileSettingsSave.addFlag("level", _indexLevel);
			fileSettingsSave.addFlag("levelStars", _strLevelStars);			
			fileSettingsSave.write();
		}
	}

	public void GetSavedData()
	{
		// This goes through the TopBastion setter, so a stored value below the current one, which
		// starts at 1, is ignored.
		TopBastion = fileSettingsSave.getValueAsInt("topBastion");
		Season = fileSettingsSave.getValueAsInt("season");
		Level = fileSettingsSave.getValueAsInt("level");
		_strLevelStars = fileSettingsSave.getValueAsText("levelStars");
	}
	
	public void SetDataSaved()
	{
		// The flags written here must match the names read in GetSavedData.
		fileSettingsSave.setFlag("topBastion", _topBastion);
		fileSettingsSave.setFlag("season", _indexSeason);
		fileSettingsSave.setFlag("level", _indexLevel);
		fileSettingsSave.setFlag("levelStars", _strLevelStars);

		fileSettingsSave.write();
	}

	
}
