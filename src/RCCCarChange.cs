using UnityEngine;

public class RCCCarChange : MonoBehaviour {
	
	GameObject[] objects;
	GameObject activeObject;

	int activeObjectIdx;

	private Camera mainCamera;

	private bool selectScreen = true;

	public Vector3 cameraOffset = new Vector3(0,1,0);

	// Use this for initialization
	void Start () {
		// Runs once at start; only active objects tagged Player are found, not later spawns.
		objects = GameObject.FindGameObjectsWithTag("Player");
		mainCamera = Camera.main;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnGUI(){
	}
}
