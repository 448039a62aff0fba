/*
 * Sets up a sniper level from the saved "level" index and handles the in-level buttons. Start uses
 * that one index three ways: to pick the player's spawn point, to choose which level object to
 * switch on, and to choose a CheckPoint count. Pause and Resume freeze and restart game time.
 * OnNext moves the saved progress forward and then reloads through the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManagerScriptForSniper : MonoBehaviour {


	public GameObject[] SpwanPlayer;
	public GameObject Player ,PauseDail;
	public int CheckPoint , Check ;
	public GameObject [] Levels;


	// Use this for initialization
	void Awake () {
		
	}

	void Start () {
		
		 
		// Check keeps the index read at startup, but each lookup below reads the same key again
		// rather than using Check.
		Check = PlayerPrefs.GetInt ("level");
		// The index must be valid for both SpwanPlayer and Levels; level 3 uses the fourth spawn
		// point and the fourth level object.
		Player.transform.position = SpwanPlayer [PlayerPrefs.GetInt ("level")].transform.position;
		Player.transform.rotation = SpwanPlayer [PlayerPrefs.GetInt ("level")].transform.rotation;

		Levels [PlayerPrefs.GetInt ("level")].SetActive (true);

		// Indexes outside 0 to 14 match no case, so CheckPoint keeps whatever value the Inspector
		// gave it.
		switch (PlayerPrefs.GetInt ("level")) {

		case 0:
			CheckPoint = 1;
			break;
		case 1:
			CheckPoint = 2;
			break;
		case 2:
			CheckPoint = 3;
			break;
		case 3:
			CheckPoint = 1;
			break;

		case 4:
			CheckPoint = 1;
			break;

		case 5:
			CheckPoint = 1;
			break;
		case 6:
			CheckPoint = 1;
			break;
		case 7:
			CheckPoint = 1;
			break;
		case 8:
			CheckPoint = 1;
			break;

		case 9:
			CheckPoint = 1;
			break;
		
		case 10:
			CheckPoint = 1;
			break;
		
		case 11:
			CheckPoint = 2;
			break;
		case 12:
			CheckPoint = 4;
			break;
		case 13:
			CheckPoint = 1;
			break;
		case 14:
			CheckPoint = 4;
			break;
		}
	}


	public void Rate ()
	{
		Application.OpenURL ("https://appstore.example/app/sniper-game");

	}
	public void MoreGames ()
	{
		Application.OpenURL ("https://appstore.example/developer/game-studio");
	}


	public void OnRestart()
	{
			SceneManager.LoadScene ("Loading");
	
	}
	public void Home ()
	{
		SceneManager.LoadScene ("MainManu");
	}

	public void Pause()
	{
		
		PauseDail.SetActive (true);
		// A timeScale of 0 stops physics and time-scaled updates until Resume sets it back to 1.
		Time.timeScale = 0;
	}
	public void Resume()
	{
		
		PauseDail.SetActive (false);
		Time.timeScale = 1;
	}
	public void OnNext()
	{
		
				// Both keys go up by one. "level" picks the next scene's content, and "ulevels"
				// raises the count that Level buttons compare their id against.
				PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level") + 1);
				PlayerPrefs.SetInt ("ulevels", PlayerPrefs.GetInt ("ulevels") + 1);
		SceneManager.LoadScene ("Loading");

	}


	void Update () {
		
	}








}
