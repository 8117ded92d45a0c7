/*
 * Handles a dropped item's physics. The item starts with a mesh collider under gravity and is
 * tossed upward with spin. One second after touching an object tagged MAP, it becomes kinematic
 * with only its sphere collider enabled.
 */
using UnityEngine;
using System.Collections;

public class ItemCtrl : MonoBehaviour {

	MeshCollider Mc;
	SphereCollider Sc;
	Rigidbody Rb;
	public float speed = 250.0f;

	// Use this for initialization
	void Start () {
		ItemSetting ();
	}

	/// <summary>
	/// Public so that droppers can fetch the components on a fresh clone before calling DropItem.
	/// </summary>
	public void ItemSetting () {
		Mc = GetComponent<MeshCollider> ();
		Sc = GetComponent<SphereCollider> ();
		Rb = GetComponent<Rigidbody> ();

		Mc.enabled = true;
		Sc.enabled = false;
		Rb.isKinematic = false;
	}

	public void DropItem () {
		Rb.AddForce (Vector3.up * speed);
		Rb.AddTorque (Vector3.left * 10);
		Rb.AddTorque (Vector3.forward * 10);
	}

	public void DropItem2 () {
		Rb.AddForce (Vector3.up * speed);
	}

	void OnCollisionEnter (Collision collision) {
		if (collision.gameObject.tag != "MAP") return;

		StartCoroutine (ChangeCollider ());
	}

	IEnumerator ChangeCollider () {

		yield return new WaitForSeconds (1.0f);
		Mc.enabled = false;
		Sc.enabled = true;
		Rb.isKinematic = true;
	}
}
