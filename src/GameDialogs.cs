using UnityEngine;

/// <summary>
/// Sits on the main camera. Each dialog shows its own panel and hides the controls that are shown
/// now; TimeController points those fields at emptyObj where a set of controls is hidden.
/// </summary>
public class GameDialogs : MonoBehaviour {

	public GameObject dialogFailed, dialogSuccess, dialogTimesUp, dialogPaused;
	public GameObject gas, brake, left, right, handBrake, btn_Character, btn_Car, joystick, btn_Punch, Player;

	public void Dia_Failed () {
		Open (dialogFailed);
	}
	public void Dia_Success () {
		Open (dialogSuccess);
	}
	public void Dia_TimesUp () {
		Open (dialogTimesUp);
	}
	/// <summary>
	/// Dia_Paused(false) is the pause dialog's resume: it undoes what TimeController did to pause.
	/// </summary>
	public void Dia_Paused (bool isPaused) {
		if (isPaused) {
			Open (dialogPaused);
		} else {
			dialogPaused.SetActive (false);
			ShowControls (true);
			TimeController.isGamePaused = false;
			Time.timeScale = 1;
		}
	}
	void Open (GameObject dialog) {
		dialog.SetActive (true);
		ShowControls (false);
	}
	void ShowControls (bool show) {
		foreach (GameObject control in new GameObject[] {gas, brake, left, right, handBrake, btn_Character, btn_Car, joystick, btn_Punch}) {
			control.SetActive (show);
		}
	}
}
