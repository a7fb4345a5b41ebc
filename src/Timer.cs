/*
 * Measures time since the timer's start from Time.timeSinceLevelLoad and leaves out time spent
 * paused. Toggle returns true once each time timeDelay seconds have passed since its last true
 * result. Update writes the whole seconds to the TextMesh on the "TimerDisplay" object on frames
 * when Toggle is false.
 */
using UnityEngine;

public class Timer : MonoBehaviour {

	private bool isStarted;
	private bool isPaused;
	private float timeDelay;
	private double start = -1;
	private double startTime = -1;
	private double seconds=-1;
	private double start_paused_seconds = -1;
	private double paused_seconds = -1;
	
	private GameObject TimeForDisplay;
	private TextMesh TM;

	/// <summary>
	/// Restarts timing from the current moment with no paused time counted. It also clears
	/// isStarted.
	/// </summary>
	public void reset(){
		isStarted = false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused = false;
		start = Time.timeSinceLevelLoad;
		startTime = 0;
	}
	
	/// <summary>
	/// Toggle refreshes seconds as a side effect. The text is only rewritten on frames when it
	/// returns false; 12.8 s shows as "12Seconds".
	/// </summary>
	void Update(){
		if (Toggle()) {    				
				} else {
						TM.text = (int)seconds + "Seconds";
				}
	}
		
	/// <summary>
	/// Needs a scene object named "TimerDisplay" that has a TextMesh.
	/// </summary>
	public void Start(){
		TimeForDisplay = GameObject.Find ("TimerDisplay");
		TM = TimeForDisplay.GetComponent<TextMesh>();
		reset();
		startTime = 0;
		start = Time.timeSinceLevelLoad;
		isStarted = true;
		isPaused = false;
	}
	
	
	
	public void pause(){
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}
	
	/// <summary>
	/// Adds the length of the pause to the total that is left out. For example, pausing at 10 s and
	/// resuming at 14 s removes 4 s from the elapsed time.
	/// </summary>
	public void resume(){
		isPaused = false;
		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
	}
	
	public void SetTimeDuration(float t)
	{	
		timeDelay = t;
	}
	
	//increment time with t
	public void Increment(float t)
	{
		start = start + t;
		if(start > Time.timeSinceLevelLoad)
			reset ();
	}
	
	//decrement time with t
	public void Decrement(float t)
	{
		start = start - t;
		if(start < 0)
			reset ();
	}
	
	//returns the elapsed time
	public int GetElapsedTime(){
		// While paused, it returns the value computed on the last unpaused call, so the reading
		// stays fixed.
		if(!isPaused)
		{
			seconds = (Time.timeSinceLevelLoad - start -paused_seconds);
			return (int)seconds;
		}
		return (int)seconds;
	}
	//returns the elapsed time
	public float GetElapsedSeconds(){
		if(!isPaused)
		{
			seconds = (Time.timeSinceLevelLoad - start -paused_seconds);
			return (float)seconds;
		}
		return (float)seconds;
	}
	
	//returns true if time >= timedelay, it also resets
	public bool Toggle(){
		if (!isPaused) {
			seconds = (Time.timeSinceLevelLoad - start -paused_seconds);
			if (seconds - startTime >= timeDelay) {
				startTime = seconds;
				return true;			
			}
			else
				return false;
		}
		
		return false;
	}
	
}
