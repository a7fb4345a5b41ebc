using UnityEngine;

/// <summary>
/// On the main camera: keeps the camera at its target plus offset, facing it. The messages that
/// TimeController, LevelStart and VehicleCollisionDetecter send pick the target.
/// </summary>
public class CameraFollow : MonoBehaviour {

	public Transform player, target2, target3, target6;
	public Vector3 offset = new Vector3 (0, 5, -10);
	private Transform target;

	void SetTar () {
		target = player;
	}
	void SetTar2 () {
		target = target2;
	}
	void SetTar3 () {
		target = target3;
	}
	void SetTar6 () {
		target = target6;
	}
	void hit (Transform t) {
		target = t;
	}

	void Update () {
		if (target) {
			transform.position = target.position + offset;
			transform.LookAt (target);
		}
	}
}
