/*
 * Handles the level-select screen. Choosing a level shows an ad, shows the loading overlay, plays
 * a click, saves the chosen index as "level" and loads the gameplay scene. back returns to the
 * main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour {
    public AudioClip Click;
    public GameObject Loading;
   
    void Start () {
        
       
    }
	
	void Update () {
		
	}


    public void LevelToLoad(int Lvl)
    {
        AdManager.instence.ShowInterstitial();
        Loading.SetActive(true);
        playClickSound();
        PlayerPrefs.SetInt("level", Lvl);
        SceneManager.LoadScene("GamePlay");
    }

    public void back()
    {
        playClickSound();
        SceneManager.LoadScene("MainManu");
    }
    void playClickSound()
    {
        GetComponent<AudioSource>().PlayOneShot(Click);
    }


}
