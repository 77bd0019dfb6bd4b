/*
 * Main-menu root holding references to each menu panel. Half a second after start it initializes
 * messages, makes sound, main and title active and story, back and message window inactive, then
 * creates the save file.
 */
using UnityEngine;
using System.Collections;

public class SUIMMRoot : MonoBehaviour
{
    public SUIHelp helpRef;
    public SUIMain mainRef;
    public SUISound soundRef;
    public SUIStoryMode storyRef;
    public SUIBack backRef;
    public SUITitle titleRef;
    public SUIMsgWin msgWinRef;
	
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
        // Messages is initialized before activating panels whose Init coroutines read its strings.
        Messages.Instance.Init();
        storyRef.Active = false;
        backRef.Active = false;
        msgWinRef.Active = false;
        soundRef.Active = true;
        mainRef.Active = true;
        titleRef.Active = true;
        DataManager.Instance.CreateSaveFile();
        Debug.Log(Application.persistentDataPath);
    }
}
