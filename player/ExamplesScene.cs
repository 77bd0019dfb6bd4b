// Scene `examples`: the parts no game scene holds. The inventory example (an item database, a
// character whose equipment fills from item IDs, equipment and bag slots that swap items by click,
// a random-equip button, a hand that holds the weapon's attachment), the fade Test, the FPS
// readout, the screen-ratio background and the ball launcher.
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

public static class ExamplesScene
{
	public static readonly InvBaseItem.Slot[] Slots = { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Body };

	public static void Build()
	{
		Camera();
		// Test starts the fade itself once FadeScreen has woken.
		Fade(FadeScreen.Type.In).playOnAwake = false;
		Obj("Test").AddComponent<Test>();
		Obj("FPSDisplay").AddComponent<FPSDisplay>();

		GameObject bg = Obj("Background");
		bg.AddComponent<GUITexture>();
		ProportinallyResizeToFitScreen resize = bg.AddComponent<ProportinallyResizeToFitScreen>();
		resize.normalImage = new Texture2D(2500, 2000) { name = "bg_normal" };
		resize.wideImage = new Texture2D(2600, 1460) { name = "bg_wide" };

		Transform prefabs = PrefabRoot();
		GameObject sword = Obj("SwordModel", prefabs);
		sword.AddComponent<TextMesh>().text = "(sword in hand)";
		GameObject ball = Obj("ball", prefabs);
		ball.AddComponent<MeshRenderer>();
		ball.AddComponent<TextMesh>().text = "(ball)";
		ball.AddComponent<Rigidbody>();

		// One database, ID 0, each item's id16 its index: EquipRandomItem passes the index as the ID.
		InvDatabase db = Add<InvDatabase>("ItemDatabase");
		db.databaseID = 0;
		db.items = new List<InvBaseItem>
		{
			new InvBaseItem { id16 = 0, name = "Sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 5, maxItemLevel = 20, attachment = sword },
			new InvBaseItem { id16 = 1, name = "Shield", slot = InvBaseItem.Slot.Shield, minItemLevel = 3, maxItemLevel = 15 },
			new InvBaseItem { id16 = 2, name = "Breastplate", slot = InvBaseItem.Slot.Body, minItemLevel = 1, maxItemLevel = 10 },
		};

		GameObject hero = Obj("Hero", null, -3, 0);
		InvEquipment equipment = hero.AddComponent<InvEquipment>();
		hero.AddComponent<EquipItems>().itemIDs = new[] { 0, 1, 7 };
		Add<InvAttachmentPoint>("hand", hero.transform, 0.5f, 0).slot = InvBaseItem.Slot.Weapon;

		GameObject btn = Obj("btnEquipRandom", null, -3, -2);
		btn.AddComponent<BoxCollider>();
		btn.AddComponent<TextMesh>().text = "Equip a random item";
		btn.AddComponent<EquipRandomItem>().equipment = equipment;

		for (int i = 0; i < Slots.Length; i++)
		{
			UIEquipmentSlot slot = SlotObj<UIEquipmentSlot>("slot" + Slots[i], 0, 2 - i);
			slot.equipment = equipment;
			slot.slot = Slots[i];
		}

		UIItemStorage bag = Add<UIItemStorage>("Bag", null, 3, 0);
		bag.maxItemCount = 4;
		for (int i = 0; i < bag.maxItemCount; i++)
		{
			UIStorageSlot slot = SlotObj<UIStorageSlot>("bag" + i, 0, 2 - i, bag.transform);
			slot.storage = bag;
			slot.slot = i;
		}

		// A click spawns a ball above the launcher, pushed along its forward axis.
		GameObject launcher = Obj("ballLauncher", null, 0, -3);
		launcher.AddComponent<BoxCollider>();
		launcher.AddComponent<MouseEvent>().ballPrefab = ball.transform;
	}

	/// <summary>A clickable slot captioned with its name, its item's name shown by a child label.</summary>
	static T SlotObj<T>(string name, float x, float y, Transform parent = null) where T : UIItemSlot, new()
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<BoxCollider>();
		go.AddComponent<TextMesh>().text = name + ":";
		T slot = go.AddComponent<T>();
		slot.label = Add<TextMesh>("label", go.transform, 0, -0.4f);
		return slot;
	}
}
