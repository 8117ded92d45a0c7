using UnityEngine;

/// <summary>
/// An item asset: ItemModel is the model spawned when the item drops.
/// </summary>
public class Item : ScriptableObject {
	public GameObject ItemModel;
}
