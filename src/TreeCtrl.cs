using UnityEngine;

public class TreeCtrl : MonoBehaviour {

	public Item dropItem;
	public int hpCount = 5;

	/// <summary>
	/// One hit. The hit that uses up hpCount drops dropItem's model, thrown upward under the item
	/// group, and removes the object 2 seconds later, as an animal's death does.
	/// </summary>
	public void Hit () {
		hpCount--;
		if (hpCount != 0) return;

		GameObject clone = Instantiate(dropItem.ItemModel, GetComponent<Transform>().position, Quaternion.identity);
		clone.GetComponent<ItemCtrl>().ItemSetting();
		clone.GetComponent<ItemCtrl>().DropItem2();
		clone.transform.parent = GameObject.FindGameObjectWithTag("ItemGroup").transform;

		Destroy(gameObject, 2);
	}
}
