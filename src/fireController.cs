using UnityEngine;

/// <summary>
/// On the gun. While TimeController's fire button is held, it casts a ray along the gun's forward:
/// an enemy that it hits dies, is retagged "dead" so that it counts once, and adds a kill.
/// </summary>
public class fireController : MonoBehaviour {

	public static bool isBulletFired;
	public float range = 100;
	private RaycastHit hit;

	void Update () {
		if (isBulletFired && Physics.Raycast (transform.position, transform.TransformDirection (Vector3.forward), out hit, range) && hit.collider.tag == "Enemy") {
			hit.collider.GetComponent<Animation> ().CrossFade ("death");
			hit.collider.tag = "dead";
			TimeController.enemyCounter++;
		}
	}
}
