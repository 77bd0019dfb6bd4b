/*
 * Runs the tutorial as a step counter, Index, into Messages.Instance.tutsTxts. Each arrow click
 * shows the text at Index and advances it, and Next then performs the action keyed to the new
 * Index. playTuts gates progress: a step that waits on the player sets it false, so the next click
 * only hides the panel. Game-event handlers (cell or tower selection, a destroyed wave, a resource
 * change) then set Index, set playTuts true and resume. Init picks the starting step and the
 * allowed tower types from DataManager.Instance.Bastion, and most handlers subscribe or
 * unsubscribe themselves as steps pass.
 */
using UnityEngine;

public class SUITutorial : SUI {

	public SUIRoot rootRef;
	public Label2D txt;
	public Button2D btnArrow;
	
	private TDCell cell;
	private GameObject arrow;
	private int _index;
	public int Index {
		get { return _index; }
		set { _index = value; }
	}
	
	public string Text {
		get { return txt.Text; }
		set { txt.Text = value; }
	}
	
	private bool playTuts;
	private Transform platform;
	
	private void OnEnable()
	{
		// Init runs on every enable, not only the first; its Bastion checks only move Index while
		// it is still 0, so a later enable resumes at the current step and shows its text.
		StartCoroutine("Init");
	}
	
	// Use this for initialization
	private System.Collections.IEnumerator Start () {
		// A zero-second wait still pushes the rest of Start to a later frame.
		yield return new WaitForSeconds(0f);
		// The tagged arrow stays hidden until the step-3 branch of Next drops it onto the target
		// cell.
		if(GameObject.FindWithTag("Arrow") != null){
			arrow = GameObject.FindWithTag("Arrow").gameObject;
			arrow.SetActive(false);
		}
		// Configurar el text para que tenga la propiedad Teleprint funcional
		txt.LengthMax = 35;
		visiblePosition = StartPosition3D;
		hiddenPosition = new Vector3(
			-StartPosition3D.x,
			StartPosition3D.y,
			StartPosition3D.z);
		playTuts = true;
		
		LevelManager.Instance.wavesRef.DestroyedWave += HandleDestroyedWave;
		btnArrow.Click += HandleClick;
		
		Hide();
	}
	
	private void HandleResourcesChanged ( DataManager.ResourceType type, int val )
	{
		// Step 7 waits for any resource change: the building arrows shown in Next are removed and
		// the handler unsubscribes, so only the first change counts.
		if(Index == 7){
			LevelManager.Instance.townBaseRef.TownHall.HideArrow();
			LevelManager.Instance.townBaseRef.StoneMine.HideArrow();
			LevelManager.Instance.townBaseRef.LumberMill.HideArrow();
			DataManager.Instance.ResourcesChanged -= HandleResourcesChanged;
			playTuts = true;
			Index = 7;
			// Go to Next
			rootRef.tutorialRef.Active = true;
		}
		// Step 11 resumes only once advanceRef.CheckResources passes; until then the handler stays
		// subscribed and re-checks on every later change.
		if(Index == 11){
			if(!rootRef.advanceRef.CheckResources()){
				return;
			}
			playTuts = true;
			Index = 11;
			if(rootRef.tutorialRef.Active){
				HandleClick(btnArrow);
			}
			else{ rootRef.tutorialRef.Active = true; }
			DataManager.Instance.ResourcesChanged -= HandleResourcesChanged;
		}
	}

