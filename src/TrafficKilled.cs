using UnityEngine;


using UnityEngine.AI;

/// <summary>
/// Sends the agent to wherever the target object is at start. Later moves of that object are not
/// followed.
/// </summary>
public class TrafficKilled : MonoBehaviour {
     public NavMeshAgent EnemyNavController;
     public GameObject EnemyNMObject;

     public Animator animTriger;
     public GameObject Cube1;

    // Use this for initialization
    void Start () {

        EnemyNavController.destination = (EnemyNMObject.transform.position);

    }
	
	// Update is called once per frame
	void Update () {

	}
}
