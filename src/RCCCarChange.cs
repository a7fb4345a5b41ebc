/*
 * Shows one button per object tagged "Player", keeps only the clicked one active and hides the
 * buttons, then moves the main camera each frame to that object's position plus an offset.
 */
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
		objects = GameObject.FindGameObjectsWithTag("Player");
		mainCamera = Camera.main;
	}
	
	// Update is called once per frame
	void Update () {
		if (activeObject) {
			mainCamera.transform.position = activeObject.transform.position + cameraOffset;
		}
	}

	void OnGUI(){
		if (!selectScreen)
			return;
		for (int i = 0; i < objects.Length; i++) {
			// Buttons stack 40 pixels apart, so index 2 sits at y 100.
			if (GUI.Button (new Rect (20, 20 + 40 * i, 160, 30), objects[i].name)) {
				activeObjectIdx = i;
				activeObject = objects[i];
				for (int j = 0; j < objects.Length; j++)
					objects[j].SetActive (j == i);
				// Nothing in this class sets this back to true, so the buttons stay hidden.
				selectScreen = false;
			}
		}
	}
}
