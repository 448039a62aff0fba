/*
 * Shows the briefing for the saved level on the loading screen, and loads gameplay when OK is
 * pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingManagerScript : MonoBehaviour {

	public AudioClip Click;
	public GameObject Loading;
	public GameObject []description;
	void Start () {
		playClickSound();
		Loading.SetActive (false);
		// The description array needs an entry at the saved level index.
		description [PlayerPrefs.GetInt ("level")].SetActive (true);
	}

	public void OkBtn()
	{
		playClickSound();
		Loading.SetActive (true);
		SceneManager.LoadScene("GamePlay");

	}

	void playClickSound()
	{
	
		GetComponent<AudioSource> ().PlayOneShot (Click);
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}


}
