/*
 * Manages the player's visible outfit pieces and weapon model, each stored as a child object under
 * a group transform. Awake gathers each group's children into a list and hides them all, and Start
 * then shows the default piece for each slot by name. ShowDress is the one place that changes what
 * is visible and records the chosen index, and the Change methods step that index to cycle styles.
 * DropItem spawns an item model near the player.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerItemCtrl : MonoBehaviour {
	public Transform HairGroup;
	public Transform BodyGroup;
	public Transform WeaponGroup;
	public Transform GlassesGroup;
	public GameObject ItemGroup;
	public Transform DorpItemTr;
	string HairName = "head_22_afro_B"; int HairNum;
	string BodyName = "Body_08_sportschain"; int BodyNum;
	string WeaponName; int WeaponNum;
	string GlassesName = "head_add_glasses_B"; int GlassesNum;
	List<GameObject> Hairs = new List<GameObject> ();
	List<GameObject> Bodys = new List<GameObject>();
	List<GameObject> Weapons = new List<GameObject> ();
	List<GameObject> Glasses = new List<GameObject> ();
	public BoxCollider PickUpItemC;
	public GameObject Player;
	public InventoryManager InvenM;

	void Awake () {
		MakeDresses (HairGroup, Hairs);
		MakeDresses (BodyGroup, Bodys);
		MakeDresses (WeaponGroup, Weapons);
		MakeDresses (GlassesGroup, Glasses);
	}

	// Use this for initialization
	void Start () {
		ShowDress (Hairs, HairName);
		ShowDress (Bodys, BodyName);
		ShowDress (Weapons, WeaponName);
		ShowDress (Glasses, GlassesName);
	}

	/// <summary>
	/// A null item is ignored. The clone is tossed the same way as animal drops and is parented
	/// under ItemGroup.
	/// </summary>
	public void DropItem (Item item) {
		if (item == null) return;

		GameObject clone = Instantiate(item.ItemModel, DorpItemTr.position, Quaternion.identity);
		clone.GetComponent<ItemCtrl> ().ItemSetting ();
		clone.GetComponent<ItemCtrl> ().DropItem ();
		clone.transform.parent = ItemGroup.transform;
	}



	/// <summary>
	/// Hides every entry, shows those whose name matches, and stores the matching index in the
	/// counter for whichever list was passed. With no match, such as an empty name, every entry
	/// stays hidden and the counter is unchanged.
	/// </summary>
	public void ShowDress (List<GameObject> groupList, string name) {
		for (int i = 0; i < groupList.Count; ++i) {
			groupList [i].SetActive (false);
			if (groupList[i].name == name) {
				groupList[i].SetActive (true);

				if (groupList == Hairs) HairNum = i;
				if (groupList == Bodys) BodyNum = i;
				if (groupList == Weapons) WeaponNum = i;
				if(groupList == Glasses) GlassesNum = i;
			}
		}
	}

	void MakeDresses (Transform dressGroup, List<GameObject> dressList) {
		// Runs in Awake, so the lists are filled before Start reads them.
		foreach (Transform dress in dressGroup) {
			dressList.Add (dress.gameObject);
			dress.gameObject.SetActive(false);
		}
	}

	 public void UseItem (string name) {
		WeaponName = name;
		// Drops everything from the first '(' onward, so a clone-style suffix does not block the
		// name match.
		for (int i = 0; i < WeaponName.Length; ++i) {
			if (WeaponName [i] == '(') {
				WeaponName = WeaponName.Substring (0, i);
				break;
			}
		}
		ShowDress (Weapons, WeaponName);
	}

	public void UnUseItem () {
		WeaponName = string.Empty;
		ShowDress (Weapons, WeaponName);
	}

	public void ChangeHair() {
		// Steps to the next entry and wraps: with three hairs, index 2 goes to 0. The list must
		// not be empty, since index 0 is read after the wrap.
		HairNum++;
		if (HairNum >= Hairs.Count) HairNum = 0;
		ShowDress (Hairs, Hairs[HairNum].name);
	}

	public void ChangeBody() {
		BodyNum++;
		if (BodyNum >= Bodys.Count) BodyNum = 0;
		ShowDress (Bodys, Bodys[BodyNum].name);
	}

	public void ChangeGlasses() {
		GlassesNum++;
		if (GlassesNum >= Glasses.Count) GlassesNum = 0;
		ShowDress (Glasses, Glasses[GlassesNum].name);
	}
}
