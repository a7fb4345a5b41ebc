using UnityEngine;

/// <summary>
/// Walks its object through the children of pathsGiven in order, facing where it goes, and starts
/// again from the first. tag numbers a traffic car from 1 for VehicleCollisionDetecter.
/// </summary>
public class charterscript2 : MonoBehaviour {

	public GameObject pathsGiven;
	public float speed = 2;
	public new int tag;
	private int point;

	void Update () {
		Transform target = pathsGiven.transform.GetChild (point % pathsGiven.transform.childCount);
		transform.LookAt (target);
		transform.position = Vector3.MoveTowards (transform.position, target.position, speed * Time.deltaTime);
		if (Vector3.Distance (transform.position, target.position) < 0.01f) {
			point = (point + 1) % pathsGiven.transform.childCount;
		}
	}
}
