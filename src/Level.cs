/*
 * Unlocks a level-select button when its LeveLId is at or below the saved "ulevels" count, and
 * creates that key at 0 on first run. With ulevels 2, levels 0, 1 and 2 are open and level 3 stays
 * locked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level : MonoBehaviour {
    public int LeveLId;
   
    public GameObject xLock;
  
    public bool Locked = true;

	// Use this for initialization
	void Start () {
        
        if (!PlayerPrefs.HasKey("ulevels"))
        {
            PlayerPrefs.SetInt("ulevels", 0);
            PlayerPrefs.Save();
        }
        if (LeveLId <= PlayerPrefs.GetInt("ulevels"))
        {

            xLock.SetActive(false);
            Locked = false;
         GetComponent<Button>().enabled = true;
        }


    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
