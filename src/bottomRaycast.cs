/*
 * Casts a short ray down from this object each frame to detect landing on a helipad or hitting a
 * surface tagged "crash". A crash makes an effect copy of the helicopter and destroys it, and also
 * raises TimeController.heliIsCrashed. A pad landing aligns the helicopter, turns on the sniper
 * view and, once per 2-second window, switches that pad's three enemies from path-following to
 * charterstop with a run animation. Each pad is retagged "done" so it only takes effect once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class bottomRaycast : MonoBehaviour {

	RaycastHit hit;
	RaycastHit lefthit;
	RaycastHit ritehit;
	RaycastHit backhit;
	
	Ray ray;
	public Vector3 frontoffSets;
	public Vector3 leftoffSets;
	public Vector3 riteoffSets;
	public Vector3 backoffSets;	
	public GameObject Effect;
	public GameObject heli, sniper, joy1, joy2,btn_heli, btn_sniper,ene1,ene2,ene3,ene4,ene5,ene6,heliPad1;
	public GameObject[] sniperUI = new GameObject[0];
	private bool activator = true;
	
	// Use this for initialization
	void Start () {	
		activator = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
	

		// The offset is added in world space, not rotated with the object. The direction follows
		// the object's down axis; only its direction matters to the raycast, and its length of 2
		// only sets the length of the debug line.
		Vector3 down = transform.TransformDirection(Vector3.down*2);
		Debug.DrawRay(transform.position + frontoffSets, down, Color.red);

		
		// Only surfaces within 3 units below the front offset are detected.
		if (Physics.Raycast (transform.position  + frontoffSets , down, out hit, 3)) 
		{
			
			if (hit.collider.tag == "crash") 
			{
				// TimeController takes this flag, clearing it, and starts its own failure coroutine once.
				TimeController.heliIsCrashed = true;
				Dead();
			}
			if (hit.collider.tag == "heliPad") 
			{
				heli.transform.GetChild(0).GetComponent<RadarSystem>().enabled = false;
				heli.transform.rotation = hit.collider.transform.rotation;
				// Retagging the pad makes later frames skip it while the helicopter is still over
				// it.
				hit.collider.tag = "done";
				TimeController.sniperIsOn = true;
				print ("it is heliPad......");
				// sniperUI needs at least two elements.
				sniperUI[0].SetActive(true);
				sniperUI[1].SetActive(true);
				joy1.SetActive(false);
				joy2.SetActive(false);
				sniper.SetActive(true);
				// activator lets one landing switch its pad's enemies to charterstop;
				// activateAnemy sets it again 2s later, for the other pad's landing.
				if(activator)
				{
					activator = false;
					StartCoroutine("activateAnemy");
					// Enemies that are unset or already destroyed are skipped through Unity's null
					// check.
					if(ene1)
					{

						ene1.GetComponent<charterscript2>().enabled = false;
						ene1.GetComponent<charterstop>().enabled = true;

						ene1.GetComponent<Animation>().CrossFade("run");
					}
					if(ene2)
					{
						ene2.GetComponent<charterscript2>().enabled = false;
						ene2.GetComponent<charterstop>().enabled = true;
						
						ene2.GetComponent<Animation>().CrossFade("run");
					}
					if(ene3)
					{
						ene3.GetComponent<charterscript2>().enabled = false;
						ene3.GetComponent<charterstop>().enabled = true;
						
						ene3.GetComponent<Animation>().CrossFade("run");
					}
				}					
			}
			// Same as heliPad but acts on ene4 to ene6.
			if (hit.collider.tag == "heliPad2") 
			{
				heli.transform.GetChild(0).GetComponent<RadarSystem>().enabled = false;
				heli.transform.rotation = hit.collider.transform.rotation;
				hit.collider.tag = "done";
				TimeController.sniperIsOn = true;
				print ("it is heliPad......");
				sniperUI[0].SetActive(true);
				sniperUI[1].SetActive(true);
				joy1.SetActive(false);
				joy2.SetActive(false);
				sniper.SetActive(true);
				if(activator)
				{
					activator = false;
					StartCoroutine("activateAnemy");
					if(ene4)
					{						
						ene4.GetComponent<charterscript2>().enabled = false;
						ene4.GetComponent<charterstop>().enabled = true;						
						ene4.GetComponent<Animation>().CrossFade("run");
					}
					if(ene5)
					{
						ene5.GetComponent<charterscript2>().enabled = false;
						ene5.GetComponent<charterstop>().enabled = true;						
						ene5.GetComponent<Animation>().CrossFade("run");
					}
					if(ene6)
					{
						ene6.GetComponent<charterscript2>().enabled = false;
						ene6.GetComponent<charterstop>().enabled = true;						
						ene6.GetComponent<Animation>().CrossFade("run");
					}
				}					
			}
		}
	}
	IEnumerator activateAnemy () 
	{
		yield return new WaitForSeconds(2);
		activator = true;
	}
	/// <summary>
	/// Shows the failure dialog one second of scaled time after it starts.
	/// </summary>
	IEnumerator Dai_Fail () 
	{
		print("it is called......");
		yield return new WaitForSeconds(1f);
		Time.timeScale = 0;
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed();
	}
	/// <summary>
	/// The effect copy gets the helicopter's velocity and a torque from a random rotation's Euler
	/// angles, each from 0 to 360, times an integer from 100 to 1999. The helicopter is destroyed
	/// even when no effect is spawned.
	/// </summary>
	private void Dead(){
		if (Effect && heli) 
		{			
			GameObject clone = (GameObject)Instantiate (Effect, heli.transform.position, heli.transform.rotation);		
			if (heli.GetComponent<Rigidbody>() && clone.GetComponent<Rigidbody>()) {						
				clone.GetComponent<Rigidbody>().velocity = heli.GetComponent<Rigidbody>().velocity;
				clone.GetComponent<Rigidbody>().AddTorque(Random.rotation.eulerAngles * Random.Range(100, 2000));
				
			}				
		}
		Destroy (heli.gameObject);
		
	}
}
