/*
 * Entering the state clears the jump, attack and pick-up flags, which reopens PlayerCtrl's action
 * checks.
 */
using UnityEngine;

public class BackToIdle : StateMachineBehaviour {

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		animator.SetInteger ("JumpState", 0);
		animator.SetInteger ("AttackState", 0);
		animator.SetBool ("IsPicking", false);
	}
}
