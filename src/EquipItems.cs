/*
 * Turns the inspector's list of item IDs into InvGameItems and equips them on this object's
 * InvEquipment, adding that component when it is absent. The script then removes itself after a
 * single Start. An ID that the database cannot resolve only logs a warning and is skipped.
 */
using UnityEngine;

/// <summary>
/// Script used when the item IDs are used instead of the actual items.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			int rarityLimit = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int itemID = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(itemID);

				if (bi != null)
				{
					InvGameItem gi = new InvGameItem(itemID, bi);
					// The int overload of Random.Range excludes its upper bound, so the quality
					// index falls between 0 and 11.
					gi.quality = (InvGameItem.Quality)Random.Range(0, rarityLimit);
					gi.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);

					eq.Equip(gi);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + itemID);
			}
		}
		Destroy(this);
	}
}
