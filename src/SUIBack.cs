/*
 * Back-button panel that drops in from above the screen when enabled and returns the menu to its
 * main view when pressed. Whichever panel opened it stores itself in NeedToHideUI. A click slides
 * that panel out, brings the main and title panels back after half a second, fades the background
 * to white and hides this panel.
 */
using UnityEngine;
using System.Collections;

public class SUIBack : SUI
{
    public SUIMMRoot rootRef;
    public SpriteRenderer sBg;
    public Button2D button;
    SUI _needToHideUI;
	
    //#################### PROPERTYS #####################
	
    public SUI NeedToHideUI 
    { 
        get { return _needToHideUI; } 
        set { _needToHideUI = value; } 
    }
	
    //#################### MONOBEHAVIOUR #####################
	
    void OnEnable()
    {
        StartCoroutine("Init");
    }
	
    void Start()
    {
        button.Click += HandleClick;
        
        visiblePosition = StartPosition3D;
        // Hidden y is 5% of the screen height above the top edge, converted from pixels to units;
        // a 720-pixel screen gives (720 + 36) / pixelsPerUnit.
        hiddenPosition = new Vector3(StartPosition3D.x, (Camera2D.Instance.Screen2D.Height + (Camera2D.Instance.Screen2D.Height * 0.05f)) / pixelsPerUnit, StartPosition3D.z);
		
        Hide();
    }
	
    IEnumerator Init()
    {
        // The short wait gives Start time to compute the positions and snap the panel hidden
        // before the first slide.
        yield return new WaitForSeconds(0.1f);
        ShowWithMotion();
        rootRef.titleRef.HideWithMotion();
        iTween.ColorTo(sBg.gameObject, iTween.Hash("color", new Color(0.13f, 0.13f, 0.13f, 1.0f), "time", 1));
    }
	
    //#################### PRIVATE
	
    void HandleClick(Button2D btn)
    {
        // NeedToHideUI must already be set by the panel that opened this one, or the click fails
        // here.
        _needToHideUI.HideWithMotion();
        rootRef.mainRef.ShowWithMotion(0.5f);
        rootRef.titleRef.ShowWithMotion(0.5f);
        iTween.ColorTo(sBg.gameObject, iTween.Hash("color", new Color(1.0f, 1.0f, 1.0f, 1.0f), "time", 1));
        HideWithMotion();
    }
	
    void OnDestroy()
    {
        button.Click -= HandleClick;
    }
}
