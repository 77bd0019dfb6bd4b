/*
 * A progress bar that stretches a bar object along x with linear iTween tweens. An upgrade runs
 * from 0 to MAX, and a downgrade runs from MAX to 0. ShowBar shows or hides the background sprite
 * and the bar together. Complete is named as iTween's oncomplete callback and hides them when a
 * tween ends.
 */
using UnityEngine;

public class TDBuildBarTime : MonoBehaviour {

	public GameObject bg, bar;
	bool _showBar = false;
	public float MAX = 1f;
	public bool ShowBar  {
		get
		{
			return _showBar;
		}
		set
		{
			_showBar = value;
			bg.GetComponent<SpriteRenderer>().renderer.enabled = value;
			bar.SetActive(value);
		}
	}
	
	public float ScaleBar {
		get {
			return bar.transform.localScale.x;
		}
		set {
			// Only x carries the value, and y and z are fixed at 1 and 0.5.
			bar.transform.localScale = new Vector3(value, 1f, 0.5f);
		}
	}
	
	void Awake()
	{
		// MAX is forced to 1 here, overriding any inspector value, before Reset uses it.
		MAX = 1;
		Reset();
	}
	
	public void Reset()
	{
		ShowBar = false;
		ScaleBar = MAX;
		// Stopping the tween keeps a running animation from rescaling the bar after the reset.
		iTween.Stop(bar);
	}
	
	public void ShowUpgradeBar(float _duration)
	{
		ShowBar = true;
		ScaleBar = 0;
		iTween.ScaleTo(bar, iTween.Hash("x", MAX, "time", _duration, "easetype", iTween.EaseType.linear, "oncomplete", "Complete", "oncompletetarget", gameObject));
	}
	
	public void ShowDowngradeBar(float _duration)
	{
		ShowBar = true;
		ScaleBar = MAX;
		iTween.ScaleTo(bar, iTween.Hash("x", 0f, "time", _duration, "easetype", iTween.EaseType.linear, "oncomplete", "Complete", "oncompletetarget", gameObject));
	}
	
	public void RescaleBar(float _duration, float _scale)
	{
		if (ShowBar == false)
		{
			ShowBar = true;
		}
		
		// This overload starts from the current scale and sets no oncomplete, so the bar stays
		// visible afterwards.
		iTween.ScaleTo(bar, iTween.Hash("x", _scale, "time", _duration, "easetype", iTween.EaseType.linear));
	}
	
	public void RescaleBar(float _from, float _to, float _duration)
	{
		if (ShowBar == false)
		{
			ShowBar = true;
		}
		// The bar jumps to _from first, so the tween always starts there.
		ScaleBar = _from;
		
		iTween.ScaleTo(bar, iTween.Hash("x", _to, "time", _duration, "easetype", iTween.EaseType.linear, "oncomplete", "Complete", "oncompletetarget", gameObject));
	}
	
	public void UpdateRescale(float _valueTo)
	{
		ScaleBar = _valueTo;
	}
	
	void Complete()
	{
		ShowBar = false;
	}
}