	private System.Collections.IEnumerator Init()
	{
		yield return new WaitForSeconds(0.06f);
		
		// Each bastion starts at its own step (1 at 0, 2 at 13, 3 at 16, 4 at 19) and limits the
		// tower menu to the types unlocked so far. Bastion 1 also hides advanceRef and the pause
		// button.
		if(DataManager.Instance.Bastion == 1 && Index == 0){
			Index = 0;
			LevelManager.Instance.suiRootRef.towersRef.types = new DataStorage.TowerType[1];
			LevelManager.Instance.suiRootRef.towersRef.types[0] = DataStorage.TowerType.Arrow;
			rootRef.advanceRef.Hide();
			rootRef.menuRef.btnPause.Active = false;
		}
		if(DataManager.Instance.Bastion == 2 && Index == 0){
			Index = 13;
			LevelManager.Instance.suiRootRef.towersRef.types = new DataStorage.TowerType[2];
			LevelManager.Instance.suiRootRef.towersRef.types[0] = DataStorage.TowerType.Arrow;
			LevelManager.Instance.suiRootRef.towersRef.types[1] = DataStorage.TowerType.Ice;
		}
		if(DataManager.Instance.Bastion == 3 && Index == 0){
			Index = 16;
			LevelManager.Instance.suiRootRef.towersRef.types = new DataStorage.TowerType[3];
			LevelManager.Instance.suiRootRef.towersRef.types[0] = DataStorage.TowerType.Arrow;
			LevelManager.Instance.suiRootRef.towersRef.types[1] = DataStorage.TowerType.Ice;
			LevelManager.Instance.suiRootRef.towersRef.types[2] = DataStorage.TowerType.Water;
		}
		if(DataManager.Instance.Bastion == 4 && Index == 0){
			Index = 19;
			LevelManager.Instance.suiRootRef.towersRef.types = new DataStorage.TowerType[4];
			LevelManager.Instance.suiRootRef.towersRef.types[0] = DataStorage.TowerType.Arrow;
			LevelManager.Instance.suiRootRef.towersRef.types[1] = DataStorage.TowerType.Ice;
			LevelManager.Instance.suiRootRef.towersRef.types[2] = DataStorage.TowerType.Water;
			LevelManager.Instance.suiRootRef.towersRef.types[3] = DataStorage.TowerType.Fire;
		}
		
		// After a further 0.4 s the panel slides in, and the current step's text is played through
		// HandleClick.
		yield return new WaitForSeconds(0.4f);
		ShowWithMotion();
		if(rootRef.tutorialRef.Active){
			HandleClick(btnArrow);
		}
		else{ rootRef.tutorialRef.Active = true; }
	}
	
	private void HandleSelectionCell ( TDCell cell )
	{
		if ( cell == null ) {
			return;
		}
		// Tapping the cell tagged CellArrow lifts the arrow back up to y 30 and ends this
		// subscription. At step 10, any other cell resumes the tutorial instead.
		if ( cell.tag == "CellArrow" ) {
			arrow.GetComponent<Animator>().enabled = false;
			iTween.MoveTo(arrow, iTween.Hash(
				"y", 30f,
				"time", 0.5f,
                "easetype", iTween.EaseType.easeInBack
			));	
			DataStorage.Instance.SelectionCell -= HandleSelectionCell;
		}
		else if(Index == 10){
			playTuts = true;
			Index = 10;
			if(rootRef.tutorialRef.Active){
				HandleClick(btnArrow);
			}
			else{ rootRef.tutorialRef.Active = true; }
			// Removing the handler before adding it keeps one subscription even if this branch
			// runs more than once.
			try{
				DataStorage.Instance.SelectionTower -= HandleSelectionTower2;
			}
			catch{}
			DataStorage.Instance.SelectionTower += HandleSelectionTower2;
		}
	}
	
	/// <summary>
	/// The first tower built after step 1 resumes at Index 3; HandleClick shows text 3, moves Index
	/// to 4 and starts a wave. The handler then detaches so later builds don't repeat this.
	/// </summary>
	private void HandleSelectionTower1 ( TDTower tower )
	{
		if(tower == null){
			return;
		}
		playTuts = true;
		Index = 3;
		if(rootRef.tutorialRef.gameObject.activeSelf){
			HandleClick(btnArrow);
		}
		else{ rootRef.tutorialRef.Active = true; }
		DataStorage.Instance.SelectionTower -= HandleSelectionTower1;
	}
	
	private void HandleSelectionTower2 ( TDTower tower )
	{
		if(tower == null){
			return;
		}
		// Once the second tower is built, waves loop and resource changes drive step 11; both
		// selection handlers detach.
		LevelManager.Instance.wavesRef.Loop = true;
		LevelManager.Instance.wavesRef.StartWave();
		DataManager.Instance.ResourcesChanged += HandleResourcesChanged;
		DataStorage.Instance.SelectionTower -= HandleSelectionTower2;
		DataStorage.Instance.SelectionCell -= HandleSelectionCell;
	}
	
