/// <summary>
/// In turning order: CameraCtrl steps +1 on Q and wraps from LEFT to FORWARD.
/// </summary>
public enum CAMERA_DIRECTION {
	FORWARD,
	RIGHT,
	BACK,
	LEFT
}
