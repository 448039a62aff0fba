/*
 * Runs the gameplay HUD: the sound setting, the chosen vehicle, a countdown timer, and the pause,
 * game-over and level-complete dialogs. Start picks the vehicle from the saved "Vehicle" index and
 * sets the time limit for the level. It also starts a repeating one-second tick that counts
 * levelTime down. Update watches the vehicle's PlayerTasks flag to bank earnings, and it ends the
 * game once the timer reaches zero. All three dialogs share one delayed coroutine that freezes
 * both time and audio. The static direction flags hold the pressed state of the on-screen buttons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GamePlayCanvasManager : MonoBehaviour {

	public GameObject pauseDial;
	public GameObject gameOverDial;
	public GameObject levelCompleteDial;
	public GameObject nxtBtn;
	[HideInInspector]
	public bool isToComplete;
	[HideInInspector]
	public bool isGameOver;
	[HideInInspector]
	public bool isLevelComplete;

	public Text timerText;
	public Text earningtext, totalearningtext, TimeUp;
	public GameObject CurrentVehicle;
	public GameObject[] Ambulances;

	public GameObject RCC_Cam;
	/// <summary>
	/// These are static, so one set of values is shared by every instance and is kept across scene
	/// loads.
	/// </summary>
	public static bool right = false, left = false, up = false, down = false;
	public int levelTime = 100, currentearning , totalearning , gameOverReason;
	public int CheckPoint;
	public PlayerTasks playerscript;
	void Awake () {
	
	}

	// Use this for initialization
	void Start () {
		// soundOn works backwards: 0 means sound on (volume 1) and 1 means muted (volume 0). Any
		// other value leaves the volume as it was.
		if (PlayerPrefs.GetInt ("soundOn") == 0) 
		{
			AudioListener.volume = 1;
		}
		if (PlayerPrefs.GetInt ("soundOn") == 1) 
		{
			AudioListener.volume = 0;
		}

		// "Vehicle" is stored one-based, so it must be at least 1; a value of 1 selects
		// Ambulances[0].
		Ambulances [PlayerPrefs.GetInt ("Vehicle") - 1].SetActive (true);
		CurrentVehicle = Ambulances [PlayerPrefs.GetInt ("Vehicle") - 1];
			totalearningtext.text = "$ " + PlayerPrefs.GetInt ("TotalEarning");


		// timerMinus first runs after one second and then every second after that. It uses scaled
		// time, so it stops while timeScale is 0.
		InvokeRepeating ("timerMinus", 1, 1);
		playerscript = (PlayerTasks)CurrentVehicle.GetComponent ("PlayerTasks");
		// Levels 1 to 15 set the time limit. Level 0 and any other value keep the field's default
		// of 100 or the Inspector value.
		switch (PlayerPrefs.GetInt ("level")) 
		{
		case 1:
			levelTime = 250;
			CheckPoint = 0;
			break;
		case 2:
			levelTime = 250;
			CheckPoint = 0;
			break;
		case 3:
			levelTime = 250;
			CheckPoint = 0;
			break;
		case 4:
			levelTime = 200;
			CheckPoint = 0;
			break;
		case 5:
			levelTime = 200;
			CheckPoint = 0;
			break;
		case 6:
			levelTime = 200;
			CheckPoint = 0;
			break;
		case 7:
			levelTime = 280;
			CheckPoint = 0;
			break;
		case 8:
			levelTime = 280;
			CheckPoint = 0;
			break;
		case 9:
			levelTime = 280;
			CheckPoint = 0;
			break;
		case 10:
			levelTime = 280;
			CheckPoint = 0;
			break;
		case 11:
			levelTime = 280;
			CheckPoint = 0;
			break;
		case 12:
			levelTime = 280;
			CheckPoint = 0;
			break;
		case 13:
			levelTime = 280;
			CheckPoint = 0;
			break;
		case 14:
			levelTime = 280;
			CheckPoint = 0;
			break;
		case 15:
			levelTime = 280;
			CheckPoint = 0;
			break;
		}
		// These are reset here because timeScale and the audio pause stay in effect across a scene
		// load, and OnLateGamePause may have left them frozen.
		Time.timeScale = 1;
		AudioListener.pause = false;

		pauseDial.SetActive (false);
		levelCompleteDial.SetActive (false);

		gameOverDial.SetActive (false);
	}
	IEnumerator LateStart() {
		yield return new WaitForSeconds(3f);
	}
	// Update is called once per frame
	void Update () {

		// The flag is cleared in the same block, so each trigger banks its earning only once. The
		// earnings message is a fixed string.
		if (CurrentVehicle.GetComponent<PlayerTasks> ().levelcomplete == true) {
			// Example: with TotalEarning 1000 and Earning 250, the new total saved is 1250.
			totalearning =PlayerPrefs.GetInt ("TotalEarning")+ PlayerPrefs.GetInt ("Earning");
			PlayerPrefs.SetInt ("TotalEarning", totalearning);
			totalearningtext.text = "$ " + totalearning;
			earningtext.text = "You Have Earned:500";
			CurrentVehicle.GetComponent<PlayerTasks> ().levelcomplete = false;
		}


		// Checking isGameOver stops this from reopening the dialog and starting another freeze on
		// every frame after time runs out.
		if(levelTime <= 0  && !isGameOver){
			TimeUp.gameObject.SetActive (true);
			OnGameOver ();
		}
	}

	void timerMinus(){
		// This guard keeps levelTime from dropping below zero, so the displayed count stops at 0.
		if (levelTime > 0) {
			levelTime--;
			timerText.text = levelTime.ToString ();
		}
	}
		
	public void OnGamePause(){
		pauseDial.SetActive (true);
		// WaitForSeconds runs on scaled time, so the freeze only fires once a full second of game
		// time has passed.
		StartCoroutine (OnLateGamePause(1));
	}

	public void OnGameOver(){
		isGameOver = true;
		gameOverDial.SetActive (true);
		StartCoroutine (OnLateGamePause (1));
	}

	public void OnLevelComplete(){
		isLevelComplete = true;
			
		// 15 is the highest level in Start's switch, so the next button is hidden on that level.
		if(PlayerPrefs.GetInt("level") == 15){
			nxtBtn.SetActive (false);
		}
		levelCompleteDial.SetActive (true);
		// The freeze waits two seconds here, compared with one second for pause and game over.
		StartCoroutine (OnLateGamePause (2));
	}
	public void OnGameResume(){
		// A resume within the pause's first second cancels its pending freeze.
		StopAllCoroutines ();
		pauseDial.SetActive (false);
		Time.timeScale = 1;
		AudioListener.pause = false;
	}

	public void OnGameReplay(){
		// Replay loads the loading scene again without changing the saved level.
		Application.LoadLevel ("Loading");
	}

	public void OnNextLevel(){
		PlayerPrefs.SetInt ("level",PlayerPrefs.GetInt ("level") + 1);
		PlayerPrefs.SetInt ("ulevels", PlayerPrefs.GetInt ("ulevels") + 1);
		Application.LoadLevel ("Loading");
	}


	public void MainMenu(){
		Application.LoadLevel ("MainManu");
	}
		
	public void MoreFun(){
	}

	/// <summary>
	/// Time and audio stay frozen until OnGameResume resets them or the next scene's Start does.
	/// </summary>
	IEnumerator OnLateGamePause(int t){
		yield return new WaitForSeconds (t);
		Time.timeScale = 0;
		AudioListener.pause = true;
	}
	/// <summary>
	/// Each of these four handlers copies a button's pressed state into the matching static flag.
	/// </summary>
	public void UP(bool state)
	{
		up = state;
	}
	public void DOWN(bool state)
	{
		down = state;
	}
	public void RIGHT(bool state)
	{
		right = state;
	}
	public void LEFT(bool state)
	{
		left = state;
	}
}
