/*
 * Runs each level's countdown and its win and fail checks, and switches the player between driving
 * and walking. Start resets the static flags that other scripts read and write, because statics
 * keep their values across scene loads, and takes the time budget from an array indexed by scene
 * number. Each frame, Update shows the kill count, starts levelComplete once a scene's kill target
 * is met, starts the failure coroutine when another script raises heliIsCrashed, handles the pause
 * button by raycast and counts down the time. The button handlers swap cameras, controls and the
 * objects that GameDialogs refers to.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;


public class TimeController : MonoBehaviour {

	public TextMesh timeTM,eneCounter;
	public float timeToCompleteLevel;
	public static bool isTimeOver;
	public static bool isCar;
	public static bool controllsteer;
	public static bool controllbutton;
	public static bool controlltilt;
	public static bool isGamePaused;
	public static bool gunIsSelected;
	public static bool sniperIsOn;
	public static bool activeEnemies;
	public static bool activeEnemies2;
	public static bool activeEnemies3;
	public static bool heliIsCrashed;
	/// <summary>
	/// The initializer only applies to carLife; enemyCounter starts at 0. Start sets both again for
	/// each level.
	/// </summary>
	public static int enemyCounter,carLife = 5;
	private bool isLevelComplete;
	/// <summary>
	/// Indexed by Application.loadedLevel in both Start and Update, so there must be an entry for
	/// every scene index that loads this script; the 22 entries cover indices 0 to 21. The values
	/// are seconds, because Update subtracts Time.deltaTime from them.
	/// </summary>
	private int[] timeToCompleteLevels = {180,0,100,10000,10000,2000,30000,30000,20000,400000,400000,2500,500000,3000,3000,1500,1500,2000,15000,1000,1000,1000};
	public bool gunButtonHandler;
	public GameObject buttonPaused;

	public GameObject BtnCar, BtnCharacter, btnPunch, joyStick, Character, characterUI, collissionDetecter, carCam, car, mainCam, gas, brake, left, right, handbrake, carCube, robotCube;
	public GameObject emptyObj, buttonnext,player,enemy,gernade,tutorial,heli,joy1,joy2,ene1,ene2,ene3;
	public GameObject[] sniperUI = new GameObject[0];
	public static int gunSelected;
	public Camera cam;
	private RaycastHit hit;
	private Ray ray;

	void Start () 
	{
		ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.Default);
		carLife = 5;
		isCar = false;
		activeEnemies3 = false;
		enemyCounter = 0;
		heliIsCrashed = false;
		gunButtonHandler = false;
		activeEnemies2 = false;
		activeEnemies = false;
		sniperIsOn = false;
		targetpod.targetCounter = 1;
		targetpod1.targetCounter = 1;
		gunSelected = 0;
		gunIsSelected = false;
		controllsteer = false;
		controllbutton = false;
		controlltilt = false;
		// For example, scene 2 gets 100 seconds.
		timeToCompleteLevel = timeToCompleteLevels[Application.loadedLevel];
		isTimeOver = false;
		isGamePaused = false;
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so the dialog only appears if Time.timeScale is above zero
	/// for the second after this starts.
	/// </summary>
	IEnumerator Dai_Fail () 
	{
		print("it is called......");
		yield return new WaitForSeconds (1f);
		Time.timeScale = 0;
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed();
	}

	public GameObject maincamera,player1,player2,player3,player4;
	
	void Update () 
	{
		eneCounter.text = enemyCounter.ToString();


		// Kill targets per scene: 1 for scenes 3-5, 6 for scenes 7-9, 7 for scene 10, 8 for scene
		// 11 and 10 for scene 12. Other scenes have no kill-based win here. isLevelComplete latches,
		// so levelComplete starts once.
		if (Application.loadedLevel == 3 || Application.loadedLevel == 4 || Application.loadedLevel == 5) {
						if (enemyCounter >= 1 && !isLevelComplete) {
								StartCoroutine ("levelComplete");
						}
				}

		if ( Application.loadedLevel == 7 || Application.loadedLevel == 8 || Application.loadedLevel == 9) {
						if (enemyCounter >= 6 && !isLevelComplete) {
								StartCoroutine ("levelComplete");
						}
				}
		if (Application.loadedLevel == 10) 
		{	
			if (enemyCounter >= 7 && !isLevelComplete) 
			{
				StartCoroutine ("levelComplete");
			}
		}	
		if (Application.loadedLevel == 11) 
		{	
			if (enemyCounter >= 8 && !isLevelComplete) 
			{
				StartCoroutine ("levelComplete");
			}
		}
		if (Application.loadedLevel == 12) 
		{	
			if (enemyCounter >= 10 && !isLevelComplete) 
			{
				StartCoroutine ("levelComplete");
			}
		}
		// Clearing the flag before starting the coroutine means one crash starts one failure
		// sequence, not one per frame.
		if (heliIsCrashed) {
						heliIsCrashed = false;
						StartCoroutine ("Dai_Fail");
				}


		if (Input.GetKeyUp (KeyCode.Escape) && Application.platform == RuntimePlatform.Android) {
						Application.LoadLevel (2);
				}

		// The ray follows the pointer each frame, but it is only tested on the frame of a click;
		// the pause only happens if the first collider hit is the buttonPaused object itself.
		ray = cam.ScreenPointToRay(Input.mousePosition);
		if (Input.GetMouseButtonDown (0)) 
		{
			if(Physics.Raycast(ray,out hit) && hit.collider.gameObject == buttonPaused)
			{
				
				GetComponent<GameDialogs>().Dia_Paused(true);
				isGamePaused = true;
				ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
				// Freezing time also makes Time.deltaTime zero, which stops the countdown below
				// along with isGamePaused.
				Time.timeScale = 0;
			}
		}
		// The >= 0 test lets one last decrement carry the value below zero, which is what triggers
		// the failure branch on the same frame.
		if (timeToCompleteLevel >= 0 && !isGamePaused) {
						timeToCompleteLevel -= Time.deltaTime;
				}
		// isTimeOver latches, so the failure dialog is shown once.
		if (timeToCompleteLevel < 0 && !isTimeOver) {
						maincamera.GetComponent<GameDialogs> ().Dia_Failed();
						isTimeOver = true;
						Time.timeScale = 0;
				}
		
		// The cast truncates toward zero; with 99.7 s left in scene 2 the text reads "99/100", and
		// at -0.4 it reads "0/100".
		timeTM.text = ((int)timeToCompleteLevel).ToString() + "/" + timeToCompleteLevels[Application.loadedLevel].ToString() ;
	}
	
	/// <summary>
	/// Shows the times-up dialog after t seconds of scaled time.
	/// </summary>
	IEnumerator Delay (float t) 
	{
		yield return new WaitForSeconds(t);
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_TimesUp ();
	}
	
	/// <summary>
	/// Leaves the car and puts the character at the car's x and z, at robotCube's height, facing
	/// the same way. The car controls are hidden and GameDialogs' car-control fields are pointed at
	/// emptyObj, while its on-foot fields and Player get the real character objects.
	/// </summary>
	public void btn_Chracter () 
	{
		mainCam.SendMessageUpwards("SetTar");
		
		mainCam.GetComponent<Camera>().enabled = true;
		carCam.SetActive (false);
		Character.SetActive (true);		
		car.SetActive (false);
		Character.transform.position = new Vector3 (car.transform.position.x, robotCube.transform.position.y, car.transform.position.z);
		Character.transform.rotation = car.transform.rotation;
		
		gas.GetComponent<Image> ().enabled = false;
		brake.GetComponent<Image> ().enabled = false;
		left.GetComponent<Image> ().enabled = false;
		right.GetComponent<Image> ().enabled = false;
		handbrake.GetComponent<Image> ().enabled = false;		
		
		joyStick.SetActive (true);
		BtnCar.SetActive (true);
		btnPunch.SetActive (true);
		BtnCharacter.SetActive (false);
		
		car.GetComponent<AudioSource>().enabled = false;
		
		
		mainCam.GetComponent<GameDialogs>().gas = emptyObj;
		mainCam.GetComponent<GameDialogs>().brake = emptyObj;
		mainCam.GetComponent<GameDialogs>().left = emptyObj;
		mainCam.GetComponent<GameDialogs>().right = emptyObj;
		mainCam.GetComponent<GameDialogs>().handBrake = emptyObj;
		mainCam.GetComponent<GameDialogs>().btn_Character = emptyObj;
		
		mainCam.GetComponent<GameDialogs>().btn_Car = BtnCar;
		mainCam.GetComponent<GameDialogs>().joystick = joyStick;
		mainCam.GetComponent<GameDialogs>().btn_Punch = btnPunch;
		mainCam.GetComponent<GameDialogs>().Player = Character;
		
	}
	/// <summary>
	/// Mirrors btn_Chracter. The car is placed at the character's x and z, at carCube's height, and
	/// its controls and audio are enabled. GameDialogs' on-foot fields get emptyObj and Player
	/// becomes the car.
	/// </summary>
	public void btn_Car () 
	{
		
		mainCam.GetComponent<Camera>().enabled = false;
		
		carCam.SetActive (true);
		Character.SetActive (false);		
		car.SetActive (true);
		
		car.transform.position = new Vector3 (Character.transform.position.x, carCube.transform.position.y, Character.transform.position.z);
		car.transform.rotation = Character.transform.rotation;
		
		gas.GetComponent<Image> ().enabled = true;
		brake.GetComponent<Image> ().enabled = true;
		left.GetComponent<Image> ().enabled = true;
		right.GetComponent<Image> ().enabled = true;
		handbrake.GetComponent<Image> ().enabled = true;		
		
		joyStick.SetActive (false);		
		BtnCar.SetActive (false);
		btnPunch.SetActive (false);
		BtnCharacter.SetActive (true);
		
		car.GetComponent<AudioSource>().enabled = true;
		
		mainCam.GetComponent<GameDialogs>().gas = gas;
		mainCam.GetComponent<GameDialogs>().brake = brake;
		mainCam.GetComponent<GameDialogs>().left = left;
		mainCam.GetComponent<GameDialogs>().right = right;
		mainCam.GetComponent<GameDialogs>().handBrake = handbrake;
		mainCam.GetComponent<GameDialogs>().btn_Character = BtnCharacter;
		
		mainCam.GetComponent<GameDialogs>().btn_Car = emptyObj;
		mainCam.GetComponent<GameDialogs>().joystick = emptyObj;
		mainCam.GetComponent<GameDialogs>().btn_Punch = emptyObj;
		mainCam.GetComponent<GameDialogs>().Player = car;
		
	}
	/// <summary>
	/// Press and release pair. The fire flag stays true from btn_Fire until btn_Fired is called.
	/// </summary>
	public void btn_Fire () {
		fireController.isBulletFired = true;
	}
	public void btn_Fired(){
		fireController.isBulletFired = false;
	}

	/// <summary>
	/// isLevelComplete is set before the yield, so the Update checks on later frames cannot start a
	/// second copy during the one-second wait.
	/// </summary>
	IEnumerator levelComplete () 
	{		
		isLevelComplete = true;
		yield return  new WaitForSeconds(1);
		
		Time.timeScale = 0;
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs>().Dia_Success();
	}
}
