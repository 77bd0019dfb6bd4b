/*
 * Tower-build button shown in the screen UI. A mouse press animates the button, plays its sound
 * and loads the cost for its towerType. If there is a SelectedTowerSUI listener, it also shows the
 * needs panel and notifies that listener. A tower is built on DataStorage's selected cell only
 * when the click count has reached 2 and the resources cover the cost, which is then deducted.
 * ShowWithMotion, Show, HideWithMotion and Hide move the button between its start position and
 * that position mirrored in y, leaving it inactive when hidden.
 */
using UnityEngine;

public class SUITower : Button2D
{
    public delegate void selectedTowerSUI(SUITower tower);

    public SUIRoot rootRef;
    public SoundType soundType = SoundType.None;

    public TDTower towerPrefab;
    public DataStorage.Tower dataTower;

    public DataStorage.TowerType towerType = DataStorage.TowerType.None;

    public int _clickCount = 0;
    public int ClickCount
    {
        get { return _clickCount; }
        set { _clickCount = value; }
    }

    private float animDuration = 0.25F;

    public enum SoundType
    {
        None, Music, Effect, Voice
    }
   
    public event selectedTowerSUI SelectedTowerSUI;

    void Start()
    {
        gameObject.layer = 17;

        if (soundType != SoundType.None)
        {
            // A sound type other than None tags the button with that type's name plus an s prefix,
            // for example sEffect.
            tag = "s" + soundType.ToString();
        }
    }

    void OnMouseDown()
	{	
        iTween.PunchScale(gameObject, iTween.Hash("amount", Vector3.one * 0.5F, "time", animDuration));
        audio.Play();

        // Loading the cost first means listeners see this tower's data when SelectedTowerSUI
        // fires.
        GetTowerData();
        if (SelectedTowerSUI != null)
        {
            rootRef.needsInfoRef.Active = true;
            SelectedTowerSUI(this);
        }

        // Building needs a _clickCount of 2 or more, and reaching it resets the count to 0, so the
        // next build needs the count raised again. Below 2, the press ends after the selection
        // steps above.
        if (_clickCount >= 2) _clickCount = 0;
        else return;		

		// HasEnoughResources deducts the cost when it succeeds, so resources are spent before the
		// tower is created.
		if ( !HasEnoughResources())
        {
            return;
        }        

        // A selected cell is required here; placing the tower marks that cell as occupied and
        // clears the selection.
        TDTower t = Instantiate(towerPrefab,  DataStorage.Instance.SelectedCell.transform.position, Quaternion.identity) as TDTower;
        t.icon = this.GetComponent<SpriteRenderer>();
        t.Build(DataStorage.Instance.SelectedCell);
        DataStorage.Instance.SelectedCell.IsEmpty = false;
        DataStorage.Instance.SelectedCell = null;
	}
	
	public void ShowWithMotion()
	{
		Active = true;
		// Clicks stay disabled during the slide; CompleteShow enables them when iTween finishes.
		Enable = false;
		iTween.MoveTo(gameObject, iTween.Hash("position", StartPosition3D, "time" , animDuration, "easetype", iTween.EaseType.easeInBack, "oncomplete", "CompleteShow", "oncompletetarget", gameObject));
	}
	
	public void Show()
	{
		Position = StartPosition;
		CompleteShow();
	}
	
	public void HideWithMotion()
	{
		Enable = false;
		// The hidden position mirrors the start in y, so a start y of 2 hides at y -2.
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(StartPosition3D.x, -StartPosition3D.y, StartPosition3D.z), "time" , animDuration, "easetype", iTween.EaseType.easeInBack, "oncomplete", "CompleteHide", "oncompletetarget", gameObject));
	}
	
	public void Hide()
	{
        Position = new Vector2(StartPosition.x, -StartPosition.y);
        CompleteHide();
	}
	
	void CompleteShow()
	{
		Active = true;
		Enable = true;
	}
	
	void CompleteHide()
	{
		Active = false;
	}

    /// <summary>
    /// A towerType that is not listed, such as None, leaves dataTower as it was.
    /// </summary>
    void GetTowerData()
    {
        switch (towerType)
        {
            case DataStorage.TowerType.Air:
                dataTower = DataStorage.Instance.TowerAir;
                break;
            case DataStorage.TowerType.Arrow:
                dataTower = DataStorage.Instance.TowerArrow;
                break;
            case DataStorage.TowerType.Fire:
                dataTower = DataStorage.Instance.TowerFlame;
                break;
            case DataStorage.TowerType.Ice:
                dataTower = DataStorage.Instance.TowerIce;
                break;
            case DataStorage.TowerType.Sige:
                dataTower = DataStorage.Instance.TowerSige;
                break;
            case DataStorage.TowerType.Water:
                dataTower = DataStorage.Instance.TowerWater;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Checks all three costs together and deducts them only if every one is covered. Otherwise it
    /// deducts nothing and highlights in red each resource that falls short; with a cost of 50 gold
    /// against 40 owned, only gold turns red.
    /// </summary>
    bool HasEnoughResources()
    {
        if (dataTower.resource.gold <= DataManager.Instance.Gold &&
			dataTower.resource.rock <= DataManager.Instance.Rock &&
			dataTower.resource.wood <= DataManager.Instance.Wood)
        {
            DataManager.Instance.Gold -= dataTower.resource.gold;
            DataManager.Instance.Rock -= dataTower.resource.rock;
            DataManager.Instance.Wood -= dataTower.resource.wood;
            return true;
        }

        if (dataTower.resource.gold > DataManager.Instance.Gold) rootRef.needsInfoRef.gold.Highlight(Color.red);
        if (dataTower.resource.rock > DataManager.Instance.Rock) rootRef.needsInfoRef.rock.Highlight(Color.red);
        if (dataTower.resource.wood > DataManager.Instance.Wood) rootRef.needsInfoRef.wood.Highlight(Color.red);

        return false;
    }

    void OnDisable()
    {
        // Disabling the button forgets any clicks counted toward a build.
        _clickCount = 0;
    }
}
