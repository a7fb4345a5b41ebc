using UnityEngine;

/// <summary>
/// While enabled, turns its object to face target.
/// </summary>
public class LookAtTarget1 : MonoBehaviour {

	public Transform target;

	void Update () {
		transform.LookAt (target);
	}
}
