/*
 * Handles the player car's collisions with traffic, pedestrians, robot-car triggers and enemies.
 * It also drives an enemy that has been hit toward the car each frame. Hitting a pedestrian runs a
 * staged failure: the camera and controls are switched off, and the failure dialog appears after
 * 10 seconds. Hitting an enemy stores it in Enemy, so Update then measures the distance to it and
 * chooses between the kick and walk behaviours.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class VehicleCollisionDetecter : MonoBehaviour {

	public GameObject[] playerLife;
	/// <summary>
	/// Static, so other scripts can read the last measured enemy distance. It starts at 15 so that
	/// it reads as out of range before any enemy is tracked.
	/// </summary>
	public static float distance;
	public int lifeCount;
	private bool isCollided;
	private int traficCarNumber;
	public TextMesh levelFailComment;
	public GameObject robot,robot2,robot3,carcamera,gas,back,handBrake,right,left,btnRobo,roboPath,healthBar,Enemy;
	public GameObject[] traficCars = new GameObject[0];
	private int life = 150;
	// Use this for initialization
	void Start () 
	{
		distance = 15;
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if (Enemy) 
		{
			// Within 10 units, the enemy plays its kick animation and moves 0.05 units per frame
			// toward the car, so its speed depends on the frame rate. Farther away, it stops
			// facing the car and goes back to walking its path.
			distance =  Vector3.Distance(Enemy.transform.position, transform.position);
			print("enemy distance = " + distance);
			if(distance < 10)
			{
				Enemy.transform.GetComponent<Animation>().CrossFade("kick");			
				Enemy.transform.position = Vector3.MoveTowards(Enemy.transform.position,transform.position,.05f);	
			}
			else
			{

				Enemy.GetComponent<LookAtTarget1>().enabled = false;
				Enemy.GetComponent<Animation>().CrossFade("walk");
				Enemy.GetComponent<charterscript2>().enabled = true;
			}
		}
	}
	void OnCollisionExit(Collision col)
	{
		// Leaving any collider that is not tagged "ground" clears isCollided.
		if (col.collider.tag != "ground") {
				isCollided = false;
						
		}
	}
	void OnCollisionEnter(Collision col) 
	{
		
		// Pauses the traffic car's movement for 3 s. Its charterscript2 tag member is read as a
		// number, n, and the car is resumed from traficCars[n-1]; tag 3 resumes traficCars[2].
		// Because only the latest number is stored, a second traffic hit within 3 s changes which
		// car the pending coroutines resume.
		if (col.collider.tag == "trafic") 
		{	       		
			col.transform.GetComponentInParent<charterscript2>().enabled = false;
			traficCarNumber = col.collider.GetComponentInParent<charterscript2>().tag;
			print ("trafic car collided" + traficCarNumber);
			
			StartCoroutine("addCharterScripttoTraficCar");
		}
		else if (col.collider.tag == "walker") 
		{			
			
			col.transform.GetComponentInParent<charterscript4>().enabled = false;
			col.transform.GetComponentInParent<Animation>().CrossFade("death");
			levelFailComment.text = "You Kill The Citizen!";
			StartCoroutine("levelFailed");			
			print ("pedestrian collided");
		}
		else if (col.collider.tag == "roboCar") 
		{			
			col.transform.parent.gameObject.SetActive(false);
			
			robot.SetActive(true);
			robot.transform.position = col.transform.position;
			robot.transform.rotation = col.transform.parent.rotation;

			
			
		}
		else if (col.collider.tag == "roboCar2") 
		{			

			robot2.GetComponent<charterscript2>().pathsGiven = roboPath;

			
			col.transform.parent.gameObject.SetActive(false);
			robot2.tag = "Enemy";
			
			robot2.transform.position = col.transform.position;
			robot2.transform.rotation = col.transform.parent.rotation;
			
			
		}

		else if (col.collider.tag == "roboCar3") 
		{			
			col.transform.parent.gameObject.SetActive(false);
			
			robot3.SetActive(true);
			robot3.transform.position = col.transform.position;
			robot3.transform.rotation =col.transform.parent.rotation;
			
			
			
		}
		else if (col.collider.tag == "Enemy") 
		{			
			
			print ("kicked.....Enemy");
			Handheld.Vibrate();
			// Saved so Update keeps tracking this enemy until another enemy is hit.
			Enemy = col.gameObject;


			col.collider.GetComponent<LookAtTarget1>().enabled = true;
			col.collider.GetComponent<charterscript2>().enabled = false;

			
		    // The health bar loses width on each enemy hit: 0.006 in scenes up to 10, 0.004 in
		    // scene 11 and 0.001 in scene 12.
		    if(Application.loadedLevel <= 10)
			{
				healthBar.transform.localScale += new Vector3(-0.006f,0,0);	
			}
			if(Application.loadedLevel == 11)
			{
				healthBar.transform.localScale += new Vector3(-0.004f,0,0);	
			}
			 if(Application.loadedLevel == 12)
			{
				healthBar.transform.localScale += new Vector3(-0.001f,0,0);	
			}
			

			
		}
	}
	IEnumerator levelFailed () 
	{		
		yield return  new WaitForSeconds(.02f);
		// Disabling the pause button's collider stops TimeController's click raycast from pausing
		// during the failure sequence.
		GameObject.Find ("Paused").GetComponent<BoxCollider>().enabled = false;
		carcamera.SetActive (false);
		btnRobo.SetActive(false);
		
		GameObject.FindWithTag("MainCamera").GetComponent<Camera>().enabled = true;
		// Sends "hit" with this object's first child transform to the main camera and its parents,
		// then freezes the car's rigidbody.
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("hit",gameObject.transform.GetChild(0));
		GetComponent<Rigidbody>().isKinematic = true;
		gas.GetComponent<Image> ().enabled = false;
		back.GetComponent<Image> ().enabled = false;
		handBrake.GetComponent<Image> ().enabled = false;
		right.GetComponent<Image> ().enabled = false;
		left.GetComponent<Image> ().enabled = false;
		
		yield return  new WaitForSeconds(10);
	
		Time.timeScale = 0;
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs>().Dia_Failed();
		
		Debug.Log ("Bhai g dobara start karo");
	}
	IEnumerator levelComplete () 
	{		

		// Unlike the failure path, this does not set Time.timeScale to zero before showing the
		// dialog.
		yield return  new WaitForSeconds(1);
		
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success();
	}
	IEnumerator addCharterScripttoTraficCar(){
		yield return new WaitForSeconds(3);
		traficCars[traficCarNumber-1].GetComponent<charterscript2>().enabled = true;
	}	
	/// <summary>
	/// After 3 s, the robot stops facing its target and goes back to walking its path.
	/// </summary>
	IEnumerator addCharterScriptToRobot(GameObject robot){
		yield return new WaitForSeconds(3);
		robot.GetComponent<LookAtTarget1>().enabled = false;
		robot.GetComponent<Animation>().CrossFade("walk");
		robot.GetComponent<charterscript2>().enabled = true;
	}
}
