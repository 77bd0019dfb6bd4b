/*
 * Level-select panel that slides in from the right and registers with the back panel. For each
 * level button it then sets the lock state and the star count from saved progress.
 */
using UnityEngine;
using System.Collections;

public class SUIStoryMode : SUI
{
    public SUIMMRoot rootRef;
    public SUIButtonLevel[] btnLevels;
    
    //#################### MONOBEHAVIOUR #####################
    
    void OnEnable()
    {
        StartCoroutine("Init");
    }
    
    void Start()
    {
        visiblePosition = StartPosition3D;
        hiddenPosition = new Vector3(Camera2D.Instance.Screen2D.Width / pixelsPerUnit, StartPosition3D.y, StartPosition3D.z);
        
        Hide();
    }
    
    IEnumerator Init()
    {
        yield return new WaitForSeconds(0.1f);
        animDuration = 0.5f;
        ShowWithMotion();
        rootRef.backRef.ShowWithMotion();
        rootRef.backRef.NeedToHideUI = this;
        
        for(int i = 0; i < btnLevels.Length; i++) {
            // Buttons with index below TopBastion unlock; TopBastion 3 unlocks buttons 0, 1 and 2.
            if(i < DataManager.Instance.TopBastion) {
                btnLevels[i].Unlocked = true;
            }
            else {
                btnLevels[i].Unlocked = false;
            }
            
            // LevelStars holds one digit per level, and char.GetNumericValue turns '2' into 2. The
            // string must be at least as long as btnLevels.
            btnLevels[i].NumOfStars = System.Convert.ToInt32(char.GetNumericValue(DataManager.Instance.LevelStars[i]));
        }
    }
}
