/*
 * Drives one player unit whose kind is set by the tank and soldier flags and by the spawned
 * object's name. Start lowers the fire interval by the unit's upgrade level from GameManager. Each
 * Update finds the nearest EnemyHeli, aims at it, moves toward it and, once in range, schedules
 * PlayerFiring, which spawns bullets from GameManager prefabs no faster than firerate allows.
 * Enemy bullets entering the trigger lower health, which feeds the health bar, and destroy the
 * unit at zero.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerController : MonoBehaviour
{
    public float dist;
    public float speed;
    public GameObject[] gos;
    public GameObject closest;
    public GameObject playerbulletspawnpoint;
    public GameObject tankhood;
    public GameObject parachute;
    public GameManager gm;
    public float firerate;
    public float nextfire;
    public float health;
    public Image playerhealthbar;
    public bool tank;
    public bool soldier;
    public Text mytext;

    
    void Start()
    {    
        gm = FindObjectOfType<GameManager>();
        playerhealthbar.fillAmount = 1f;
        Invoke("ParaTrooper", 5f);
        // Each interval drops by the level over 30, so level 6 turns a firerate of 2 into 1.8.
        // Matching is by the exact instance name, so a renamed object keeps its base rate.
        if (!tank && !soldier)
        {   
            if (this.gameObject.name == "A1(Clone)")
            {
                firerate = firerate - GameManager.h1level / 30f;
            }         
            if (this.gameObject.name == "H1(Clone)")
            {
                firerate = firerate - GameManager.h2level / 30f;
            }
        }

        if (tank)
        {
            if (this.gameObject.name == "T 90(Clone)")
            {
                firerate = firerate - GameManager.t1level / 30f;
            }
            if (this.gameObject.name == "ArmouredTruck(Clone)")
            {
                firerate = firerate - GameManager.t2level / 30f;
            }
            if (this.gameObject.name == "Clean Heavy Tank(Clone)")
            {
                firerate = firerate - GameManager.t3level / 30f;
            }
            if (this.gameObject.name == "War Tank(Clone)")
            {
                firerate = firerate - GameManager.t4level / 30f;
            }
        }
        // A unit with both flags also passed the tank block above, so it gets any name-matched
        // tank reduction plus this sclevel one.
        if (tank && soldier)
        {
            firerate = firerate - GameManager.sclevel / 30f;
        }
    }
    void Update()
    {
        // Seeds closest before the search. If no EnemyHeli exists it is null, and the unit waits.
        closest = GameObject.FindGameObjectWithTag("EnemyHeli");
        FindClosestEnemy();
        if (closest == null)
        {
            return;
        }
        playerbulletspawnpoint.transform.LookAt(closest.transform);
        
        // Moves by the previous frame's speed, since the branches below set speed after this step;
        // speed is in units per frame.
        transform.Translate(Vector3.forward * speed);
        dist = Vector3.Distance(gameObject.transform.position, closest.transform.position);
        // Health is on a 100 scale: 64 health fills the bar to 0.64.
        playerhealthbar.fillAmount = health / 100f;
        if (!tank && !soldier)
        {
            
            if(this.gameObject.name == "A1(Clone)")
            {
                mytext.text = string.Empty + GameManager.h1level;
            }
            if (this.gameObject.name == "H1(Clone)")
            {
                mytext.text = string.Empty + GameManager.h2level;
            }
            if (dist > 160f)
            {
                speed = 0.5f;
            }
            if (dist <= 160f)
            {
                speed = 0;
                // This Invoke is queued again every frame while in range; the nextfire check in
                // PlayerFiring keeps shots to one per firerate.
                Invoke("PlayerFiring", 2f);
            }
        }
        if (tank)
        {
            
            if (this.gameObject.name == "T 90(Clone)")
            {
                mytext.text = string.Empty + GameManager.t1level;
            }
            if (this.gameObject.name == "ArmouredTruck(Clone)")
            {
                mytext.text = string.Empty + GameManager.t2level;
            }
            if (this.gameObject.name == "Clean Heavy Tank(Clone)")
            {
                mytext.text = string.Empty + GameManager.t3level;
            }
            if (this.gameObject.name == "War Tank(Clone)")
            {
                mytext.text = string.Empty + GameManager.t4level;
            }
            tankhood.transform.LookAt(closest.transform);
            if (dist > 180f)
            {
                speed = 0.4f;
            }
            if (dist <= 180f)
            {
                speed = 0;
                Invoke("PlayerFiring", 3f);
            }
        }
        // A unit with both flags also ran the tank block, so it aims and invokes twice, and this
        // block's speed is written last and wins: at 150 units speed ends at 0.03, not 0.
        if (tank && soldier)
        {
            mytext.text = string.Empty + GameManager.sclevel;
            tankhood.transform.LookAt(closest.transform);
            if (dist > 200f)
            {
                speed = 0.2f;
            }
            if (dist <= 200f)
            {
                speed = 0.03f;
                Invoke("PlayerFiring", 1f);
            }
        }
    }
    /// <summary>
    /// Keeps the nearest EnemyHeli in closest by comparing squared distances, which rank the same
    /// without a square root. A tie keeps the one found first, and with none found closest stays as
    /// Update seeded it.
    /// </summary>
    public void FindClosestEnemy()
    {
        gos = GameObject.FindGameObjectsWithTag("EnemyHeli") ;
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
    /// <summary>
    /// The branch is chosen by dist when the call runs, not when it was queued. A unit with both
    /// flags can match only the last branch, because the first needs no tank and the second no
    /// soldier. All firing stops once gamecomplete is set, as PlayerHome does when it falls.
    /// </summary>
    public void PlayerFiring()
    {
        if (gm.gamecomplete == false)
        {
            if (Time.time > nextfire)
            {
                // nextfire moves forward before the range checks, so a call made out of range
                // still uses up the interval.
                nextfire = Time.time + firerate;
                if (!tank && dist <= 160f)
                {
                    
                    Instantiate(gm.playerbullet, playerbulletspawnpoint.transform.position, playerbulletspawnpoint.transform.rotation);
                    Instantiate(gm.tankspark, playerbulletspawnpoint.transform.position, playerbulletspawnpoint.transform.rotation);
                }

                if (tank && !soldier && dist <= 180f)
                {
                    Instantiate(gm.playerbullet, playerbulletspawnpoint.transform.position, playerbulletspawnpoint.transform.rotation);
                    Instantiate(gm.tankspark, playerbulletspawnpoint.transform.position, playerbulletspawnpoint.transform.rotation);
                    Instantiate(gm.tanksmoke, playerbulletspawnpoint.transform.position, playerbulletspawnpoint.transform.rotation);
                }
                if (tank && soldier && dist <= 200f)
                {
                    Instantiate(gm.soldierbullets, playerbulletspawnpoint.transform.position, playerbulletspawnpoint.transform.rotation);
                    Instantiate(gm.soldierspark, playerbulletspawnpoint.transform.position, playerbulletspawnpoint.transform.rotation);
                }
            }
        }
        
    }
    void OnTriggerEnter(Collider other)
    {
        
        // A unit that fell to an earlier hit in this frame is already on its way out.
        if (health <= 0)
        {
            return;
        }
        if (other.gameObject.CompareTag("EBullet"))
        {
            Instantiate(gm.explosion, gameObject.transform.position, gm.explosion.transform.rotation);
            Destroy(other.gameObject);
            // EBullet takes 12 and SEBullet 5: from 100, nine EBullet hits leave -8 and destroy
            // the unit, while eight leave 4.
            health = health - 12f;
            if (health <= 0)
            {
                Instantiate(gm.bigexplosion, gameObject.transform.position, gm.bigexplosion.transform.rotation);
                Destroy(gameObject);
                // The early return above keeps this decrement to one per unit.
                gm.counter = gm.counter - 1;
            }
        }
        if (other.gameObject.CompareTag("SEBullet"))
        {
            Instantiate(gm.explosion, gameObject.transform.position, gm.explosion.transform.rotation);
            Destroy(other.gameObject);
            health = health - 5f;
            if (health <= 0)
            {
                Instantiate(gm.bigexplosion, gameObject.transform.position, gm.bigexplosion.transform.rotation);
                Destroy(gameObject);
                gm.counter = gm.counter - 1;
            }
        }
        
    }
    /// <summary>
    /// Called once, five seconds after Start; only a unit with both flags gets its Animator
    /// switched on here.
    /// </summary>
    public void ParaTrooper()
    {
        parachute.SetActive(false);
        if (tank && soldier)
        {
            GetComponent<Animator>().enabled = true;
        }
    }
}
