/*
 * Help panel that slides in from the right when enabled and registers itself with the back panel,
 * so the back button can close it. It then fills each help item with its localized description.
 */
using UnityEngine;
using System.Collections;

public class SUIHelp : SUI {
	
    public SUIMMRoot rootRef;
    public SUIItemHelp towerArrow;
    public SUIItemHelp towerFlame;
    public SUIItemHelp towerIce;
    public SUIItemHelp towerSige;
    public SUIItemHelp towerWater;
    public SUIItemHelp towerAir;
    public SUIItemHelp levelIcon;
	
    //#################### MONOBEHAVIOUR ####################
	
    void OnEnable()
    {
        StartCoroutine("Init");
    }
	
    void Start()
    {
        visiblePosition = StartPosition3D;
        // Hidden x is one screen width, in units, to the right, keeping the start y and z.
        hiddenPosition = new Vector3(Camera2D.Instance.Screen2D.Width / pixelsPerUnit, StartPosition3D.y, StartPosition3D.z);
		
        Hide();
    }
		
    IEnumerator Init()
    {
        yield return new WaitForSeconds(0.1f);
        // The field is not reset afterwards, so the later hide also takes 0.5 seconds.
        animDuration = 0.5f;
        ShowWithMotion();
        rootRef.backRef.ShowWithMotion();
        // Registering here is what lets the back panel's click slide this panel out.
        rootRef.backRef.NeedToHideUI = this;
        
        towerArrow.Text = Messages.Instance.ingame_ARROW_TOWER_DESCRIPTION;
        towerFlame.Text = Messages.Instance.ingame_FLAME_TOWER_DESCRIPTION;
        towerIce.Text = Messages.Instance.ingame_ICE_TOWER_DESCRIPTION;
        towerSige.Text = Messages.Instance.ingame_SIGE_TOWER_DESCRIPTION;
        towerWater.Text = Messages.Instance.ingame_WATER_TOWER_DESCRIPTION;
        towerAir.Text = Messages.Instance.ingame_AIR_TOWER_DESCRIPTION;
        levelIcon.Text = Messages.Instance.msg_BTN_LEVEL_DESCRIPTION;
    }
}
