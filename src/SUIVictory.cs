/*
 * Runs the victory screen. On each enable it waits half a second, loads an ad, slides the panel
 * in, stops the towers and waves, hides the other SUI and plays the victory music. It then works
 * out the star rating from the remaining town life, writes it into LevelStars and saves. After 3 s
 * the earned stars light up one at a time. The replay and quit buttons fade the screen and load a
 * scene one second later.
 */
using UnityEngine;

public class SUIVictory : SUI {
    public SUIRoot rootRef;
	public Button2D btnReplay;
	public Button2D btnQuit;
	public SpriteRenderer[] stars;
	public Sprite[] starSprites;
	public Label2D txt;
	
	private void OnEnable()
	{
		StartCoroutine("Init");
	}

	// Use this for initialization
	private void Start () {
		visiblePosition = StartPosition3D;
		hiddenPosition = new Vector3(
			StartPosition3D.x,
			Camera2D.Instance.Screen2D.Height / pixelsPerUnit,
			StartPosition3D.z);
		btnReplay.Click += HandleClick;
		btnQuit.Click += HandleClick;
		Hide();
	}

	private System.Collections.IEnumerator Init ()
	{
		yield return new WaitForSeconds(0.5f);
		
		Object.Instantiate(Resources.Load("housead"));
		AdsHandler.Instance.LoadAd();
		
		ShowWithMotion();
		LevelManager.Instance.StopTowersToShoot();
		LevelManager.Instance.wavesRef.DestroyWave();
		LevelManager.Instance.suiRootRef.HideSUI();
		SoundStorage.Instance.PlayMusic("victory", LevelManager.Instance.bgSoundRef, true);
		
		rootRef.menuRef.HideWithMotion();
		
		txt.LengthMax = 30;
		txt.Text = Messages.Instance.msg_SURVIVAL_UNLOCKED;
		
		char countStars = '0';
		int count = 0;
		// Life of 24 or more earns 3 stars, 12 to 23 earns 2, 6 to 11 earns 1, and anything lower
		// earns none; for example, 15 life gives 2.
		if(DataStorage.Instance.CurrentLevel.townLife.current >= 24) {
			count = 3;
			countStars = '3';
		}
		else if(DataStorage.Instance.CurrentLevel.townLife.current >= 12) {
			count = 2;
			countStars = '2';
		}
		else if(DataStorage.Instance.CurrentLevel.townLife.current >= 6) { 
			count = 1;
			countStars = '1';
        }
        else { 
			count = 0;
			countStars = '0';
        }
		// The digit character goes into LevelStars at index Bastion - 1; Bastion 3 with 2 stars
		// writes '2' at index 2.
		DataManager.Instance.LevelStars = Util.ReplaceAt(
			DataManager.Instance.LevelStars, DataManager.Instance.Bastion - 1, countStars);
		DataManager.Instance.TopBastion = 21;
		DataManager.Instance.SetDataSaved();
		
		yield return new WaitForSeconds(3f);
		for ( int i = 0; i < stars.Length; i++ ) {
			// Stars below count get starSprites[1] with a punch and a sound, 0.75 s apart. The
			// rest get starSprites[0] with no delay, once the earned ones have played.
			if(i <= (count - 1)){
				stars[i].sprite = starSprites[1];
				iTween.PunchScale(stars[i].gameObject, iTween.Hash(
					"amount", Vector3.one * 0.5f, "time", 0.25f));
				SoundStorage.Instance.PlayMobile("star", stars[i].gameObject, SoundStorage.SoundType.Effects, false);
				yield return new WaitForSeconds(.75f);
			}
			else{
				stars[i].sprite = starSprites[0];
			}
		}
	}

	private void HandleClick ( Button2D btn )
	{
		FadeScreen.Instance.FadeIn();
		StartCoroutine(FadeComplete(btn));
	}
	
	private System.Collections.IEnumerator FadeComplete ( Button2D btn )
	{
		// The 1 s wait lets FadeIn run before the scene changes. Only the Refresh and Quit tags
		// load a scene; any other tag does nothing.
		yield return new WaitForSeconds(1f);
		switch(btn.Tag){
		case Button2D.Tags.Refresh:
			Application.LoadLevel("1_story");
			break;
		case Button2D.Tags.Quit:
			Application.LoadLevel("0_main_menu");
			break;
		}
	}
	
	private void OnDestroy()
	{
		btnReplay.Click -= HandleClick;
		btnQuit.Click -= HandleClick;
	}
}
