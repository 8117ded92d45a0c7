/*
 * Advances JumpState on entering a state: 1, set by a jump, becomes 2, and 3, set by LandCheck on
 * landing, becomes 0.
 */
using UnityEngine;

public class JumpAniProcess : StateMachineBehaviour {

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (animator.GetInteger ("JumpState") == 1) {
			animator.SetInteger("JumpState", 2);
		}
		
		if (animator.GetInteger ("JumpState") == 3) {
			animator.SetInteger("JumpState", 0);
		}
	}
}
