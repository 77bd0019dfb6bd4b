/*
 * On click, picks a random item from the first InvDatabase's item list and equips it into the
 * linked equipment with a random quality and level. Nothing happens when there is no equipment or
 * the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Simple example script showing how to equip a random item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		int rarityLimit = 12;
		int itemIndex = Random.Range(0, items.Count);
		InvBaseItem item = items[itemIndex];
		// The list index is passed as the item's ID.
		InvGameItem gi = new InvGameItem(itemIndex, item);
		gi.quality = (InvGameItem.Quality)Random.Range(0, rarityLimit);
		gi.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);
		equipment.Equip(gi);
	}
}
