/*
 * Runs one level scene. Awake publishes this object as LevelManager.Instance. Start resets the
 * time scale and the static creep, tower and wave counters, initializes the shared data, message
 * and prefab singletons in a fixed order, then copies the current level's settings and starts
 * waves depending on gameMode. PauseGame and ResumeGame work as a pair: they mute or restore
 * tagged audio, hide or show the screen UI, and freeze or restore Time.timeScale. The scale in use
 * when pausing is kept in a static field so that ResumeGame can put it back.
 */
using UnityEngine;
using System.Collections;
using System;

public class LevelManager : MonoBehaviour
{
    public GameMode gameMode;
    public static LevelManager Instance;

    public bool isPaused;

    public GameObject[] seasons;
    public DataStorage.TowerType[] towers;
    public TDCreep.Type[] creepTypes;
    public int[] wavesOfTypes;

    #region PREFABS
    public Texture2D[] creepsTextures;

    public GameObject poolAmmoRef;    
    public GameObject poolCreepRef;    
    public GameObject poolEffRef;
    public GameObject poolSoundEffRef;

    public GameObject bgSoundRef;

    public TDWaves wavesRef;    
    public TDTownBase townBaseRef;    
    public SUIRoot suiRootRef;

    public int NumOfCreeps = -1;
    public int DelayBetweenCreeps = -1;
    public int DelayBetweenWaves = -1;
    public int RateBossWave = -1;

    #endregion

    private int bastion = -1;
    private TDCreep.Type creep;
    private static float initTimeScale = 1f;

    public enum GameMode { None, Story, Survival };

    void Awake ()
    {
        Instance = this;
    }

    IEnumerator Start ()
    {
        // Time.timeScale keeps its value across scene loads, so a level entered while paused would
        // otherwise start frozen.
        Reset();

        DataStorage.Instance._selectedTowerEnum.IsSet = false;
        DataStorage.Instance.LifeCreep = 10;

        // These counters are static, so they keep the previous level's values unless they are
        // zeroed here.
        TDCreep.deadCreepCount = 0;
        TDCreep.creepCount = 0;
        TDTower.towerCount = 0;
        TDWave.waveCount = 0;

        Messages.Instance.Init();

        DataStorage.Instance.SetLevels();
        DataStorage.Instance.InitGame();
        PrefabsManager.Instance.Init();

		// SetLevel indexes levels[bastion - 1], so Bastion must be at least 1; for example,
		// Bastion 3 picks levels[2].
		bastion = DataManager.Instance.Bastion;

        if (gameMode == GameMode.Story)
        {
            SetLevel();
            DataStorage.Instance.InitLevelStory();

            // Story levels with a bastion above 4 loop their waves, start them right away and
            // enable the town base; lower story bastions start neither here.
            if (bastion > 4) { wavesRef.Loop = true; wavesRef.StartWave(); townBaseRef.Enable = true; }
        }

        if (gameMode == GameMode.Survival)
        {
            DataStorage.Instance.InitLevelSurvival();
            wavesRef.StartWave();
            townBaseRef.Enable = true;
        }

        SoundStorage.Instance.PlayMobile("bg_ingame", bgSoundRef, SoundStorage.SoundType.Music, true);

        suiRootRef.Active = true;

        Debug.Log(Application.persistentDataPath);

        yield return new WaitForSeconds(12);
    }

    /// <summary>
    /// Copies the tower, creep and wave settings of the current story level into the public fields,
    /// replacing any inspector values; it is called only in Story mode.
    /// </summary>
    void SetLevel()
    {
        towers = DataStorage.Instance.levels[bastion - 1].towersType;
        creepTypes = DataStorage.Instance.levels[bastion - 1].creepsType;
        wavesOfTypes = DataStorage.Instance.levels[bastion - 1].wavesOfTypes;
        NumOfCreeps = DataStorage.Instance.levels[bastion - 1].numOfCreeps;
        DelayBetweenCreeps = DataStorage.Instance.levels[bastion - 1].delayBetweenCreeps;
        DelayBetweenWaves = DataStorage.Instance.levels[bastion - 1].delayBetweenWaves;
        RateBossWave = DataStorage.Instance.levels[bastion - 1].rateBossWave;
    }

    #region Actions
    public void PauseGame()
    {
        StartCoroutine("Pause");
    }

    /// <summary>
    /// Mutes every Audio-tagged object that has an AudioSource, records the current time scale and
    /// hides the screen UI. After 0.3 s of scaled time it drops the time scale to almost zero. The
    /// wait lets the hide animation run before time stops, and it gives ResumeGame a window to
    /// cancel the freeze.
    /// </summary>
    IEnumerator Pause()
    {
        foreach (var item in GameObject.FindGameObjectsWithTag("Audio"))
        {
            if (item.audio != null)
            {
                item.audio.volume = 0;
            }
        }

        isPaused = true;
        // If the game was sped up to 3, that 3 is the value ResumeGame restores.
        initTimeScale = Time.timeScale;
        suiRootRef.HideSUI();        
        yield return new WaitForSeconds(0.3f);
        Time.timeScale = 0.000001f;
    }

    public void ResumeGame()
    {
        // Stopping by name works because PauseGame started the coroutine by name; resuming within
        // the 0.3 s wait keeps the time scale from ever being lowered.
        StopCoroutine("Pause");
        foreach (var item in GameObject.FindGameObjectsWithTag("Audio"))
        {
            if (item.audio != null)
            {
                // Volume comes back at the stored user setting, not at each source's earlier
                // value.
                item.audio.volume = DataManager.Instance.VolumeMobile;
            }
        }


        Time.timeScale = initTimeScale;
        suiRootRef.ShowSUI();
        isPaused = false;
    }

    public void Reset()
    {
        isPaused = false;
        Time.timeScale = 1;
    }

    /// <summary>
    /// Every Tower-tagged object must carry a TDTower component, otherwise GetComponent returns
    /// null here.
    /// </summary>
    public void StopTowersToShoot()
    {
        foreach (var item in GameObject.FindGameObjectsWithTag("Tower"))
        {
            item.GetComponent<TDTower>().Stop();
        }
    }
    #endregion
}    
