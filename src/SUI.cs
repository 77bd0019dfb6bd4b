/*
 * Base sliding panel that moves between two local positions. Subclasses fill visiblePosition and
 * hiddenPosition, then call the instant or tweened show and hide methods. The tweened methods set
 * inTransition and hand the move to iTween, which calls CompleteShow or CompleteHide by name on
 * this same object when the move ends. Those callbacks set isVisible, clear inTransition and set
 * Active. Showing sets Active true before the move starts; hiding sets Active false only after the
 * move ends.
 */
using UnityEngine;

public class SUI : GameObject2D
{
    protected bool inTransition;
    protected bool isVisible;
    /// <summary>
    /// Tween length in seconds; some subclasses raise it before their first show.
    /// </summary>
    protected float animDuration = 0.25f;
    /// <summary>
    /// Both positions stay at the origin until a subclass's Start assigns them. They are local
    /// positions, because every tween passes islocal true.
    /// </summary>
    protected Vector3 visiblePosition = Vector3.zero;
    protected Vector3 hiddenPosition = Vector3.zero;
	
    //#################### PUBLIC #####################
	
    public void ShowWithMotion(){
        Active = true;
        inTransition = true;
        // easeInBack is used in both directions, so the panel pulls back slightly before it
        // travels.
        iTween.MoveTo(gameObject, iTween.Hash("position", visiblePosition, "time", animDuration, "easetype", iTween.EaseType.easeInBack, "oncomplete", "CompleteShow", "oncompletetarget", gameObject, "islocal", true));
    }
    
    public void ShowWithMotion(float delay){
        Active = true;
        inTransition = true;
        // The same move, started after delay seconds; Active is set at once, so the object is
        // already active while it waits.
        iTween.MoveTo(gameObject, iTween.Hash("delay", delay, "position", visiblePosition, "time", animDuration, "easetype", iTween.EaseType.easeInBack, "oncomplete", "CompleteShow", "oncompletetarget", gameObject, "islocal", true));
    }
	
    /// <summary>
    /// Instant counterpart: snaps into place and runs the completion step directly, so no tween is
    /// left pending.
    /// </summary>
    public void Show(){
        transform.localPosition = visiblePosition;
        CompleteShow();
    }
	
    public void HideWithMotion(){
        inTransition = true;
        iTween.MoveTo(gameObject, iTween.Hash("position", hiddenPosition, "time", animDuration, "easetype", iTween.EaseType.easeInBack, "oncomplete", "CompleteHide", "oncompletetarget", gameObject, "islocal", true));
    }
	
    public void Hide(){
        transform.localPosition = hiddenPosition;
        CompleteHide();
    }
	
    //#################### PROTECTED #####################
	
    protected void CompleteShow(){
        // iTween calls this by its name string through oncomplete, so renaming it silently breaks
        // every tweened show.
        inTransition = false;
        isVisible = true;
        this.Active = true;
    }
	
    /// <summary>
    /// Also reached by name from iTween's oncomplete; Active is switched off only here, after the
    /// slide has finished.
    /// </summary>
    protected void CompleteHide(){
        isVisible = false;
        inTransition = false;
        Active = false;
    }
}
