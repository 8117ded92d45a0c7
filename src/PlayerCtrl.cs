/*
 * Holds the player's health, hunger, weapon and action gating, and drives the Animator through
 * JumpState, AttackState and IsPicking. Jump, attack and pick-up each refuse to start while
 * another action is in progress, and the animator's state behaviours clear those flags. Hunger
 * drops by one every five seconds. The player dies when health or hunger reaches zero, and after
 * that Update stops.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PlayerCtrl : MonoBehaviour {

	Rigidbody rb;
	Animator anim;
	public Text tx;

	public SimpleHealthBar HPbar;
	public SimpleHealthBar HGbar;
	
	private float horizontal;
	private float vertical;

	float jumpPower;
	int attackState;
	int weaponState;
	int hpCount;
	public int hunger;
	bool isDead;

	SphereCollider[] sc = new SphereCollider[2];


	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody> ();
		anim = GetComponent<Animator> ();
		sc = GetComponentsInChildren<SphereCollider> ();

		jumpPower = 250.0f;
		attackState = 1;
		weaponState = 0;
		hpCount = 5;
		hunger = 100;
		isDead = false;

		StartCoroutine ("FeelingHunger");
	}
	
	// Update is called once per frame
	void Update () {
		if (isDead) return;

		HpCheckProcess ();
		hpbar ();
	}

	void WeaponCheck () {
		if (weaponState == 0) {
			sc[0].enabled = true;
			sc[1].enabled = true;
		}
		else {
			sc[0].enabled = false;
			sc[1].enabled = false;
		}
	}



	public void JumpProcess () {
		// A jump needs no jump, attack or pick-up in progress.
		if (anim.GetInteger ("JumpState") != 0 || anim.GetInteger("AttackState") != 0 || anim.GetBool ("IsPicking") || isDead) return;
		rb.AddForce (Vector3.up * jumpPower, ForceMode.Impulse);
		anim.SetInteger ("JumpState", 1);
	}



	public void AttackProcess() {
		if (anim.GetInteger ("JumpState") != 0 || anim.GetBool ("IsPicking") || isDead) return;
		
		// Alternating between 1 and 2 makes every attack a new AttackState value, which GunProcess
		// uses to fire once per attack.
		attackState = (attackState == 1) ? 2 : 1;
		anim.SetInteger ("AttackState", attackState);
	}

	public void PickUpProcess () {
		if (anim.GetInteger("JumpState") != 0 || anim.GetInteger("AttackState") != 0 || anim.GetBool ("IsPicking") || isDead) return;
		
		anim.SetBool ("IsPicking", true);
	}

	public void WeaponProcess (WEAPONTYPE WeaponType) {
		weaponState = (int)WeaponType;
		WeaponCheck ();

		// The layer whose index equals the weapon number gets full weight and all others get none.
		// Weapon 0 also enables the first two child sphere colliders.
		for (int i = 0; i < anim.layerCount; ++i) {
			if (i == weaponState) anim.SetLayerWeight(i, 1.0f);
			else anim.SetLayerWeight(i, 0.0f);
		}

	}

	
	void HpCheckProcess () {
		// Setting isDead stops Update, so this block runs once.
		if (hpCount <= 0 || hunger <= 0) {
			anim.SetInteger ("AttackState", 0);
			anim.SetBool ("IsMoving", false);
			anim.SetTrigger ("IsDead");
			isDead = true;
			StopCoroutine ("FeelingHunger");
			gameObject.GetComponent<Player3DExample>().enabled = false;
			tx.GetComponent<CtrlSave>().CompleteAchievement08();
		}
	}


	public void PlayerHit () {
		hpCount -= 1;
	}


	public bool PlayerDead () {
		return isDead;
	}

	public void hpbar(){

		HPbar.UpdateBar(hpCount, 5);
	}

	public void EatFood (int amount) {
		// Clamped at 100: 95 plus 20 gives 100.
		hunger = ((hunger + amount) > 100) ? 100 : hunger + amount;
		HGbar.UpdateBar (hunger, 100);
	}

	IEnumerator FeelingHunger() {
		while (!isDead) {
			// From full, hunger reaches 0 after 100 ticks, which is 500 seconds.
			yield return new WaitForSeconds (5.0f);
			
			hunger --;
			HGbar.UpdateBar (hunger, 100);
			// Below 50 the achievement call repeats on every tick.
			if (hunger < 50)
			{
				tx.GetComponent<CtrlSave>().CompleteAchievement07();
			}
		}
	}

}
