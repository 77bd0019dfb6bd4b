/*
 * Schedules waves. StartWave calls New after one second and, when Loop is set, repeats it at a
 * fixed interval. New instantiates a TDWave under this object, picks its creep type from the
 * level's tables, and starts it as a mob or boss wave. Its DestroyedWave event is forwarded, and
 * that also clears ExistWave. DestroyWave and StopWaveCreeps disable the town base, stop spawning
 * and scheduling, then kill or halt every creep tagged Creep.
 */
using UnityEngine;

public class  TDWaves : MonoBehaviour {
	#region Variables

    public delegate void destroyed(TDWave _wave);
    public event destroyed DestroyedWave;

    public TDWave wavePrefab;
	public LevelManager managerRef;

    TDCreep.Type creepType;

    bool _existWave;
	TDWave cWave;
	
	bool _loop = true;

	#endregion
	
	#region Properties

    public bool ExistWave
    {
        get
        {
            return _existWave;
        }
    }

	public bool Loop
	{
		get 
		{
			return _loop;
		}
		set
		{
			_loop = value;
		}
	}
	
	#endregion

	#region Methods

	//call function New
	public void StartWave()
	{
		// While a wave exists, a repeated start request is ignored.
		if (_existWave == true)
		{
			return;
		}
		// Example: a delay of 2, 10 creeps and 5 seconds between waves give a new wave every 25
		// seconds.
		int intervalWave = (managerRef.DelayBetweenCreeps * managerRef.NumOfCreeps) + managerRef.DelayBetweenWaves;
		if (_loop == true)
		{
			InvokeRepeating("New", 1, intervalWave);
		}
        else
        {
            Invoke("New", 1);
        }
	}
	
	//cancel method next wave
	public void Stop()
	{
		CancelInvoke("New");
        _existWave = false;
	}
	
	//generate object new TDWave, set script properties
	public void New()
	{
        cWave = Instantiate(wavePrefab, Vector3.zero, Quaternion.identity) as TDWave;
		cWave.transform.parent = transform;
		
		cWave.managerRef = managerRef;
		
		cWave.DestroyedWave += HandleDestroyedWave;
		
		for (int i = 0; i < managerRef.wavesOfTypes.Length; i++ )
		{
			// wavesOfTypes lists wave numbers where the type changes, and it is compared with
			// waveCount after the new wave was instantiated. With no match, the previous type is
			// kept.
			if (managerRef.wavesOfTypes[i] == TDWave.waveCount)
			{
				creepType = managerRef.creepTypes[i];
			}
		}

		// Past the last listed wave, or when the table is empty, the creep type is chosen at
		// random.
		if (managerRef.wavesOfTypes.Length == 0 || TDWave.waveCount > managerRef.wavesOfTypes[managerRef.wavesOfTypes.Length - 1])
		{
			creepType = managerRef.creepTypes[Random.Range(0, managerRef.creepTypes.Length)];
		}

		
		// Every wave whose index is a multiple of RateBossWave is a one-creep boss wave. With a
		// rate of 5, these are waves 5, 10 and 15.
		if (cWave.index % managerRef.RateBossWave != 0)
		{
			cWave.StartWave(managerRef.NumOfCreeps, managerRef.DelayBetweenCreeps, creepType, DataStorage.MobType.Mob);
		}
		else 
		{
			cWave.StartWave(1, managerRef.DelayBetweenCreeps, creepType, DataStorage.MobType.Boss);
		}
		DataStorage.Instance.lastWave = cWave;
		
		// The sound key is the lowercase type name followed by _wave, for example ice_wave.
		SoundStorage.Instance.PlayEffect(creepType.ToString().ToLower() + "_wave", cWave.gameObject);
		_existWave = true;
	}
	
	public void DestroyWave()
	{
		LevelManager.Instance.townBaseRef.Enable = false;
		
		if (cWave != null)
		{
			cWave.StopGeneratingCreeps();
		}
		
		// Stop also clears ExistWave, so a later StartWave can schedule again.
		Stop();
		foreach (GameObject _creep in GameObject.FindGameObjectsWithTag("Creep"))
		{
			_creep.GetComponent<TDCreep>().Die();
		}
	}
	
	public void StopWaveCreeps()
	{
		LevelManager.Instance.townBaseRef.Enable = false;
		
		if (cWave != null)
		{
			cWave.StopGeneratingCreeps();
		}
		
		Stop();
		foreach (GameObject _creep in GameObject.FindGameObjectsWithTag("Creep"))
		{
			// Unlike DestroyWave, this halts the creeps instead of killing them.
			_creep.GetComponent<TDCreep>().Stop();
		}
	}

	void HandleDestroyedWave (TDWave _wave)
	{
        if (DestroyedWave != null)
        {
            DestroyedWave(_wave);
        }
        // Clearing this flag lets StartWave run again once the wave has ended.
        _existWave = false;
        _wave.DestroyedWave -= HandleDestroyedWave;
	}

	#endregion Methods
}
