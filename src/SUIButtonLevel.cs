/*
 * Level-select button for one bastion. Its index comes from the object's name, and its look comes
 * from Unlocked and NumOfStars. A click stores the index, fades the screen and loads the story
 * scene one second later.
 */
using UnityEngine;
using System.Collections;

public class SUIButtonLevel : MonoBehaviour
{
    public SpriteRenderer[] stars;
    public Sprite starUnlocked;
    public Sprite starLocked;
	
    Button2D btn;
    int _index;
    bool _unlocked;
    int _numOfStars;

    //#################### PROPERTYS #####################
	
    public int Index
    {
        get { return _index; }
        set { _index = value; }
    }
	
    public bool Unlocked
    {
        get { return _unlocked; }
        set { 
            _unlocked = value;
            // The collider follows the lock state, so a locked button has no collider to be hit.
            collider2D.enabled = value; 
            if(value) {
                // Each child is handled as text if it has a TextMesh, which keeps its RGB and gets
                // full alpha. Otherwise it must carry a SpriteRenderer, which turns opaque white.
                foreach(Transform child in transform){ 
                    if(child.GetComponent<TextMesh>() != null) {
                        TextMesh tm = child.GetComponent<TextMesh>();
                        tm.color = new Color(child.GetComponent<TextMesh>().color.r, child.GetComponent<TextMesh>().color.g, child.GetComponent<TextMesh>().color.b, 1.0f);
                    }
                    else {
                        child.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1.0f);
                    }
                }
                foreach(SpriteRenderer sr in stars) {
                    sr.color = Color.white;
                }
            }
            else {
                 // Locked: the same children drop to 0.15 alpha, and the stars become fully
                 // transparent.
                 foreach(Transform child in transform){ 
                    if(child.GetComponent<TextMesh>() != null) {
                        TextMesh tm = child.GetComponent<TextMesh>();
                        tm.color = new Color(child.GetComponent<TextMesh>().color.r, child.GetComponent<TextMesh>().color.g, child.GetComponent<TextMesh>().color.b, 0.15f);
                    }
                    else {
                        child.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.15f);
                    }
                }
                foreach(SpriteRenderer sr in stars) {
                    sr.color = new Color(1, 1, 1, 0.0f);
                }
            }
        }
    }
	
    public int NumOfStars
    {
        get { return _numOfStars; }
        set {
            _numOfStars = value;
            // Stars fill from the left. With NumOfStars 2 and three renderers, indexes 0 and 1 get
            // starUnlocked and index 2 gets starLocked; a value at or above the array length
            // lights them all.
            for(int i = 0; i < stars.Length; i++) {
                if(i < _numOfStars) {
                    stars[i].sprite = starUnlocked;
                }
                else {
                    stars[i].sprite = starLocked;
                }
            }
        }
    }
	
    //#################### MONOBEHAVIOUR #####################

    void Start()
    {
        btn = GetComponent<Button2D>();
        btn.Click += HandleClick;
        // The index is parsed from the object name starting at character 10. If the text from
        // there on is 12, the index is 12; those characters must be digits, or Convert throws.
        _index = System.Convert.ToInt32(name.Substring(10));
        btn.Text = string.Empty + _index;
    }
	
    void HandleClick(Button2D btn)
    {
        // SUIWinner later uses Bastion - 1 as the star-string position, so this value is
        // one-based.
        DataManager.Instance.Bastion = _index;
        FadeScreen.Instance.FadeIn(1);
        StartCoroutine("HandleFadeComplete");
    }

    IEnumerator HandleFadeComplete()
    {
        // The wait matches the one second passed to FadeIn, so the scene changes once the fade has
        // run.
        yield return new WaitForSeconds(1);
        Application.LoadLevel("1_story");
    }
	
    void OnDestroy()
    {
        // A destroy before Start leaves btn null; the empty catch keeps that from throwing.
        try{ 
            btn.Click -= HandleClick;
        }
        catch{
        }
    }
}
