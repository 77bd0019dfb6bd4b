// Stands in for NGUI's inventory example class InvGameItem: one instance of a base item, with its
// own quality and level (written from the game's callers; not NGUI's source).
using System;

[Serializable]
public class InvGameItem
{
	public enum Quality
	{
		Broken, Cursed, Damaged, Worn, Sturdy, Polished,
		Improved, Crafted, Superior, Enchanted, Epic, Legendary
	}

	int mBaseItemID;
	InvBaseItem mBaseItem;

	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem baseItem)
	{
		mBaseItemID = id;
		mBaseItem = baseItem;
	}

	/// <summary>The base item given at creation, else the one its ID names.</summary>
	public InvBaseItem baseItem
	{
		get { return mBaseItem ?? (mBaseItem = InvDatabase.FindByID(mBaseItemID)); }
	}

	/// <summary>Quality and base name, e.g. "Epic Sword".</summary>
	public string name { get { return baseItem == null ? null : quality + " " + baseItem.name; } }
}
