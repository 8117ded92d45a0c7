using UnityEngine;
using System.Collections.Generic;

public class InventoryManager : MonoBehaviour {

	public int slotCount = 20;
	List<string> items = new List<string> ();

	/// <summary>
	/// Keeps the item's name. False when every slot is taken.
	/// </summary>
	public bool AddItem (string name) {
		if (items.Count >= slotCount) return false;

		items.Add (name);
		return true;
	}
}
