// Stands in for NGUI's inventory example class InvBaseItem: an item's definition, as a database
// lists it (written from the game's callers; not NGUI's source).
using System;
using UnityEngine;

[Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket }

	/// <summary>The item's number within its database (the low 16 bits of its full ID).</summary>
	public int id16;
	public string name;
	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
	/// <summary>What an InvAttachmentPoint of this slot shows while the item is equipped.</summary>
	public GameObject attachment;
}
