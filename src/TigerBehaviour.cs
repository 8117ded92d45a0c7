/*
 * Clears AttackState on entering the state, which ends an attack.
 */
using UnityEngine;

public class TigerBehaviour : StateMachineBehaviour {

	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		animator.SetInteger ("AttackState", 0);
	}
}
