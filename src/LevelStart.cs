/*
 * Plays a timed cutscene picked by the loaded scene's build index, then hands control to the
 * player once a configurable delay passes. Start picks one cutscene coroutine by the value of
 * Application.loadedLevel and always starts levelStart alongside it, so both timers count from the
 * same frame. Each cutscene is a fixed script of waits, animation cross-fades, sounds, object
 * toggles and camera messages acting on the Inspector-assigned GameObjects below. Scenes outside
 * indices 3 to 12 only get levelStart.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Every GameObject slot is wired per scene in the Inspector, and each cutscene touches only a
/// subset; a slot a running cutscene uses but that was left empty throws when reached, which ends
/// that coroutine at that step.
/// </summary>
public class LevelStart : MonoBehaviour {
	public GameObject Md;
	public GameObject ene1 ;
	public GameObject ene2 ;

	public GameObject ene3 ;
	public GameObject ene4 ;
	
	public GameObject door ;
	
	public GameObject police1 ;
	public GameObject police2 ;
	
	public GameObject prisonar1 ;
	public GameObject prisonar2 ;
	
	public GameObject car ;
	public GameObject carPoint ;
	
	public GameObject ene5 ;
	public GameObject ene6 ;
	
	public GameObject StepSound;
	/// <summary>
	/// Shared source for every PlayOneShot in the cutscenes, so overlapping one-shots mix rather
	/// than cut each other off.
	/// </summary>
	AudioSource audio;
	public AudioClip reactSound;
	public AudioClip punchSound;
	public AudioClip deathSound;
	
	/// <summary>
	/// Seconds before levelStart runs. It does not wait for the cutscene, so a value shorter than
	/// the cutscene's total wait (11.7 s for scene 3: 1 + 0.2 + 1.5 + 1.5 + 1.5 + 6) activates Md
	/// while the cutscene is still playing.
	/// </summary>
	public float levelStartTime;
	private bool check = true;
	
	void Start ()
	{
		// Needs an AudioSource on this same object; without one, the first PlayOneShot in a
		// cutscene throws.
		audio = GetComponent<AudioSource>();
		check = true;
		// The branches are independent ifs, but loadedLevel has one value, so at most one cutscene
		// starts. Coroutines are started by name, so each string must match its method name
		// exactly or Unity only logs an error at runtime.
		if(Application.loadedLevel == 3)
		{
			#region Start BRIDGE
			StartCoroutine("level1Ani");
			#endregion
		}
		
		if(Application.loadedLevel == 4)
		{
			#region Second Enemy Pop Up
			StartCoroutine("level2Ani");
			#endregion
		}
		if(Application.loadedLevel == 5)
		{
			#region start Jungle Escaping
			// Scene 5 runs level9Ani, not a method numbered after its scene, so the numbers in the
			// method names do not follow build order.
			StartCoroutine("level9Ani");
			#endregion
		}
		if(Application.loadedLevel == 6)
		{
			StartCoroutine("level3Ani");
		}
		if(Application.loadedLevel == 7)
		{
			StartCoroutine("level4Ani");
		}
		if(Application.loadedLevel == 8)
		{
			StartCoroutine("level5Ani");
		}
		if(Application.loadedLevel == 9)
		{
			StartCoroutine("level6Ani");
		}
		if(Application.loadedLevel == 10)
		{
			StartCoroutine("level7Ani");
		}
		if(Application.loadedLevel == 11)
		{
			StartCoroutine("level8Ani");
		}
		if(Application.loadedLevel == 12)
		{
			StartCoroutine("level10Ani");
		}
		StartCoroutine("levelStart");
	}
	void Update ()
	{
		
	}
	
	/// <summary>
	/// Finishes the intro after levelStartTime seconds of scaled time. It messages the camera
	/// object, turns Md on, disables the camera's TimeController and turns off the BoxCollider on
	/// the object named Paused.
	/// </summary>
	IEnumerator levelStart()
	{
		yield return new WaitForSeconds(levelStartTime);
		// SendMessageUpwards calls SetTar on components of the tagged camera object and of each of
		// its parents. FindWithTag returns null if no active object has that tag, and the call
		// then throws.
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar");
		Md.SetActive(true);
		GameObject.FindWithTag("MainCamera").GetComponent<TimeController>().enabled = false;
		// GameObject.Find only sees active objects, so Paused must be active at this moment.
		GameObject.Find("Paused").GetComponent<BoxCollider>().enabled = false ;
	}
	
	IEnumerator level1Ani()
	{
		audio.PlayOneShot(punchSound);
		yield return new WaitForSeconds(1);
		audio.PlayOneShot(punchSound);
		// iTween runs the one-second local rotation on its own, so the coroutine carries on after
		// the 0.2 s wait below while the door is still turning.
		iTween.RotateTo(door,iTween.Hash("rotation",new Vector3(-91,-90,0),"time",1,"islocal",true));
		yield return new WaitForSeconds(.2f);
		ene1.GetComponent<Animation>().CrossFade("walk");
		StepSound.GetComponent<AudioSource>().enabled = true ;
		ene1.GetComponent<charterscript2>().enabled = true;
		yield return new WaitForSeconds(1.5f);
		prisonar1.GetComponent<Animation>().CrossFade("run");
		prisonar1.GetComponent<charterscript2>().enabled = true;
		prisonar2.GetComponent<Animation>().CrossFade("run");
		prisonar2.GetComponent<charterscript2>().enabled = true;
		// Turns the child at index 2 by 90 degrees for the fight; the matching -90 rotation after
		// the next two waits returns it to its earlier heading. GetChild throws if the object has
		// fewer than three children.
		ene1.transform.GetChild(2).Rotate(0,90,0);
		StepSound.GetComponent<AudioSource>().enabled = false ;
		ene1.GetComponent<charterscript2>().enabled = false;
		ene1.GetComponent<Animation>().CrossFade("kick2");
		audio.PlayOneShot(punchSound);
		police1.GetComponent<Animation>().CrossFade("punch2");
		police2.GetComponent<Animation>().CrossFade("punch2");
		yield return new WaitForSeconds(1.5f);
		police1.GetComponent<Animation>().CrossFade("death");
		audio.PlayOneShot(deathSound);
		police2.GetComponent<Animation>().CrossFade("death");
		ene1.GetComponent<Animation>().CrossFade("idle");
		yield return new WaitForSeconds(1.5f);
		prisonar1.SetActive(false);
		prisonar2.SetActive(false);
		ene1.transform.GetChild(2).Rotate(0,-90,0);
		StepSound.GetComponent<AudioSource>().enabled = true ;
		ene1.GetComponent<charterscript2>().enabled = true;
		ene1.GetComponent<Animation>().CrossFade("walk");
		ene2.GetComponent<charterscript2>().enabled = true;
		ene2.GetComponent<Animation>().CrossFade("walk");
		yield return new WaitForSeconds(6);
		StepSound.GetComponent<AudioSource>().enabled = false ;
		// Step audio is disabled before ene1 goes inactive, and the six-second wait lets the walk
		// play out first.
		ene1.SetActive(false);
	}
	
	IEnumerator level2Ani()
	{
		audio.PlayOneShot(reactSound);
		yield return new WaitForSeconds(2);
		audio.PlayOneShot(reactSound);
		iTween.RotateTo(door,iTween.Hash("rotation",new Vector3(-90,-90,0),"time",1,"islocal",true));
		yield return new WaitForSeconds(.2f);
		ene1.GetComponent<Animation>().CrossFade("walk");
		StepSound.GetComponent<AudioSource>().enabled = true ;
		ene1.GetComponent<charterscript2>().enabled = true;
		yield return new WaitForSeconds(5);
		StepSound.GetComponent<AudioSource>().enabled = false ;
		ene1.SetActive(false);
		car.SetActive(true);
		audio.PlayOneShot(punchSound);
		yield return new WaitForSeconds(3);
		// Moves the car to carPoint three seconds after it is switched on; ene2's script is
		// disabled here although nothing in this coroutine enabled it.
		car.transform.position = carPoint.transform.position;
		ene2.GetComponent<charterscript2>().enabled = false ;
	}
	
	IEnumerator level3Ani()
	{
		StepSound.GetComponent<AudioSource>().enabled = true;
		yield return new WaitForSeconds(8.5f);
		StepSound.GetComponent<AudioSource>().enabled = false;
		ene1.GetComponent<charterscript2>().enabled = false;
		// Swaps ene1's children: index 2 is hidden and index 1 is shown for the 4.5 s stretch
		// while ene3 is active, then index 2 comes back.
		ene1.transform.GetChild(2).gameObject.SetActive(false);
		ene1.transform.GetChild(1).gameObject.SetActive(true);
		ene3.SetActive(true);
		
		yield return new WaitForSeconds(4.5f);
		ene1.transform.GetChild(2).gameObject.SetActive(true);
		ene3.SetActive(false);
		StepSound.GetComponent<AudioSource>().enabled = true;
		ene1.GetComponent<charterscript2>().enabled = true;
		
		ene2.SetActive(false);
		ene1.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
		yield return new WaitForSeconds(2);
		
		StepSound.GetComponent<AudioSource>().enabled = false;
		
		
	}
	
	IEnumerator level4Ani()
	{
		StepSound.GetComponent<AudioSource>().enabled = true;
		yield return new WaitForSeconds(11.5f);
		// This path runs two levels deep, through child 9 and then its child 2, so ene1 needs at
		// least ten children.
		ene1.transform.GetChild(9).GetChild(2).Rotate(0,-90,0);
		StepSound.GetComponent<AudioSource>().enabled = false;
		ene1.GetComponent<charterscript2>().enabled = false ;
		ene2.GetComponent<charterscript2>().enabled = false ;
		ene3.GetComponent<charterscript2>().enabled = false ;
		ene4.SetActive(true);
		door.SetActive(true);
		yield return new WaitForSeconds(2.5f);
		ene4.SetActive(false);
		door.SetActive(false);
		police1.SetActive(true);
		police2.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		ene2.transform.GetChild(0).gameObject.SetActive(true);
		ene3.transform.GetChild(0).gameObject.SetActive(true);
		yield return new WaitForSeconds(3.5f);
		police1.GetComponent<Animation>().CrossFade("idle");
		police2.GetComponent<Animation>().CrossFade("idle");
		yield return new WaitForSeconds(2);
		// Final clean-up after 20 s in all (11.5 + 2.5 + 0.5 + 3.5 + 2): every fight object is
		// hidden and the prisoners and car are shown instead.
		ene1.SetActive(false);
		ene2.SetActive(false);
		ene3.SetActive(false);
		ene4.SetActive(false);
		door.SetActive(false);
		police1.SetActive(false);
		police2.SetActive(false);
		prisonar1.SetActive(true);
		prisonar2.SetActive(true);
		car.SetActive(true);
	}
	
	IEnumerator level5Ani()
	{
		// ene6's own AudioSource plays for the first six seconds and is switched off just after
		// the SetTar2 message.
		ene6.GetComponent<AudioSource>().enabled = true;
		yield return new WaitForSeconds(6);
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar2");
		ene6.GetComponent<AudioSource>().enabled = false;
		ene1.SetActive(false);
		ene2.SetActive(true);
		StepSound.GetComponent<AudioSource>().enabled = true;
		yield return new WaitForSeconds(9);
		StepSound.GetComponent<AudioSource>().enabled = false ;
		ene2.GetComponent<charterscript2>().enabled = false;
		ene2.GetComponent<Animation>().CrossFade("punch2");
		// ene3 carries the Player tag from here on; this coroutine never changes it back.
		// Assigning a tag not defined in the project's tag list throws.
		ene3.tag = "Player";
		ene3.transform.GetChild(0).gameObject.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		ene4.SetActive(false);
		door.SetActive(false);
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar6");
		audio.PlayOneShot(reactSound);
		yield return new WaitForSeconds(1);
		audio.PlayOneShot(deathSound);
		police1.GetComponent<Animation>().CrossFade("death");
		police2.GetComponent<Animation>().CrossFade("death");
		prisonar1.GetComponent<Animation>().CrossFade("idle");
		prisonar2.GetComponent<Animation>().CrossFade("idle");
		yield return new WaitForSeconds(1);
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar3");
		prisonar1.SetActive(false);
		prisonar2.SetActive(false);
		ene2.SetActive(false);
		car.SetActive(true);
		carPoint.SetActive(true);
		ene5.SetActive(true);
		yield return new WaitForSeconds(1);
		// Eases ene6 to zero local rotation over three seconds after everything else is in place;
		// the coroutine ends while this still runs.
		iTween.RotateTo(ene6,iTween.Hash("rotation",new Vector3(0,0,0),"time",3,"islocal",true));
		
	}
	
	IEnumerator level6Ani()
	{
		audio.PlayOneShot(punchSound);
		
		yield return new WaitForSeconds(7.5f);
		StepSound.GetComponent<AudioSource>().enabled = true;
		ene1.SetActive(false);
		ene2.SetActive(false);
		ene3.SetActive(true);
		ene4.SetActive(true);
		// Swaps the first pair of enemies for the second pair and switches the camera at the same
		// moment, so the hand-over is not seen.
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar2");

		yield return new WaitForSeconds(2);
		StepSound.GetComponent<AudioSource>().enabled = false ;
		ene3.GetComponent<charterscript2>().enabled = false;
		ene4.GetComponent<charterscript2>().enabled = false;
		audio.PlayOneShot(reactSound);
		ene3.GetComponent<Animation>().CrossFade("kick");
		ene4.GetComponent<Animation>().CrossFade("punch");
		yield return new WaitForSeconds(0.5f);
		police2.GetComponent<Animation>().CrossFade("death");
		audio.PlayOneShot(deathSound);
		yield return new WaitForSeconds(0.5f);
		// The two death sounds are half a second apart to line up with police2 and then police1
		// falling.
		audio.PlayOneShot(deathSound);
		police1.GetComponent<Animation>().CrossFade("death");
		yield return new WaitForSeconds(1);
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar3");
		iTween.RotateTo(ene6,iTween.Hash("rotation",new Vector3(0,0,0),"time",3,"islocal",true));
		ene3.SetActive(false);
		ene4.SetActive(false);
	}
	
	IEnumerator level7Ani()
	{
		audio.PlayOneShot(reactSound);
		yield return new WaitForSeconds(1.2f);
		audio.PlayOneShot(deathSound);
		ene2.GetComponent<Animation>().CrossFade("death");
		yield return new WaitForSeconds(.5f);
		ene1.SetActive(false);
		ene1.transform.GetChild(2).Rotate(0,-90,0);
		audio.PlayOneShot(punchSound);
		ene5.SetActive(true);
		yield return new WaitForSeconds(2.5f);
		
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar2");
		yield return new WaitForSeconds(0.5f);
		
		audio.PlayOneShot(reactSound);
		ene3.GetComponent<Animation>().CrossFade("kick");
		yield return new WaitForSeconds(0.6f);
		audio.PlayOneShot(deathSound);
		ene4.GetComponent<Animation>().CrossFade("death");
		yield return new WaitForSeconds(1);
		ene3.SetActive(false);
		// The 180-degree turn is applied to ene3's child 2 after ene3 is hidden, so it only shows
		// if ene3 is turned on again later.
		ene3.transform.GetChild(2).Rotate(0,180,0);
		audio.PlayOneShot(punchSound);
		ene6.SetActive(true);
		
		yield return new WaitForSeconds(4);
		ene5.SetActive(false);
		ene6.SetActive(false);
	}
	
	IEnumerator level8Ani()
	{
		yield return new WaitForSeconds(1.2f);
		audio.PlayOneShot(reactSound);
		ene1.GetComponent<Animation>().CrossFade("kick");
		yield return new WaitForSeconds(0.5f);
		audio.PlayOneShot(deathSound);
		// A single AddForce call with the default ForceMode.Force; ene3 needs a Rigidbody or this
		// throws.
		ene3.GetComponent<Rigidbody>().AddForce(1000, 100, 1000);
		yield return new WaitForSeconds(1.5f);
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar2");
		yield return new WaitForSeconds(1f);
		ene4.transform.GetChild(0).gameObject.SetActive(true);
		yield return new WaitForSeconds(3f);
		ene1.SetActive(false);
		ene2.SetActive(false);
		
	}
	
	IEnumerator level9Ani()
	{
		StepSound.GetComponent<AudioSource>().enabled = true ;
		yield return new WaitForSeconds(3);
		StepSound.GetComponent<AudioSource>().enabled = false ;
		ene1.GetComponent<charterscript2>().enabled = false ;
		ene1.GetComponent<Animation>().CrossFade("punch2");
		
		// ene2 is tagged Player for exactly one second, until its death animation starts, and is
		// then given the ene1 tag.
		ene2.tag = "Player";
		yield return new WaitForSeconds(1f);
		audio.PlayOneShot(deathSound);
		ene2.GetComponent<Animation>().CrossFade("death");
		ene1.transform.GetChild(3).gameObject.SetActive(false);
		ene2.tag = "ene1";
		StepSound.GetComponent<AudioSource>().enabled = true ;
		ene1.GetComponent<charterscript2>().enabled = true ;
		ene1.GetComponent<Animation>().CrossFade("walk");
		yield return new WaitForSeconds(3.2f);
		StepSound.GetComponent<AudioSource>().enabled = false ;
		ene1.GetComponent<charterscript2>().enabled = false ;
		ene1.GetComponent<Animation>().CrossFade("idle");
		yield return new WaitForSeconds(.5f);
		
		audio.PlayOneShot(reactSound);
		// pingPong makes ene6 swing between its current rotation and this target every three
		// seconds without end; it keeps going until ene6 is hidden 4 s later (1.5 + 2.5).
		iTween.RotateTo(ene6,iTween.Hash("rotation",new Vector3(42.0008f,284.2f,74.7002f),"time",3,"islocal",true,"easeType",iTween.EaseType.linear ,"loopType", iTween.LoopType.pingPong));
		ene6.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		ene5.SetActive(true);
		
		yield return new WaitForSeconds(2.5f);
		ene5.SetActive(false);
		ene6.SetActive(false);
		yield return new WaitForSeconds(.5f);
		ene1.SetActive(false);
		ene3.SetActive(true);
		// ene1 is already inactive here, so this turn is only seen if ene1 is turned on again.
		ene1.transform.GetChild(2).Rotate(0,-90,0);
		audio.PlayOneShot(punchSound);
		ene3.GetComponent<charterscript2>().enabled = true ;
		yield return new WaitForSeconds(3.5f);
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar2");
		police1.GetComponent<charterscript2>().enabled = true ;
		prisonar2.GetComponent<AudioSource>().enabled = true ;
		// The longest single wait of all the cutscenes: police1's script and prisonar2's audio run
		// for 9.8 s before both are switched off together.
		yield return new WaitForSeconds(9.8f);
		prisonar2.GetComponent<AudioSource>().enabled = false ;
		police1.GetComponent<charterscript2>().enabled = false ;
		police1.SetActive(false);
		police2.SetActive(true);
		prisonar1.SetActive(true);
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar3");
		yield return new WaitForSeconds(2.5f);
		iTween.RotateTo(car,iTween.Hash("rotation",new Vector3(0,0,0),"time",3,"islocal",true));
		// Last step, 28 s after the start (3 + 1 + 3.2 + 0.5 + 1.5 + 2.5 + 0.5 + 3.5 + 9.8 + 2.5),
		// at which point ene3 jumps to carPoint while the car turns.
		ene3.transform.position = carPoint.transform.position;
	}
	
	IEnumerator level10Ani()
	{
		yield return new WaitForSeconds(1);
		ene2.transform.GetChild(0).gameObject.SetActive(true);
		yield return new WaitForSeconds(2);
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar2");
		yield return new WaitForSeconds(0.8f);
		ene3.GetComponent<Animation>().CrossFade("punch");
		audio.PlayOneShot(reactSound);
		yield return new WaitForSeconds(1);
		audio.PlayOneShot(deathSound);
		ene4.GetComponent<Animation>().CrossFade("death");
		yield return new WaitForSeconds(1.5f);
		// The second half repeats the first attack pattern with ene5 and ene6 after a camera
		// switch, with 0.8 s between the kick and the death.
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar6");
		yield return new WaitForSeconds(0.8f);
		ene5.GetComponent<Animation>().CrossFade("kick");
		audio.PlayOneShot(reactSound);
		yield return new WaitForSeconds(0.8f);
		audio.PlayOneShot(deathSound);
		ene6.GetComponent<Animation>().CrossFade("death");
		yield return new WaitForSeconds(2);
		ene1.SetActive(false);
		ene3.SetActive(false);
		ene5.SetActive(false);
	}
}
