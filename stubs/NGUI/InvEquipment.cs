// Stands in for NGUI's inventory example class InvEquipment: what a character wears, one item a
// slot (written from the game's callers; not NGUI's source).
using System;
using UnityEngine;

public class InvEquipment : MonoBehaviour
{
	InvGameItem[] mItems = new InvGameItem[Enum.GetValues(typeof(InvBaseItem.Slot)).Length];

	/// <summary>Puts the item in its base item's slot and returns what that slot held before; an
	/// item without a slot is not taken and comes back.</summary>
	public InvGameItem Equip(InvGameItem item)
	{
		if (item == null || item.baseItem == null) return item;
		if (item.baseItem.slot == InvBaseItem.Slot.None)
		{
			Debug.LogWarning("Can't equip \"" + item.name + "\": it has no slot");
			return item;
		}
		return Replace(item.baseItem.slot, item);
	}

	/// <summary>Puts the item (null empties it) in the slot and returns the slot's previous item;
	/// an item of another slot is refused and comes back. The slot's attachment points show the
	/// new item's attachment.</summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (slot == InvBaseItem.Slot.None) return item;
		if (item != null && (item.baseItem == null || item.baseItem.slot != slot)) return item;
		InvGameItem prev = mItems[(int)slot];
		mItems[(int)slot] = item;
		GameObject attachment = item != null ? item.baseItem.attachment : null;
		foreach (InvAttachmentPoint point in GetComponentsInChildren<InvAttachmentPoint>())
			if (point.slot == slot) point.Attach(attachment);
		return prev;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot)
	{
		return slot == InvBaseItem.Slot.None ? null : mItems[(int)slot];
	}
}
