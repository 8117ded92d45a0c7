/*
 * While the pick-up button is held, the first item tagged Item inside this trigger is added to the
 * inventory by name. On success the pick-up animation is requested and the item is destroyed.
 */
using UnityEngine;

public class PickUpItem : MonoBehaviour {

	public GameObject Player;
	PlayerItemCtrl playerItemCtrl;
	PlayerCtrl playerCtrl;
	bool isCheck;

	public void ButtonDown() {
		isCheck = true;
	}


	public void ButtonUp() {
		isCheck = false;
	}
	
	// Use this for initialization
	void Start () {
		playerItemCtrl = Player.GetComponent<PlayerItemCtrl> (); 
		playerCtrl = Player.GetComponent<PlayerCtrl> ();
	}

	void OnTriggerStay(Collider other) {

		if (!isCheck) return;
		if (other.tag == "Item") {
			string Name = other.name;
			// Cuts the name at the first '(' so that a clone named Apple(Clone) is looked up as
			// Apple.
			for (int i = 0; i < Name.Length; ++i) {
				if (Name [i] == '(') {
					Name = Name.Substring(0, i);
					break;
				}
			}

			if (playerItemCtrl.InvenM.AddItem(Name)) {
				 playerCtrl.PickUpProcess ();
				Destroy(other.gameObject);
			}

			// Allows one attempt per press, whether or not the inventory accepted the item.
			isCheck = false;
		}
	}
}
