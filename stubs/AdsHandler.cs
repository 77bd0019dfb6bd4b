// Stands in for the game's ads service (not rebuilt): a request is logged and no ad shows.
using UnityEngine;

public class AdsHandler
{
	static AdsHandler mInstance;

	public static AdsHandler Instance { get { return mInstance ?? (mInstance = new AdsHandler()); } }

	public void LoadAd()
	{
		Debug.Log("AdsHandler: an ad was requested (no ad service here, none shows)");
	}
}
