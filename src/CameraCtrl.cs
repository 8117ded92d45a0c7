/*
 * Keeps the camera behind and above the player on one of four sides, chosen by the two direction
 * calls. Each LateUpdate the camera eases toward that spot and then aims at the player.
 */
using UnityEngine;

public class CameraCtrl : MonoBehaviour {

	Transform targetTr;
	Transform tr;

	float distance;
	float height;
	float dampTrace;

	CAMERA_DIRECTION cameraDirection;

	// Use this for initialization
	void Start () {
		targetTr = GameObject.FindGameObjectWithTag ("Player").GetComponent<Transform> ();
		tr = GetComponent<Transform> ();

		distance = 10.0f;
		height = 10.0f;
		dampTrace = 10.0f;

		cameraDirection = CAMERA_DIRECTION.FORWARD;
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// LateUpdate runs after every Update, so the camera follows the player's position for the
	/// current frame.
	/// </summary>
	void LateUpdate () {
		PositionProcess ();
	}

	public void DirectionProcessQ() {
		// Steps to the next direction and wraps from LEFT back to FORWARD; DirectionProcessE steps
		// the other way.
		cameraDirection = (cameraDirection == CAMERA_DIRECTION.LEFT) ? CAMERA_DIRECTION.FORWARD : cameraDirection + 1;
	}

	public void DirectionProcessE() {
		cameraDirection = (cameraDirection == CAMERA_DIRECTION.FORWARD) ? CAMERA_DIRECTION.LEFT : cameraDirection - 1;
	}

	public int GetDirection() {
		return (int)cameraDirection;
	}
	
	void PositionProcess () {

		Vector3 movementVector = (cameraDirection == CAMERA_DIRECTION.FORWARD) ? Vector3.forward : (cameraDirection == CAMERA_DIRECTION.RIGHT) ? Vector3.right : (cameraDirection == CAMERA_DIRECTION.BACK) ? Vector3.back : Vector3.left;
		// For FORWARD with the player at the origin, the goal is (0, 10, -10).
		Vector3 tracePos = targetTr.position - movementVector * distance + Vector3.up * height;

		// Each frame closes 10 × deltaTime of the gap, about a sixth at 60 frames per second.
		tr.position = Vector3.Lerp (tr.position, tracePos, dampTrace * Time.deltaTime);

		tr.LookAt (targetTr.position);
	}


	public void Click(){
		GetComponent<Animator> ().SetBool ("click",true);


	}

	public void unClick(){
		GetComponent<Animator> ().SetBool ("click",false);
	}
}
