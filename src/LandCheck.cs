/*
 * Treats any trigger contact during a jump as a landing and sets the player's JumpState to 3;
 * contacts while grounded are ignored.
 */
using UnityEngine;

public class LandCheck : MonoBehaviour {

	Animator animator;
	
	// Use this for initialization
	void Start () {
		animator = GameObject.FindGameObjectWithTag ("Player").GetComponent<Animator> ();
	}

	void OnTriggerEnter(Collider other) {
			if (animator.GetInteger ("JumpState") == 0) return;
			animator.SetInteger ("JumpState", 3);
	}
	
}
