/*
 * Fires one hitscan shot each time the player's AttackState changes to a new nonzero value. The
 * shot deals 3 damage to the first object on the Animals layer within 100 units, and the shot line
 * shows for that frame only.
 */
using UnityEngine;

public class GunProcess : MonoBehaviour {

	Transform tr;	
	GameObject player;
	Animator playerAnimator;

	AnimalCtrl animalCtrl;
	AnimalCtrl2 animalCtrl2;

	bool alreadyAttack;
	int lastAttackState;

	float range;
	int shootableMask;
	Ray shootRay;
	RaycastHit shootHit;
	LineRenderer gunLine;


	// Use this for initialization
	void Start () {
		tr = GetComponent<Transform> ();
		player = GameObject.FindGameObjectWithTag ("Player");
		playerAnimator = player.GetComponent<Animator> ();

		gunLine = GetComponent<LineRenderer> ();

		alreadyAttack = false;
		lastAttackState = 0;

		range = 100f;
		shootableMask = LayerMask.GetMask ("Animals");
	}
	
	// Update is called once per frame
	void Update () {
		ShootProcess ();	
	}

	void ShootProcess () {

		shootRay.origin = tr.position;
		shootRay.direction = player.transform.forward;

		// The line is hidden every frame and shown again only on a frame that fires.
		gunLine.enabled = false;
		if (playerAnimator.GetInteger ("AttackState") == 0) {
			alreadyAttack = false;
		}
		else {

			// PlayerCtrl alternates AttackState between 1 and 2, so a new attack that starts
			// before the old one ends still counts as fresh.
			if (lastAttackState != playerAnimator.GetInteger ("AttackState")) {
				alreadyAttack = false;
			}
			if (alreadyAttack) return;

			gunLine.enabled = true;
			gunLine.SetPosition (0, tr.position);

			if (Physics.Raycast (shootRay, out shootHit, range, shootableMask)) {

				// Objects tagged Animal take the AnimalCtrl path; anything else on the layer is
				// treated as AnimalCtrl2.
				if (shootHit.collider.tag == "Animal") {
					animalCtrl = shootHit.collider.GetComponent<AnimalCtrl> ();
					animalCtrl.AnimalHit (3);
				}
				else {
					animalCtrl2 = shootHit.collider.GetComponent<AnimalCtrl2> ();
					animalCtrl2.AnimalHit (3);
				}
				gunLine.SetPosition (1, shootHit.point);
			}
			else {
				// On a miss the line is drawn to full range.
				gunLine.SetPosition (1, shootRay.origin + shootRay.direction * range);
			}
			lastAttackState = playerAnimator.GetInteger ("AttackState");
			alreadyAttack = true;
		}

	}
}
