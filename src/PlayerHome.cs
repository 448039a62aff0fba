/*
 * Runs the player's base, which does not move. Each Update refreshes its health bar and aims at
 * the nearest EnemyHeli. Within 210 units, while health is at least 1, it schedules
 * PlayerHomeFiring, which spawns a bullet at most once per firerate. Enemy bullets lower
 * phomehealth; at zero the base sets gamecomplete, which halts PlayerController firing, switches
 * to cam2, and after six seconds runs Complete to show an ad and the failed panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerHome : MonoBehaviour
{
    public float dist;
    public float speed;
    public GameObject[] gos;
    public GameObject closest;
    public GameObject playerbulletspawnpoint;
    public float firerate;
    public float nextfire;
    public GameManager gm;
    public float phomehealth;
    public Image playerhomehealthbar;

    void Start()
    { 
        playerhomehealthbar.fillAmount = 1f;
        gm = FindObjectOfType<GameManager>();

        // Ads are set up here, before Complete can call ShowUnityAd.
        AdManager.instence.InitialAds();
    }
    void Update()
    {
        playerhomehealthbar.fillAmount = phomehealth/100f;
        closest = GameObject.FindGameObjectWithTag("EnemyHeli");
        FindClosestEnemy();
        // No EnemyHeli: nothing to aim at.
        if (closest == null)
        {
            return;
        }
        playerbulletspawnpoint.transform.LookAt(closest.transform);
        dist = Vector3.Distance(gameObject.transform.position, closest.transform.position);

        if (dist <= 210f && phomehealth>=1)
        {
            speed = 0;
            // Queued every frame while in range; the nextfire check turns these calls into one
            // shot per firerate.
            Invoke("PlayerHomeFiring", 2f);
        }
    }
    public void FindClosestEnemy()
    {
        gos = GameObject.FindGameObjectsWithTag("EnemyHeli");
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
    public void PlayerHomeFiring()
    {
        if (Time.time > nextfire)
        {
            nextfire = Time.time + firerate;
            if (dist <= 210f && phomehealth>=1)
            {
               
                Instantiate(gm.playerbullet, playerbulletspawnpoint.transform.position, playerbulletspawnpoint.transform.rotation);
                Instantiate(gm.tankspark, playerbulletspawnpoint.transform.position, playerbulletspawnpoint.transform.rotation);
            }


        }
    }
    void OnTriggerEnter(Collider other)
    {
        // A fallen base takes no more hits, so its fall and Complete run once.
        if (phomehealth <= 0)
        {
            return;
        }
        // These checks read health before this hit is applied and run for any collider. With
        // health at 40, an EBullet brings it to 30, and the fire objects appear only on the next
        // trigger.
        if (phomehealth <= 30f)
        {
            gm.fire2.SetActive(true);
            gm.fire4.SetActive(true);
        }
        // Below 10, every trigger adds another big explosion.
        if (phomehealth <= 10f)
        {
            Instantiate(gm.bigexplosion, gameObject.transform.position, gm.explosion.transform.rotation);
        }
        if (other.gameObject.CompareTag("EBullet"))
        {
            
            Instantiate(gm.explosion, gameObject.transform.position, gm.explosion.transform.rotation);
            // EBullet costs 10 and SEBullet 4, so from 100 ten EBullet hits bring the base down.
            phomehealth = phomehealth - 10f;
            Destroy(other.gameObject);
            if (phomehealth <= 0)
            {

                Instantiate(gm.bigerexplosion, gameObject.transform.position, gm.explosion.transform.rotation);
                gm.gamecomplete = true;
                gm.cam2.SetActive(true);
                Invoke("Complete", 6f);
            }
        }
        if (other.gameObject.CompareTag("SEBullet"))
        {
           
            Instantiate(gm.explosion, gameObject.transform.position, gm.explosion.transform.rotation);
            phomehealth = phomehealth - 4f;
            Destroy(other.gameObject);
            if (phomehealth <= 0)
            {
                Instantiate(gm.bigerexplosion, gameObject.transform.position, gm.explosion.transform.rotation);
                gm.gamecomplete = true;
                gm.cam2.SetActive(true);
                Invoke("Complete", 6f);
            }
        }
    }
    /// <summary>
    /// Runs once, since the early return stops a second fall; cam2 was turned on at the fall and is
    /// turned off here.
    /// </summary>
    public void Complete()
    {
        AdManager.instence.ShowUnityAd();
        gm.failedpanel.SetActive(true);
        gm.cam2.SetActive(false);
    }
}
