/*
 * Victory panel for story levels. Half a second after enable it loads an ad and slides in. It
 * stops towers and waves, hides the HUD and menu and plays the win music. It then scores the level
 * by remaining town life and writes the star digit into the saved star string. After four more
 * seconds it reveals the earned stars one by one. Each button fades the screen and, a second
 * later, advances, replays or returns to the main menu by tag.
 */
using UnityEngine;
using System.Collections;

public class SUIWinner : SUI
{
    public SUIRoot rootRef;
    public Button2D btnOk;
    public Button2D btnReplay;
    public Button2D btnQuit;
    public SpriteRenderer[] stars;
    public Sprite[] starSprites;
	
    void OnEnable()
    {
        StartCoroutine("Init");
    }
	
    void Start()
    {
        visiblePosition = StartPosition3D;
        hiddenPosition = new Vector3(StartPosition3D.x, Camera2D.Instance.Screen2D.Height / pixelsPerUnit, StartPosition3D.z);
        
        btnOk.Click += HandleClick;
        btnReplay.Click += HandleClick;
        btnQuit.Click += HandleClick;
		
        Hide();
    }
	
    IEnumerator Init()
    {
        yield return new WaitForSeconds(0.5f);
        Instantiate(Resources.Load("housead"));
        AdsHandler.Instance.LoadAd();
        ShowWithMotion();
        LevelManager.Instance.StopTowersToShoot();
        LevelManager.Instance.wavesRef.DestroyWave();
        LevelManager.Instance.suiRootRef.HideSUI();
        SoundStorage.Instance.PlayMusic("winner_story", LevelManager.Instance.bgSoundRef);
        
        rootRef.menuRef.HideWithMotion();
        
        var countStars = '0';
        var count = 0;
        // Town life of at least 24 scores 3, at least 12 scores 2, at least 6 scores 1, otherwise
        // 0; a life of 15 scores 2.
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
        // Bastion is one-based, so bastion 5 overwrites position 4 of the star string with the new
        // digit.
        DataManager.Instance.LevelStars = Util.ReplaceAt(DataManager.Instance.LevelStars, DataManager.Instance.Bastion - 1, countStars);
        
        yield return new WaitForSeconds(4.0f);
        
        for(int i = 0; i < stars.Length; i++) {
            // Stars at indexes 0 through count - 1 get starSprites[1], a punch and a sound, 0.75
            // seconds apart; the rest get starSprites[0] at once. A count of 2 animates stars 0
            // and 1.
            if(i <= count - 1) {
                stars[i].sprite = starSprites[1];
                iTween.PunchScale(stars[i].gameObject, iTween.Hash("amount", Vector3.one * 0.5f, "time", 0.25f));
                SoundStorage.Instance.PlayMobile("star", stars[i].gameObject);
                yield return new WaitForSeconds(0.75f);
            }
            else {
                stars[i].sprite = starSprites[0];
            }
        }
    }
	
    void HandleClick(Button2D btn)
    {
        FadeScreen.Instance.FadeIn();
        StartCoroutine(FadeComplete(btn));
    }
	
    IEnumerator FadeComplete(Button2D btn)
    {
        // Waits one second for the fade before acting; a tag other than these three does nothing.
        yield return new WaitForSeconds(1.0f);
        switch(btn.Tag) {
            case Button2D.Tags.Next:
                DataStorage.Instance.Advancing();
                break;
            case Button2D.Tags.Refresh:
                DataStorage.Instance.Replay();
                break;
            case Button2D.Tags.Quit:
                Application.LoadLevel("0_main_menu");
                break;
        }
    }
	
    void OnDestroy()
    {
        btnOk.Click -= HandleClick;
        btnReplay.Click -= HandleClick;
        btnQuit.Click -= HandleClick;
    }
}
