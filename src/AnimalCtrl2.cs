/*
 * Drives a harmless animal that flees from the player, wanders otherwise, and drops an item when
 * its health runs out. Each frame Update runs the flee-or-wander step and then the health check,
 * and it does nothing once the animal or the player is dead. A coroutine flips isMoving every five
 * seconds to alternate wandering with standing still.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class AnimalCtrl2 : MonoBehaviour {

	public Item dropItem;

	PlayerCtrl playerCtrl;
	Transform targetTr;	
	Transform tr;
	Animator anim;
	NavMeshAgent na;

	bool isDead;
	bool isMoving;
	Vector3 moveDirection = Vector3.forward;

	public float runawayDistance = 8.0f;
	public float speed = 4.0f;
	public float angularSpeed = 200.0f;
	public int hpCount = 3;
	public float stopTime = 8.0f;
	
	void Start () {
		playerCtrl = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerCtrl> ();
		targetTr = GameObject.FindGameObjectWithTag ("Player").GetComponent<Transform> ();
		tr = GetComponent<Transform> ();
		anim = GetComponent<Animator> ();
		na = GetComponent<NavMeshAgent> ();

		na.angularSpeed = angularSpeed;
		isDead = false;

		StartCoroutine (MovingAround ());
	}
	
	// Update is called once per frame
	void Update () {
		if (isDead || playerCtrl.PlayerDead ()) return;
		AnimalAction ();
		HpCheckProcess ();
		
	}
	
	void AnimalAction() {		
		
		float distPlayer = Vector3.Distance (targetTr.position, tr.position);
		
		
		if (distPlayer <= runawayDistance) {
			na.isStopped = false;
			// The target mirrors the player's position through the animal at equal distance: with
			// the player at (0,0,0) and the animal at (3,0,4), the target is (6,0,8).
			na.destination = tr.position + (tr.position - targetTr.position);
			anim.SetBool ("IsMoving", true);
			anim.SetFloat ("Distance", distPlayer);
			
			// Within half of runawayDistance, 4 units by default, it runs at full speed; farther
			// out it runs at half speed.
			if (distPlayer <= runawayDistance/2) {
				na.speed = speed;
			}
			else {
				na.speed = speed/2;
			}
		}
		else if (isMoving) {
			na.isStopped = true;
			anim.SetBool ("IsMoving", true);
			// Distance is fed 10 whenever the animal is not fleeing.
			anim.SetFloat ("Distance", 10.0f);
			
			
			tr.rotation = Quaternion.LookRotation (moveDirection);
			tr.Translate (Vector3.forward * speed / 4 * Time.deltaTime, Space.Self);
			
		}
		else {
			na.isStopped = true;
			anim.SetBool ("IsMoving", false);		
			anim.SetFloat ("Distance", 10.0f);
		}
	}
	
	
	void HpCheckProcess () {
		// One gun shot of 3 empties the default 3 hp. Setting isDead stops Update, so this block
		// runs once.
		if (hpCount <= 0) {
			na.isStopped = true;
			na.enabled = false;
			anim.SetBool ("IsMoving", false);
			anim.SetTrigger ("IsDead");
			isDead = true;


			// ItemSetting must run first because the fresh clone has not yet fetched its Rigidbody
			// in Start.
			GameObject clone = Instantiate(dropItem.ItemModel, GetComponent<Transform>().position, Quaternion.identity);
			clone.GetComponent<ItemCtrl>().ItemSetting();
			clone.GetComponent<ItemCtrl>().DropItem();
			clone.transform.parent = GameObject.FindGameObjectWithTag("ItemGroup").transform;


			Destroy(gameObject, 2);
		}
	}
	
	public void AnimalHit(int amount) {
		hpCount -= amount;
	}
	

	
	public bool GetIsDead() {
		return isDead;
	}
	
	IEnumerator MovingAround () {
		while (!isDead) {
			yield return new WaitForSeconds (5.0f);
			

			// A random ground-plane heading, used only while isMoving is true.
			moveDirection = new Vector3 (Random.Range (-1.0f, 1.0f), 0.0f, Random.Range (-1.0f, 1.0f));

			isMoving = isMoving ? false : true;
		}
	}
}
