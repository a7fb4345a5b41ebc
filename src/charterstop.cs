using UnityEngine;

/// <summary>
/// Enabled by bottomRaycast when the helicopter lands: runs its object to stopPoint and stops there.
/// </summary>
public class charterstop : MonoBehaviour {

	public Transform stopPoint;
	public float speed = 4;

	void Update () {
		if (Vector3.Distance (transform.position, stopPoint.position) > 0.01f) {
			transform.LookAt (stopPoint);
			transform.position = Vector3.MoveTowards (transform.position, stopPoint.position, speed * Time.deltaTime);
		}
	}
}
