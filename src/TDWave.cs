/*
 * One wave of creeps. StartWave picks the prefab and ObjectPool for the creep type. It then
 * schedules CreateCreep to repeat every delay seconds for a mob wave, or to run once for a boss.
 * CreateCreep reuses a pooled creep or instantiates one, parents it under the wave, and wires up
 * its path, pool, wave and mob type. Once every creep has spawned and no children remain,
 * LateUpdate destroys the wave and raises DestroyedWave.
 */
using UnityEngine;

public class TDWave : MonoBehaviour {
	#region Variables
	
	public delegate void destroyed(TDWave _wave);
	public event destroyed DestroyedWave;
	public Transform[] prefabCreeps;
	private Transform selectedPrefabCreep;
	public int index = -1;
	private int numOfCreeps  = -1, delayBetweenCreeps = -1;
	private int counterCreep;
    private int thisCounterCreep = -1;
	private GameObject[] paths;
	public TDCreep.Type type;
	private DataStorage.MobType mobType;
	
	private bool canCheckCreepNum = false;
	
	public LevelManager managerRef;
	public ObjectPool poolCreepRef;
	
	private Texture2D creepTexture;
	
	/// <summary>
	/// This counter is shared by all waves, and Awake increments it, so wave indexes start at 1.
	/// </summary>
	public static int waveCount = 0;
	
	#endregion
	
	#region Properties
	
	public int NumOfCreeps {
		get {
			return numOfCreeps;
		}
		set {
			numOfCreeps = value;
			// Setting the count also resets the remaining-spawn counter that LateUpdate waits on.
			thisCounterCreep = value;
		}
	}
	
	public int DelayBetweenCreeps {
		get {
			return delayBetweenCreeps;
		}
		set {
			delayBetweenCreeps = value;
		}
	}
	#endregion
	
	#region New Methods
	
	//set number of generation creep, each interval
	public void StartWave(int _numOfCreeps, int _delayBetweenCreeps, TDCreep.Type _type, DataStorage.MobType _mobType)
	{
        // The pool is the child of the level's pool object whose name matches the creep type, for
        // example Ice.
        poolCreepRef = managerRef.poolCreepRef.transform.FindChild(_type.ToString()).GetComponent<ObjectPool>();
		canCheckCreepNum = false;
		// There is no break, so if several prefabs share the type, the last one is used.
		foreach(Transform _prefabCreep in prefabCreeps)
		{
			if (_prefabCreep.GetComponent<TDCreep>().type == _type)
			{
				selectedPrefabCreep = _prefabCreep;
			}
		}
		
		type = _type;
		mobType = _mobType;
		
		NumOfCreeps = _numOfCreeps;
		DelayBetweenCreeps = _delayBetweenCreeps;
		
		if (_type != TDCreep.Type.Ice)
		{
			// Each type has three textures, so type index 2 picks entry 6, 7 or 8. Ice creeps get
			// no texture.
			creepTexture = managerRef.creepsTextures[(int)_type * 3 + Random.Range(0,3)];
		}
		
		if (_mobType == DataStorage.MobType.Mob)
		{
			// The first creep spawns after one second, then one more every delay seconds until
			// EndWave or StopGeneratingCreeps cancels.
			InvokeRepeating("CreateCreep", 1, _delayBetweenCreeps);
		}
		else
		{
			// A boss wave spawns its single creep once, one second after the call.
			Invoke("CreateCreep", 1);
		}
	}
	
	public void StopGeneratingCreeps()
	{
		CancelInvoke("CreateCreep");
	}
	
	#endregion Public Methods
	
	#region Methods
	
	//delete this script
	void DestroyWave()
	{
		DataStorage.Instance.destroyedWave = index;
		
		if (DestroyedWave != null)
		{
			DestroyedWave(this);
		}
		Destroy(gameObject);
	}
	
	//check if wave was finish to generate creeps
	void EndWave()
	{
		// This check runs before counterCreep is incremented. With 5 creeps, the repeat is
		// cancelled during the fifth spawn, while counterCreep is still 4.
		if (this.counterCreep == NumOfCreeps- 1)
		{
			CancelInvoke("CreateCreep");
		}
	}
	
	void Awake() {
		DataStorage.Instance.IncreaseLifeCreep();
		waveCount++;
		index = waveCount;
		name = "Wave_" + index;
		
		paths = GameObject.FindGameObjectsWithTag("Path");
	}
	
	void LateUpdate()
	{
		// canCheckCreepNum keeps a wave that has not spawned yet, and so has no children, from
		// ending at once.
		if(canCheckCreepNum && transform.childCount == 0 && this.thisCounterCreep == 0)
		{
			DestroyWave();
		}
	}
	
	void CreateCreep()
	{
		// Each creep follows a random path chosen from the objects tagged Path, collected in
		// Awake.
		Path path = paths[Random.Range(0, paths.Length)].GetComponent<Path>();
		Transform prefabCreep;
		if (poolCreepRef.Length > 0)
		{
			prefabCreep = poolCreepRef.New();
		}
		else
		{
			prefabCreep = Instantiate(selectedPrefabCreep) as Transform;
		}
		prefabCreep.name = selectedPrefabCreep.GetComponent<TDCreep>().type.ToString() + "_" + counterCreep;
		// Parenting the creep under the wave is what lets LateUpdate count living creeps through
		// childCount.
		prefabCreep.parent = transform;
		
		prefabCreep.GetComponent<TDCreep>().managerRef = managerRef;
		prefabCreep.GetComponent<TDCreep>().poolRef = poolCreepRef;
		prefabCreep.GetComponent<TDCreep>().pathToFollow = path;
		prefabCreep.GetComponent<TDCreep>().wave = this;
		prefabCreep.GetComponent<TDCreep>().mobType = mobType;
		if (type != TDCreep.Type.Ice)
		{
			prefabCreep.GetComponent<TDCreep>().SetMeshesTexture(creepTexture);
		}
		
		// Reset is called last, after every reference on the creep has been assigned.
		prefabCreep.GetComponent<TDCreep>().Reset();
		
		EndWave();
		counterCreep++;
		thisCounterCreep--;
		canCheckCreepNum = true;
	}
	
	#endregion
}
