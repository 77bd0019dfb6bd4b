// Stands in for NGUI's inventory example class InvDatabase: a list of base items (written from
// the game's callers; not NGUI's source). An item's full ID is (databaseID << 16) | id16.
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour
{
	static readonly List<InvDatabase> mList = new List<InvDatabase>();

	/// <summary>Every enabled database, in the order they were enabled.</summary>
	public static List<InvDatabase> list { get { return mList; } }

	public int databaseID;
	public List<InvBaseItem> items = new List<InvBaseItem>();

	void OnEnable() { if (!mList.Contains(this)) mList.Add(this); }
	void OnDisable() { mList.Remove(this); }

	public InvBaseItem GetByID(int id16)
	{
		foreach (InvBaseItem item in items)
			if (item != null && item.id16 == id16) return item;
		return null;
	}

	/// <summary>The item of full ID (databaseID << 16) | id16, or null.</summary>
	public static InvBaseItem FindByID(int id)
	{
		int dbID = id >> 16;
		foreach (InvDatabase db in mList)
			if (db != null && db.databaseID == dbID) return db.GetByID(id & 0xFFFF);
		return null;
	}
}