	private void HandleDestroyedWave ( TDWave _wave )
	{
		if(DataManager.Instance.Bastion == 1){
			// On Bastion 1, wave 1 ending resumes at step 5. Wave 2 ending unlocks the Ice tower,
			// listens for cells again and re-enables the platform cells that step 1 disabled.
			switch(_wave.index){
			case 1:
				playTuts = true;
				Index = 5;
				if(rootRef.tutorialRef.Active){
					HandleClick(btnArrow);
				}
				else{ rootRef.tutorialRef.Active = true; }
				break;
			case 2:
				playTuts = true;
				Index = 9;
				LevelManager.Instance.suiRootRef.towersRef.types = new DataStorage.TowerType[2];
				LevelManager.Instance.suiRootRef.towersRef.types[0] = DataStorage.TowerType.Arrow;
				LevelManager.Instance.suiRootRef.towersRef.types[1] = DataStorage.TowerType.Ice;
				DataStorage.Instance.SelectionCell += HandleSelectionCell;
				if(rootRef.tutorialRef.Active){
					HandleClick(btnArrow);
				}
				else{ rootRef.tutorialRef.Active = true; }
				foreach(Transform _cell in platform){
					if(_cell.name.Contains("cell")){
						_cell.collider.enabled = true;
					}
				}
				break;
			}
		}
		else if(DataManager.Instance.Bastion == 2){
			switch(_wave.index){
			case 2:
				playTuts = true;
				LevelManager.Instance.suiRootRef.towersRef.types = new DataStorage.TowerType[3];
				LevelManager.Instance.suiRootRef.towersRef.types[0] = DataStorage.TowerType.Arrow;
				LevelManager.Instance.suiRootRef.towersRef.types[1] = DataStorage.TowerType.Ice;
				LevelManager.Instance.suiRootRef.towersRef.types[2] = DataStorage.TowerType.Water;
				if(rootRef.tutorialRef.Active){
					HandleClick(btnArrow);
				}
				else{ rootRef.tutorialRef.Active = true; }
				break;
			}
		}
		else if(DataManager.Instance.Bastion == 3){
			switch(_wave.index){
			case 2:
				playTuts = true;
				LevelManager.Instance.suiRootRef.towersRef.types = new DataStorage.TowerType[4];
				LevelManager.Instance.suiRootRef.towersRef.types[0] = DataStorage.TowerType.Arrow;
				LevelManager.Instance.suiRootRef.towersRef.types[1] = DataStorage.TowerType.Ice;
				LevelManager.Instance.suiRootRef.towersRef.types[2] = DataStorage.TowerType.Water;
				LevelManager.Instance.suiRootRef.towersRef.types[3] = DataStorage.TowerType.Fire;
				if(rootRef.tutorialRef.Active){
					HandleClick(btnArrow);
				}
				else{ rootRef.tutorialRef.Active = true; }
				break;
			}
		}
	}
	
	private void HandleClick ( Button2D btn )
	{
		// Every click clears the resource arrows turned on at step 8. While playTuts is false the
		// click only hides the panel.
		LevelManager.Instance.suiRootRef.resourcesRef.ShowArrows = false;
		if(!playTuts){
			HideWithMotion();
			return;
		}
		StartCoroutine("Next");
	}
	
