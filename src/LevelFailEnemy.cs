using UnityEngine;

/// <summary>
/// Shows the mission-failed object when something tagged Enemy enters this trigger. Repeat entries
/// just set it active again.
/// </summary>
public class LevelFailEnemy : MonoBehaviour {

	public GameObject MisisonFailed;
	// Use this for initialization
	void Start () {
		
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Enemy")
		{
			MisisonFailed.SetActive (true);
		}

	}

	
	// Update is called once per frame
	void Update () {
		
	}
}
