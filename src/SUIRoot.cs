/*
 * In-game HUD root. After 0.1 seconds it activates the resources, lives-waves and menu panels and
 * deactivates advance. In story mode it also activates bastion info, plus the tutorial for
 * bastions 1 to 4. HideSUI records which of three panels were active, slides them out and clears
 * the tower, cell and building selection; ShowSUI slides back only those recorded as active.
 */
using UnityEngine;
using System.Collections;

public class SUIRoot : SUI {
	
    public SUIResources resourcesRef;
    public SUITowers towersRef;
    public SUITowerInfo towerInfoRef;
    public SUITowerNeedsInfo needsInfoRef;
    public SUILivesWaves livesWavesRef;
    public SUIWinner winnerRef;
    public SUILosser losserRef;
    public SUIMenu menuRef;
    public SUIAdvance advanceRef;
    public SUIWorkshop workshopRef;
    public SUITutorial tutorialRef;
    public SUIInfoBastion infoBastionRef;
    public SUIMessages messagesRef;
    public SUIVictory victoryRef;
	
    bool wasVisibleResources;
    bool wasVisibleLives;
    bool wasVisibleTutorial;
	
    void Start()
    {
        itemWidth = (int)Camera2D.Instance.Screen2D.Width;
        itemHeight = (int)Camera2D.Instance.Screen2D.Height;
        StartCoroutine("Init");
    }
	
    IEnumerator Init()
    {
        yield return new WaitForSeconds(0.1f);
        resourcesRef.Active = true;
        livesWavesRef.Active = true;
        menuRef.Active = true;
        advanceRef.Active = false;
        
        if(LevelManager.Instance.gameMode == LevelManager.GameMode.Story) {
            infoBastionRef.Active = true;
			
            // The tutorial appears only for bastions 1 through 4.
            if(DataManager.Instance.Bastion == 1 || DataManager.Instance.Bastion == 2 || DataManager.Instance.Bastion == 3 || DataManager.Instance.Bastion == 4) {
                tutorialRef.Active = true;
            }
        }
    }
	
    public void ShowSUI()
    {
        // These flags are set only in HideSUI, so before any hide they are false and nothing is
        // shown.
        if(wasVisibleResources) {
            resourcesRef.ShowWithMotion();
        }
        if(wasVisibleLives) {
            livesWavesRef.ShowWithMotion();
        }
        if(wasVisibleTutorial) {
            tutorialRef.ShowWithMotion();
        }
    }
	
    public void HideSUI()
    {
        // Each flag is captured before that panel's hide starts, so it records the state before
        // hiding.
        wasVisibleResources = resourcesRef.gameObject.activeSelf;
        resourcesRef.HideWithMotion();
        wasVisibleLives = livesWavesRef.gameObject.activeSelf;
        livesWavesRef.HideWithMotion();
        wasVisibleTutorial = tutorialRef.gameObject.activeSelf;
        tutorialRef.HideWithMotion();
        // Bastion info is switched off directly, and ShowSUI does not bring it back.
        infoBastionRef.Active = false;
		
        DataStorage.Instance.SelectedTower = null;
        DataStorage.Instance.SelectedCell = null;
        DataStorage.Instance.SelectedBuilding = null;
    }
}
