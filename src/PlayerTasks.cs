/*
 * Tracks the player's progress through a chain of targets and reports completion to the canvas
 * manager. Start finds the holder objects tagged "targetobj" and "noob", collects their children
 * into two lists, and shows the first target. Each contact with a BigCube adds 250 to the earning
 * and sets levelcomplete, which GamePlayCanvasManager.Update banks and clears. When targetpointer
 * reaches CheckPoint, the body is frozen and LevelComplete appears after one second. Otherwise the
 * touched object is hidden, the pointer moves on, and the body is released two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerTasks: MonoBehaviour {


	public GameObject LevelComplete;
	public GameObject Targetobj;
	public List<GameObject>TargetPoints =new List<GameObject> ();
	public GameObject currenttarget;
	public int targetpointer;
	public GameObject fruitobj;
	public List<GameObject>fruitPoints = new List<GameObject> ();
	public GameObject currentfruit;
	public int fruitpointer;
	public bool levelcomplete;
	public GamePlayCanvasManager gameplayscript;
	public GameObject GameObj;
	public int curentearning;
	// Use this for initialization

	void Awake () 
	{
		// Fetching the manager in Awake makes it available before any Start runs; Start fetches it
		// again.
		gameplayscript = (GamePlayCanvasManager)GameObj.GetComponent ("GamePlayCanvasManager");
	}

	void Start () 
	{
		gameplayscript = (GamePlayCanvasManager)GameObj.GetComponent ("GamePlayCanvasManager");
		Targetobj = GameObject.FindGameObjectWithTag ("targetobj");
		for(int i = 0; i <Targetobj.transform.childCount;i++)
		{
			TargetPoints.Add (Targetobj.transform.GetChild(i).gameObject);
		}

		TargetPoints [targetpointer].SetActive (true);
		currenttarget = GameObject.FindGameObjectWithTag("BigCube");
		fruitobj = GameObject.FindGameObjectWithTag ("noob");
		for (int i = 0; i < fruitobj.transform.childCount; i++) {
			fruitPoints.Add (fruitobj.transform.GetChild (i).gameObject);
		}
		currentfruit = fruitPoints [fruitpointer];
	}
	 

	// Update is called once per frame
	void Update () 
	{

	}

	void OnTriggerEnter(Collider col)
	{

		if (col.gameObject.tag == "BigCube") {


			curentearning += 250;
			PlayerPrefs.SetInt ("Earning", curentearning);
			levelcomplete = true;
			// GamePlayCanvasManager sets CheckPoint to 0 for levels 1 to 15, so on those levels
			// the first contact ends the level.
			if (targetpointer == gameplayscript.CheckPoint) {
			
				gameObject.GetComponent<Rigidbody> ().isKinematic = true;
				StartCoroutine (Stop ());
			
			} else {
				gameObject.GetComponent<Rigidbody> ().isKinematic = true;
				col.gameObject.SetActive (false);
				fruitPoints [targetpointer].SetActive (false);
				targetpointer++;

				StartCoroutine (dontStop ());
			}
		
		}
	
	}

	IEnumerator dontStop()
	{
		yield return new WaitForSeconds (2f);
		this.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
			
	}
	IEnumerator Stop()
	{
		yield return new WaitForSeconds (1f);
			LevelComplete.SetActive (true);
		this.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
	}
}
