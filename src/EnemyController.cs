using UnityEngine;
/// <summary>
/// Enemy unit: moves forward until the nearest object tagged Player is in range, then fires at it.
/// The soldier flag makes it fire soldier bullets. It has no health: nothing hits an enemy.
/// </summary>
public class EnemyController : MonoBehaviour
{
    public float dist;
    public float speed;
    public GameObject[] gos;
    public GameObject closest;
    public GameObject enemybulletspawnpoint;
    public GameManager gm;
    public float firerate;
    public float nextfire;
    public bool soldier;

    void Start()
    {
        gm = FindObjectOfType<GameManager>();
    }
    void Update()
    {
        closest = GameObject.FindGameObjectWithTag("Player");
        FindClosestPlayer();
        enemybulletspawnpoint.transform.LookAt(closest.transform);

        transform.Translate(Vector3.forward * speed);
        dist = Vector3.Distance(gameObject.transform.position, closest.transform.position);
        if (dist > 160f)
        {
            speed = 0.5f;
        }
        if (dist <= 160f)
        {
            speed = 0;
            Invoke("EnemyFiring", 2f);
        }
    }
    public void FindClosestPlayer()
    {
        gos = GameObject.FindGameObjectsWithTag("Player");
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        foreach (GameObject go in gos)
        {
            Vector3 diff = go.transform.position - position;
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance)
            {
                closest = go;
                distance = curDistance;
            }
        }
    }
    public void EnemyFiring()
    {
        // No enemy fires once the round has ended.
        if (gm.gamecomplete == false)
        {
            if (Time.time > nextfire)
            {
                nextfire = Time.time + firerate;
                if (soldier)
                {
                    Instantiate(gm.esoldierbullets, enemybulletspawnpoint.transform.position, enemybulletspawnpoint.transform.rotation);
                }
                else
                {
                    Instantiate(gm.enemybullet, enemybulletspawnpoint.transform.position, enemybulletspawnpoint.transform.rotation);
                }
            }
        }
    }
}
