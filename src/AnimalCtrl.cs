/*
 * Drives a hostile animal that wanders, chases and bites the player, and drops an item when
 * killed. Each frame Update runs movement, then the attack-collider step, then the health check,
 * and it does nothing once the animal or the player is dead. The Animator parameter AttackState is
 * the shared state: AnimalAction sets it to start a bite, AttackProcess reads it to arm the
 * collider, and OnTriggerEnter applies one hit per bite. A coroutine toggles wandering every five
 * seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;


public class AnimalCtrl : MonoBehaviour {

	public Item dropItem;
	public AudioSource[] BearSound;
	public AudioSource[] WolfSound;
	public AnimalsType animalsType;

	PlayerCtrl playerCtrl;
	Transform targetTr;	
	Transform tr;
	Animator anim;
	CapsuleCollider attackCollider;
	NavMeshAgent na;

	bool isDead;
	bool alreadyAttack;
	float lastAttack;
	bool isMoving;
	Vector3 moveDirection = Vector3.forward;

	public float traceDistance = 15.0f;
	public float attackDistance = 2.0f;
	public float speed = 6.0f;
	public float attackSpeed = 3.0f;
	public float angularSpeed = 200.0f;
	public int hpCount = 10;
	public float stopTime = 5.0f;
	
	void Start () {
		playerCtrl = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerCtrl> ();
		targetTr = GameObject.FindGameObjectWithTag ("Player").GetComponent<Transform> ();
		tr = GetComponent<Transform> ();
		anim = GetComponent<Animator> ();
		attackCollider = GetComponent<CapsuleCollider> ();
		na = GetComponent<NavMeshAgent> ();

		// Sounds
		for (int i=0; i<BearSound.Length; i++) {
			// Empty slots fall back to this object's own AudioSource; chasing plays slot 0 and
			// death plays slot 1.
			if (BearSound [i] == null) BearSound [i] = GetComponent<AudioSource> ();
		}
		for (int i = 0; i < WolfSound.Length; i++) {
			if (WolfSound [i] == null) WolfSound [i] = GetComponent<AudioSource> ();
		}

		// The agent halts at attack range, which is where a bite can begin.
		na.stoppingDistance = attackDistance;
		na.angularSpeed = angularSpeed;
		isDead = false;
		alreadyAttack = false;
		lastAttack = 0;

		StartCoroutine (MovingAround ());
	}

	// Update is called once per frame
	void Update () {
		if (isDead || playerCtrl.PlayerDead ()) return;
		AnimalAction ();
		AttackProcess ();
		HpCheckProcess ();

	}

	void AnimalAction() {	
		// While a bite is in progress the animal stands still. AttackState returns to 0 only from
		// outside this class, such as from an animator state behaviour.
		if (anim.GetInteger ("AttackState") != 0) {
			na.isStopped = true;
			return;
		}


		float distPlayer = Vector3.Distance (targetTr.position, tr.position);


		// A bite needs the player within attackDistance and attackSpeed seconds since the last
		// bite. lastAttack starts at 0, so with the defaults the first bite can come once
		// Time.time reaches 3.
		if (distPlayer <= attackDistance && (anim.GetInteger("AttackState") == 0) && ((Time.time - lastAttack) >= attackSpeed)) {
			anim.SetInteger ("AttackState", 1);
			lastAttack = Time.time;
		}
		else if (distPlayer <= traceDistance) {
			na.isStopped = false;
			na.destination = targetTr.position;
			anim.SetBool ("IsMoving", true);
			if (animalsType == AnimalsType.Bear) {					
					if (!BearSound [0].isPlaying) BearSound [0].Play ();
			}
			if (animalsType == AnimalsType.Wolf) {					
			}

			anim.SetFloat ("Distance", distPlayer);

			// With the defaults the chase slows to 4.5 inside 4 units.
			if (distPlayer <= attackDistance*2) {
				na.speed = speed * 0.75f;
			}
			else {
				na.speed = speed;
			}
		}
		else if (isMoving) {
			// Wandering moves the transform directly at a quarter of speed, 1.5 units per second
			// by default, so the agent is held stopped.
			na.isStopped = true;
			anim.SetBool ("IsMoving", true);
			anim.SetFloat ("Distance", 0.0f);


			tr.rotation = Quaternion.LookRotation (moveDirection);
			tr.Translate (Vector3.forward * speed / 4 * Time.deltaTime, Space.Self);
					
		}
		else {
			na.isStopped = true;
			anim.SetBool ("IsMoving", false);		
			anim.SetFloat ("Distance", 0.0f);
		}
	}

	void AttackProcess () {
		if (anim.GetInteger ("AttackState") == 0) {
			// alreadyAttack is cleared only when no bite is active, so each bite lands at most one
			// PlayerHit.
			attackCollider.enabled = false;
			alreadyAttack = false;
		}
		else {
			attackCollider.enabled = true;
		}
	}


	void HpCheckProcess () {
		// isDead makes Update skip all later frames, so this block runs once. A gun shot deals 3,
		// so the default 10 hp takes four shots: 7, 4, 1, then -2.
		if (hpCount <= 0) {
			na.isStopped = true;
			na.enabled = false;
			anim.SetInteger ("AttackState", 0);
			anim.SetBool ("IsMoving", false);
			anim.SetTrigger ("IsDead");
			if (animalsType == AnimalsType.Bear) {					
					BearSound [1].Play ();
			}
			if (animalsType == AnimalsType.Wolf) {					
					WolfSound [1].Play ();
			}
			isDead = true;

			// ItemSetting must come before DropItem because the clone's own Start has not yet run
			// to fetch its Rigidbody.
			GameObject clone = Instantiate(dropItem.ItemModel, GetComponent<Transform>().position, Quaternion.identity);
			clone.GetComponent<ItemCtrl>().ItemSetting();
			clone.GetComponent<ItemCtrl>().DropItem();
			clone.transform.parent = GameObject.FindGameObjectWithTag("ItemGroup").transform;

			// Removal waits 2 seconds, which leaves time for the death animation and sound.
			Destroy(gameObject, 2);
		}
	}



	public void AnimalHit(int amount) {
		hpCount -= amount;
	}




	void OnTriggerEnter(Collider other) {
		// Only objects tagged Player count.
		if (other.tag != "Player" || alreadyAttack) return;
		
		playerCtrl.PlayerHit ();
		alreadyAttack = true;
	}
	
	public bool GetIsDead() {
		return isDead;
	}

	IEnumerator MovingAround () {
		while (!isDead) {
			yield return new WaitForSeconds (5.0f);

			// The heading is random on the ground plane. isMoving flips on each pass, giving five
			// seconds of walking and then five of standing.
			moveDirection = new Vector3 (Random.Range (-1.0f, 1.0f), 0.0f, Random.Range (-1.0f, 1.0f));

			isMoving = isMoving ? false : true;
		}
	}
}
