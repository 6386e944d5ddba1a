using UnityEngine;

public class CameraFollow : MonoBehaviour {
	public Transform tar, tar3, tar4;
	Transform target;

	// Sent upwards from the main camera by GameDialogs.Btn_Play and lvl14video.
	void SetTar () { target = tar; }
	void SetTar3 () { target = tar3; }
	void SetTar4 () { target = tar4; }

	void Update () {
		if (target) {
			transform.position = target.position;
			transform.rotation = target.rotation;
		}
	}
}
