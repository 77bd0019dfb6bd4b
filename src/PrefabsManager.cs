/*
 * Sets up the level geometry once. Init picks a platform prefab and places it under the TD_Level
 * object. It then puts a cave at the start of every Path, facing that path's second node, and
 * finally destroys this manager.
 */
using UnityEngine;

public class PrefabsManager : MonoBehaviour
{
	public static PrefabsManager Instance;

	void Awake ()
    {
		Instance = this;
	}

	public Transform[] platforms;
    public Transform cave;
	
	public void Init ()
    {
		var numLvl = -99;
		// Story scenes use the bastion's platform, so Bastion 1 gives platforms[0]; other scenes
		// pick one at random, with an exclusive upper bound for integers.
		if (Application.loadedLevelName.Contains ("story"))
        {
			numLvl = DataManager.Instance.Bastion - 1;
		} 
        else
        {
			numLvl = Random.Range (0, platforms.Length);
		}

		if (GameObject.Find ("TD_Level") == null)
        {
			Debug.LogWarning ("No level set! TD_Level dosen't exist.");
            // Without TD_Level, the editor is paused and Init returns before anything is built,
            // leaving this object alive.
            Debug.Break();
			return;
		}

        var tdLevelParentRef = GameObject.Find("TD_Level").transform;
		
		var prefabPlatform = Instantiate (platforms [numLvl], Vector3.zero, Quaternion.identity) as Transform;
        prefabPlatform.transform.parent = tdLevelParentRef;
        prefabPlatform.gameObject.SetActive(true);

        var prefabCave = cave;
		// Each Path needs at least two nodes, because the cave is turned to face nodes[1].
		foreach (var item in GameObject.FindGameObjectsWithTag("Path"))
        {
		    var cav = Instantiate(prefabCave) as Transform;
			cav.transform.position = item.GetComponent<Path>().nodes[0].transform.position + new Vector3(0, 0, 0.75f);
		    // For platform index 19, the cave is instead placed at a local offset of 1.3 toward
		    // negative z from the first node.
		    if (numLvl == 19) { cav.transform.localPosition = item.GetComponent<Path>().nodes[0].transform.localPosition - new Vector3(0f, 0, 1.3f); }
			cav.transform.LookAt (item.GetComponent<Path>().nodes[1].transform);
		}

		Destroy(gameObject);
	}
}