	private System.Collections.IEnumerator Next()
	{
		// SetTextByIndex increments Index, so each branch below runs right after the previous
		// step's text is shown. For example, with Index 2 a click shows text 2, Index becomes 3,
		// and the step-3 branch drops the arrow onto the cell.
		if(playTuts){
			SetTextByIndex();
		}
		
		if(Index == 1){
			cell = GameObject.FindWithTag("CellArrow").GetComponent<TDCell>();
			arrow.GetComponent<Animator>().enabled = false;
			arrow.transform.position = new Vector3(
					arrow.transform.position.x,
					30f,
					arrow.transform.position.z
				);
			DataStorage.Instance.SelectionCell += HandleSelectionCell;
			DataStorage.Instance.SelectionTower += HandleSelectionTower1;
			
			// Colliders on every platform cell are turned off, so nothing can be tapped until step
			// 3 re-enables the CellArrow cell alone; wave 2 of Bastion 1 turns them all back on.
			platform = GameObject.Find("platform_00(Clone)").transform;
			foreach(Transform _cell in platform){
				if(_cell.name.Contains("cell")){
					_cell.collider.enabled = false;
				}
			}
		}
		else if(Index == 3){
			playTuts = false;
			cell.collider.enabled = true;
			arrow.SetActive(true);
			iTween.MoveTo(arrow, iTween.Hash(
				"y", 0.2f,
				"time", 0.5f,
                "easetype", iTween.EaseType.easeOutBack
			));
			// The Animator is re-enabled only after the 0.5 s drop finishes, so it takes over the
			// arrow at its lowered position.
			yield return new WaitForSeconds(0.5f);
			arrow.GetComponent<Animator>().enabled = true;
		}
		else if(Index == 4){
			LevelManager.Instance.wavesRef.Loop = false;
			LevelManager.Instance.wavesRef.StartWave();
		}
		else if(Index == 5){
			playTuts = false;
		}
		else if(Index == 7){
			LevelManager.Instance.townBaseRef.Enable = true;
			LevelManager.Instance.townBaseRef.TownHall.ShowArrow();
			LevelManager.Instance.townBaseRef.StoneMine.ShowArrow();
			LevelManager.Instance.townBaseRef.LumberMill.ShowArrow();
			DataManager.Instance.ResourcesChanged += HandleResourcesChanged;
			playTuts = false;
		}
		else if(Index == 8){
			LevelManager.Instance.suiRootRef.resourcesRef.ShowArrows = true;
		}
		else if(Index == 9){
			playTuts = false;
			// Step 9 shows the next text straight away and then waits for a cell selection and a
			// built tower.
			if(rootRef.tutorialRef.Active){
				HandleClick(btnArrow);
			}
			else{ rootRef.tutorialRef.Active = true; }
			try{
				DataStorage.Instance.SelectionTower -= HandleSelectionTower2;
			}
			catch{}
			DataStorage.Instance.SelectionTower += HandleSelectionTower2;
		}
		else if(Index == 11){
			playTuts = false;
		}
		else if(Index == 13){
			playTuts = false;
			LevelManager.Instance.wavesRef.Stop();
		}
		else if(Index == 14){
			LevelManager.Instance.townBaseRef.Enable = true;
			LevelManager.Instance.wavesRef.Loop = true;
			LevelManager.Instance.wavesRef.StartWave();
			playTuts = false;
		}
		else if(Index == 16){
			playTuts = false;
		}
		else if(Index == 17){
			LevelManager.Instance.townBaseRef.Enable = true;
			LevelManager.Instance.wavesRef.Loop = true;
			LevelManager.Instance.wavesRef.StartWave();
			playTuts = false;
		}
		else if(Index == 22){
			// The last step opens all six tower types, enables the town base and starts looping
			// waves.
			LevelManager.Instance.suiRootRef.towersRef.types = new DataStorage.TowerType[6];
			LevelManager.Instance.suiRootRef.towersRef.types[0] = DataStorage.TowerType.Arrow;
			LevelManager.Instance.suiRootRef.towersRef.types[1] = DataStorage.TowerType.Ice;
			LevelManager.Instance.suiRootRef.towersRef.types[2] = DataStorage.TowerType.Water;
			LevelManager.Instance.suiRootRef.towersRef.types[3] = DataStorage.TowerType.Fire;
			LevelManager.Instance.suiRootRef.towersRef.types[4] = DataStorage.TowerType.Sige;
			LevelManager.Instance.suiRootRef.towersRef.types[5] = DataStorage.TowerType.Air;
			
			LevelManager.Instance.townBaseRef.Enable = true;
			LevelManager.Instance.wavesRef.Loop = true;
			LevelManager.Instance.wavesRef.StartWave();
			playTuts = false;
		}
	}

	private void SetTextByIndex ()
	{
		SoundStorage.Instance.PlayMobile("tutorial", gameObject, SoundStorage.SoundType.Effects, false);
		string _txt = Messages.Instance.tutsTxts[Index];
		// The tokens x@Gx, x@Rx and x@Wx are replaced with NextLevel's gold, rock and wood amounts
		// before the text is shown.
		if(_txt.Contains("x@Gx")){
			_txt = _txt.Replace("x@Gx", DataStorage.Instance.NextLevel.resource.gold.ToString());
		}
		if(_txt.Contains("x@Rx")){
			_txt = _txt.Replace("x@Rx", DataStorage.Instance.NextLevel.resource.rock.ToString());
		}
		if(_txt.Contains("x@Wx")){
			_txt = _txt.Replace("x@Wx", DataStorage.Instance.NextLevel.resource.wood.ToString());
		}
		txt.Text = _txt;
		// Advancing here is what lets Next act on the following step.
		Index += 1;
	}
	
	private void OnDestroy()
	{
		btnArrow.Click -= HandleClick;
		LevelManager.Instance.wavesRef.DestroyedWave -= HandleDestroyedWave;
		DataStorage.Instance.SelectionCell -= HandleSelectionCell;
		DataStorage.Instance.SelectionTower -= HandleSelectionTower1;
	}
}
