// Stands in for NGUI's inventory example class UIItemStorage: a numbered store of items, such as a
// backpack (written from the game's callers; not NGUI's source).
using System.Collections.Generic;
using UnityEngine;

public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;

	List<InvGameItem> mItems = new List<InvGameItem>();

	public InvGameItem GetItem(int slot)
	{
		return slot >= 0 && slot < mItems.Count ? mItems[slot] : null;
	}

	/// <summary>Puts the item in the slot and returns its previous item; a slot outside
	/// 0..maxItemCount-1 takes nothing and gives the item back.</summary>
	public InvGameItem Replace(int slot, InvGameItem item)
	{
		if (slot < 0 || slot >= maxItemCount) return item;
		while (mItems.Count <= slot) mItems.Add(null);
		InvGameItem prev = mItems[slot];
		mItems[slot] = item;
		return prev;
	}
}
