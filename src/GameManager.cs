/*
 * Runs one battle scene. Start reads the saved level from PlayerPrefs, unlocks cards, picks
 * per-level spawn timings and a countdown, and starts two enemy spawn coroutines plus repeating
 * plane, timer and enemy-card invokes. Every frame, Update refills eight elixir gauges through the
 * ElixerController methods, then enables, disables and moves the seven card buttons according to
 * gauge level and counter. The Button methods spend 80 from a gauge, spawn a player card and share
 * one cooldown, nextfire. Score, high score, coins and upgrade levels live in static fields that
 * outlive scene reloads, and Time.timeScale is set to 0 by the pause and draw paths and back to 1
 * by the navigation methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using System;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Static, so the value survives scene reloads; Start overwrites it from the "Coins" pref and
    /// uses the in-memory value as the default when the key is missing.
    /// </summary>
    public static float coins;

    /// <summary>
    /// Upgrade levels, loaded in LevelPref and shown every frame by LevelText.
    /// </summary>
    public static float sclevel;
    public static float h1level;
    public static float h2level;
    public static float t1level;
    public static float t2level;
    public static float t3level;
    public static float t4level;

    public Text scoreText;
    public Text coinstext;
   

    public Text scleveltext;
    public Text h1leveltext;
    public Text h2leveltext;
    public Text t1leveltext;
    public Text t2leveltext;
    public Text t3leveltext;
    public Text t4leveltext;

    public Text highscoretext;
    public static float highscore;
    /// <summary>
    /// Static with a one-time initializer, so the score is not reset when GamePlay is reloaded;
    /// each Start adds 10 to whatever it already holds.
    /// </summary>
    public static float score = 0;

    public GameObject pos1;
    public GameObject pos2;
    public GameObject pos3;
    public GameObject cam;
    public GameObject cam2;
    public GameObject maincam;


    /// <summary>
    /// Set by GameOver. It stops the Timer countdown and EnemyCard2 spawns, and the wave coroutines
    /// read it once on entry.
    /// </summary>
    public bool gamecomplete;
    public bool done;
    public GameObject celebration;
    public GameObject loading;

    public int CheckPoint;
    /// <summary>
    /// Copy of the saved level index, read in Start.
    /// </summary>
    public int Check;
    public GameObject[] Levels;

    public GameObject fire;
    public GameObject fire2;
    public GameObject fire3;
    public GameObject fire4;

    public GameObject planespawn;
    public GameObject plane;
    public GameObject eplane;
    public GameObject eplanespawn;
    
    public GameObject[] Hazards;
    public Vector3 SpawnValues;
    public int Hazardcount;
    public float spawnwait;
    public float startwait;
    public float wavewait;

    public GameObject[] tHazards;
    public int tHazardcount;
    public float tspawnwait;
    public float tstartwait;
    public float twavewait;

    public GameObject[] cardlocks;
    public GameObject[] playerCards;
    public GameObject[] enemyCards;
    public GameObject[] playerspawnpoints;
    public GameObject[] enemyspawnpoints;
    public GameObject tanksmoke;
    public GameObject soldierspark;
    public GameObject tankspark;
    public GameObject bigerexplosion;
    public GameObject bigexplosion;
    public GameObject explosion;
    public GameObject playerbullet;
    public GameObject soldierbullets;
    public GameObject esoldierbullets;
    public GameObject enemybullet;
    public GameObject pausepanel;
    public GameObject failedpanel;
    public GameObject completepanel;

    public GameObject gamecompletepanel;

    public GameObject drawpanel;

    public PlayerController pc;
    public EnemyController en;

    /// <summary>
    /// Gauge values on a 0 to 100 scale; Update shows each as fillAmount = value / 100, so 50 fills
    /// half the bar.
    /// </summary>
    public float elixerhealth;
    public Image elixerbar;

    public float c1elixerhealth;
    public Image c1elixerbar;

    public float c2elixerhealth;
    public Image c2elixerbar;

    public float c3elixerhealth;
    public Image c3elixerbar;

    public float c4elixerhealth;
    public Image c4elixerbar;

    public float c5elixerhealth;
    public Image c5elixerbar;

    public float c6elixerhealth;
    public Image c6elixerbar;

    public float c7elixerhealth;
    public Image c7elixerbar;

    /// <summary>
    /// Minimum seconds of game time between two refill steps of the matching gauge, compared
    /// against Time.time by the ElixerController methods.
    /// </summary>
    public float elixerrate;
    public float c1elixerrate;
    public float c2elixerrate;
    public float c3elixerrate;
    public float c4elixerrate;
    public float c5elixerrate;
    public float c6elixerrate;
    public float c7elixerrate;
    /// <summary>
    /// Time.time after which the matching gauge may take its next step.
    /// </summary>
    public float nextelixer;
    public float c1nextelixer;
    public float c2nextelixer;
    public float c3nextelixer;
    public float c4nextelixer;
    public float c5nextelixer;
    public float c6nextelixer;
    public float c7nextelixer;

    public GameObject button1;
    public GameObject button2;
    public GameObject button3;
    public GameObject button4;
    public GameObject button5;
    public GameObject button6;
    public GameObject button7;

    /// <summary>
    /// Anchors whose positions the card buttons are moved to while their gauge is charging.
    /// </summary>
    public GameObject refbutton1;
    public GameObject refbutton2;
    public GameObject refbutton3;
    public GameObject refbutton4;
    public GameObject refbutton5;
    public GameObject refbutton6;
    public GameObject refbutton7;

    /// <summary>
    /// One cooldown shared by all seven Button methods: a deployment from any card blocks every
    /// card until Time.time passes nextfire.
    /// </summary>
    public float nextfire;
    public float firerate;

    /// <summary>
    /// Seconds left in the match, set per level in Start and counted down by Timer.
    /// </summary>
    public float time;
    public Text timetext;

    /// <summary>
    /// Number of cards deployed in this scene; Update re-enables a button only while this is below
    /// 4.
    /// </summary>
    public int counter;

    void Start()
    {
        gamecomplete = false;
        // Because score is static, a reload adds 10 to the carried-over total rather than starting
        // from 10.
        AddScore(10f);
        UpdateScore();
        LevelPref();
        AdManager.instence.InitialAds();

        // The repeat interval is drawn once here, so planes come at one fixed spacing for the
        // whole scene, for example every 17.3 seconds, starting after 5 seconds.
        InvokeRepeating("ReleasePlane", 5f, UnityEngine.Random.Range(15f, 20f));
        InvokeRepeating("ReleaseEPlane", 5f , UnityEngine.Random.Range(15f, 20f));

        coins = PlayerPrefs.GetFloat("Coins", coins);

        Check = PlayerPrefs.GetInt("level");
        // The saved level must be a valid index into Levels; its object is the only one this
        // method activates.
        Levels[PlayerPrefs.GetInt("level")].SetActive(true);

        // Card unlocks by level: at 2 or below, cards 1, 5, 6 and 7 are locked; at 3 and 4, cards
        // 6 and 7; from 5 to 8, card 7; from 9 on, none. Locking hides the button and shows the
        // matching cardlocks entry.
        if (PlayerPrefs.GetInt("level") <= 4)
        {
           
            button6.SetActive(false);
                cardlocks[5].SetActive(true);
          
        }
        if (PlayerPrefs.GetInt("level") <= 2)
        {
            
                button5.SetActive(false);
                cardlocks[4].SetActive(true);
          
            button1.SetActive(false);
                cardlocks[0].SetActive(true);
          
        }

        if (PlayerPrefs.GetInt("level") <= 8)
        {
            button7.SetActive(false);
            cardlocks[6].SetActive(true);

        }
        // Per-level tuning: the three wait values are the lower bounds of the random delays in
        // SpawnWaves, and time sets the countdown. From level 3 upward, except 8, enemy card 2
        // spawns every 40 or 30 seconds after a 30 second delay. Levels outside 0 to 29 keep the
        // Inspector values.
        switch (PlayerPrefs.GetInt("level"))
        {
            case 0:
                startwait = 15f;
                spawnwait = 12f;
                wavewait = 15f;
                
                CheckPoint = 1;
                time = 120;
                break;

            case 1:
                startwait = 15f;
                spawnwait = 12f;
                wavewait = 15f;

                CheckPoint = 2;
                time = 120;
                break;
            case 2:
                startwait = 15f;
                spawnwait = 12f;
                wavewait = 15f;
               
               CheckPoint = 3;
                time = 120;
                break;
            case 3:
                startwait = 12f;
                spawnwait = 10f;
                wavewait = 12f;
                
               CheckPoint = 1;
                time = 120;
                 InvokeRepeating("EnemyCard2", 30f, 40f);
                break;
            case 4:
                startwait = 12f;
                spawnwait = 10f;
                wavewait = 12f;

                CheckPoint = 1;
                time = 120f;
                InvokeRepeating("EnemyCard2", 30f, 40f);
                break;
            case 5:
                startwait = 10f;
                spawnwait = 8f;
                wavewait = 10f;

                CheckPoint = 1;
                time = 120f;
                InvokeRepeating("EnemyCard2", 30f, 40f);
                break;
            case 6:
                startwait = 10f;
                spawnwait = 10f;
                wavewait = 12f;

                CheckPoint = 1;
                time = 180f;
                InvokeRepeating("EnemyCard2", 30f, 40f);
                break;
            case 7:
                startwait = 8f;
                spawnwait = 8f;
                wavewait = 10f;

                CheckPoint = 1;
                time = 180f;
                InvokeRepeating("EnemyCard2", 30f, 40f);
                break;
            case 8:
                startwait = 8f;
                spawnwait = 8f;
                wavewait = 10f;

                CheckPoint = 1;
                time = 180f;
                break;
            case 9:
                startwait = 8f;
                spawnwait = 8f;
                wavewait = 10f;

                CheckPoint = 1;
                time = 180f;
                InvokeRepeating("EnemyCard2", 30f, 40f);
                break;
            case 10:
                startwait = 8f;
                spawnwait = 8f;
                wavewait = 10f;

                CheckPoint = 1;
                time = 180f;
                InvokeRepeating("EnemyCard2", 30f, 40f);
                break;
             case 11:
                startwait = 8f;
                spawnwait = 8f;
                wavewait = 10f;

                CheckPoint = 2;
                time = 180f;
                InvokeRepeating("EnemyCard2", 30f, 40f);
                break;
          case 12:
                startwait = 8f;
                spawnwait = 8f;
                wavewait = 10f;

                CheckPoint = 4;
                time = 180f;
                InvokeRepeating("EnemyCard2", 30f, 40f);
                break;
            case 13:
                startwait = 8f;
                spawnwait = 8f;
                wavewait = 10f;

                CheckPoint = 1;
                time = 180f;
                InvokeRepeating("EnemyCard2", 30f, 40f);
                break;
            case 14:
                startwait = 8f;
                spawnwait = 8f;
                wavewait = 10f;

                CheckPoint = 4;
                time = 180f;
                InvokeRepeating("EnemyCard2", 30f, 40f);
                break;
             case 15:
                startwait = 8f;
                spawnwait = 8f;
                wavewait = 10f;

                CheckPoint = 2;
                time = 180f;
                InvokeRepeating("EnemyCard2", 30f, 40f);
                break;
                    case 16:
                startwait = 8f;
                spawnwait = 8f;
                wavewait = 10f;

                CheckPoint = 4;
                time = 180f;
                InvokeRepeating("EnemyCard2", 30f, 30f);
                break;

            case 17:
                startwait = 8f;
                spawnwait = 8f;
                wavewait = 10f;

                CheckPoint = 1;
                time = 180f;
                InvokeRepeating("EnemyCard2", 30f, 30f);
                break;
            case 18:
                startwait = 8f;
                spawnwait = 8f;
                wavewait = 10f;

                CheckPoint = 4;
                time = 180f;
                InvokeRepeating("EnemyCard2", 30f, 30f);
                break;
             case 19:
                startwait = 8f;
                spawnwait = 8f;
                wavewait = 10f;

                CheckPoint = 4;
                time = 180f;
                InvokeRepeating("EnemyCard2", 30f, 30f);
                break;
             case 20:
                startwait = 8f;
                spawnwait = 8f;
                wavewait = 10f;

                CheckPoint = 1;
                time = 180f;
                InvokeRepeating("EnemyCard2", 30f, 40f);
                break;
          case 21:
                startwait = 8f;
                spawnwait = 8f;
                wavewait = 10f;

                CheckPoint = 2;
                time = 180f;
                InvokeRepeating("EnemyCard2", 30f, 40f);
                break;
         case 22:
                startwait = 8f;
                spawnwait = 6f;
                wavewait = 10f;

                CheckPoint = 4;
                time = 180f;
                InvokeRepeating("EnemyCard2", 30f, 40f);
                break;
             case 23:
                startwait = 8f;
                spawnwait = 6f;
                wavewait = 10f;

                CheckPoint = 1;
                time = 180f;
                InvokeRepeating("EnemyCard2", 30f, 40f);
                break;
               case 24:
                startwait = 8f;
                spawnwait = 6f;
                wavewait = 10f;

                CheckPoint = 4;
                time = 180f;
                InvokeRepeating("EnemyCard2", 30f, 40f);
                break;
                case 25:
                startwait = 8f;
                spawnwait = 6f;
                wavewait = 10f;

                CheckPoint = 2;
                time = 180f;
                InvokeRepeating("EnemyCard2", 30f, 40f);
                break;
               case 26:
                startwait = 8f;
                spawnwait = 8f;
                wavewait = 10f;

                CheckPoint = 4;
                time = 180f;
                InvokeRepeating("EnemyCard2", 30f, 30f);
                break;
                    case 27:
                startwait = 8f;
                spawnwait = 6f;
                wavewait = 8f;

                CheckPoint = 1;
                time = 180f;
                InvokeRepeating("EnemyCard2", 30f, 30f);
                break;
              case 28:
                startwait = 10f;
                spawnwait = 6f;
                wavewait = 10f;

                CheckPoint = 4;
                time = 180f;
                InvokeRepeating("EnemyCard2", 30f, 30f);
                break;
              case 29:
                startwait = 10f;
                spawnwait = 5f;
                wavewait = 10f;
                // done is set only here, on the last configured level.
                done = true;
                CheckPoint = 4;
                time = 180f;
                InvokeRepeating("EnemyCard2", 30f, 30f);
                break;

        }
        pc = FindObjectOfType<PlayerController>();
        en = FindObjectOfType<EnemyController>();

        // Bars start empty until the first Update writes them from the health fields.
        elixerbar.fillAmount = 0;

        c1elixerbar.fillAmount = 0;
        c2elixerbar.fillAmount = 0;
        c3elixerbar.fillAmount = 0;
        c4elixerbar.fillAmount = 0;
        c5elixerbar.fillAmount = 0;
        c6elixerbar.fillAmount = 0;
        c7elixerbar.fillAmount = 0;

        // GetInt returns 0 for a missing key, so this holds for the default and for every
        // non-negative level.
        if (PlayerPrefs.GetInt("level") >= 0)
        {
           
                StartCoroutine(SpawnWaves());
            
        }
        // Started unconditionally, unlike SpawnWaves above.
        StartCoroutine(TSpawnWaves());
        // Timer runs every second after a 0.1 second delay; Invoke timing follows Time.timeScale,
        // so the countdown halts while paused.
        InvokeRepeating("Timer", 0.1f, 1f);





    }


    // Update is called once per frame
    void Update()
    {
        timetext.text = "" + time;

        elixerbar.fillAmount = elixerhealth / 100f;
        LevelText();

         
      
        c1elixerbar.fillAmount = c1elixerhealth / 100f;
        c2elixerbar.fillAmount = c2elixerhealth / 100f;
        c3elixerbar.fillAmount = c3elixerhealth / 100f;
        c4elixerbar.fillAmount = c4elixerhealth / 100f;
        c5elixerbar.fillAmount = c5elixerhealth / 100f;
        c6elixerbar.fillAmount = c6elixerhealth / 100f;
        c7elixerbar.fillAmount = c7elixerhealth / 100f;

        coinstext.text = "" + coins;



           // Queues a refill attempt each frame while a gauge is under 100. The Time.time gate
           // inside each controller limits actual growth to one step per rate interval, however
           // many attempts are queued.
           if (elixerhealth < 100)
        {
            Invoke("ElixerController", 0.01f);
        }

        if (c1elixerhealth < 100)
        {
            Invoke("C1ElixerController", 0.01f);
        }

        if (c2elixerhealth < 100)
        {
            Invoke("C2ElixerController", 0.01f);
        }
        if (c3elixerhealth < 100)
        {
            Invoke("C3ElixerController", 0.01f);
        }
        if (c4elixerhealth < 100)
        {
            Invoke("C4ElixerController", 0.01f);
        }
        if (c5elixerhealth < 100)
        {
            Invoke("C5ElixerController", 0.01f);
        }
        if (c6elixerhealth < 100)
        {
            Invoke("C6ElixerController", 0.01f);
        }
        if (c7elixerhealth < 100)
        {
            Invoke("C7ElixerController", 0.01f);
        }

        // Button state follows the gauge. Under 100, the button is disabled and parked on its
        // reference anchor; at 100 or more with counter below 4, it is enabled and lifted to y =
        // 80, keeping its x and z. Once counter reaches 4, neither branch re-enables a disabled
        // button.
        if (PlayerPrefs.GetInt("level") >= 0)
        {

            if (c1elixerhealth < 100)
        {  

            button1.GetComponent<Button>().enabled = false;
        
            button1.transform.position = new Vector3(refbutton1.transform.position.x, refbutton1.transform.position.y, refbutton1.transform.position.z);
        }

         if (c1elixerhealth >= 100 && counter < 4)
        {

            button1.GetComponent<Button>().enabled = true;
        
            button1.transform.position = new Vector3(button1.transform.position.x, 80, button1.transform.position.z);
        }

         if (c3elixerhealth < 100)
        {

            button3.GetComponent<Button>().enabled = false;
          
            button3.transform.position = new Vector3(refbutton3.transform.position.x, refbutton3.transform.position.y, refbutton3.transform.position.z);
        }

         if (c3elixerhealth >= 100 && counter < 4)
        {

            button3.GetComponent<Button>().enabled = true;
           
            button3.transform.position = new Vector3(button3.transform.position.x, 80, button3.transform.position.z);
        }

         if (c5elixerhealth < 100)
        {

            button5.GetComponent<Button>().enabled = false;
           
            button5.transform.position = new Vector3(refbutton5.transform.position.x, refbutton5.transform.position.y, refbutton5.transform.position.z);
        }

         if (c5elixerhealth >= 100 && counter < 4)
        {

            button5.GetComponent<Button>().enabled = true;
           
            button5.transform.position = new Vector3(button5.transform.position.x, 80, button5.transform.position.z);
        }

         if (c6elixerhealth < 100)
        {

            button6.GetComponent<Button>().enabled = false;
          
            button6.transform.position = new Vector3(refbutton6.transform.position.x, refbutton6.transform.position.y, refbutton6.transform.position.z);
        }

            if (c6elixerhealth >= 100 && counter < 4)
        {

            button6.GetComponent<Button>().enabled = true;
          
            button6.transform.position = new Vector3(button6.transform.position.x, 80, button6.transform.position.z);
        }

        if (c7elixerhealth < 100)
        {

            button7.GetComponent<Button>().enabled = false;
          
            button7.transform.position = new Vector3(refbutton7.transform.position.x, refbutton7.transform.position.y, refbutton7.transform.position.z);
        }

        if (c7elixerhealth >= 100 && counter < 4)
        {

            button7.GetComponent<Button>().enabled = true;
           
            button7.transform.position = new Vector3(button7.transform.position.x, 80, button7.transform.position.z);
        }
        }

         // Card 2 uses the same 100 threshold but sits outside the level check.
         if (c2elixerhealth < 100)
        {

            button2.GetComponent<Button>().enabled = false;
            
            button2.transform.position = new Vector3(refbutton2.transform.position.x, refbutton2.transform.position.y, refbutton2.transform.position.z);
        }
        if (c2elixerhealth >= 100 && counter < 4)
        {

            button2.GetComponent<Button>().enabled = true;
           
            button2.transform.position = new Vector3(button2.transform.position.x, 80, button2.transform.position.z);
        }

        // Card 4 becomes usable once its gauge exceeds 90 rather than at 100. After a deployment
        // drops it from 100 to 20, it needs about (90 - 20) / 0.3 = 234 refill steps instead of
        // 267.
        if (PlayerPrefs.GetInt("level") >= 0)
        {
            if (c4elixerhealth <= 90)
            {

                button4.GetComponent<Button>().enabled = false;
             
                button4.transform.position = new Vector3(refbutton4.transform.position.x, refbutton4.transform.position.y, refbutton4.transform.position.z);
            }

            if (c4elixerhealth > 90 && counter < 4)
            {

                button4.GetComponent<Button>().enabled = true;
             
                button4.transform.position = new Vector3(button4.transform.position.x, 80, button4.transform.position.z);
            }
        }







    }
    /// <summary>
    /// Enemy wave loop: it waits a random startwait to 30 seconds, then spawns Hazardcount random
    /// Hazards prefabs spawnwait to 20 seconds apart, with a wavewait to 30 second pause between
    /// waves. For level 0, the first spawn comes 15 to 30 seconds after Start. gamecomplete is read
    /// once, on entry.
    /// </summary>
    IEnumerator SpawnWaves()
    {
        if (!gamecomplete)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(startwait, 30f));
            while (true)
            {
              
                    for (int i = 0; i < Hazardcount; i++)
                    {
                        // Random.Range with ints excludes its upper bound, so any element of
                        // Hazards can be chosen.
                        GameObject Hazard = Hazards[UnityEngine.Random.Range(0, Hazards.Length)];


                        // Indices range over 0..3, so enemyspawnpoints needs at least four
                        // entries; each coordinate uses its own random draw.
                        Vector3 SpawnPosition = new Vector3(enemyspawnpoints[UnityEngine.Random.Range(0, 4)].transform.position.x, enemyspawnpoints[UnityEngine.Random.Range(0, 4)].transform.position.y, enemyspawnpoints[UnityEngine.Random.Range(0, 4)].transform.position.z);
                        // Every enemy from this stream spawns rotated 180 degrees about the
                        // vertical axis.
                        Quaternion SpawnRotation = Quaternion.Euler(0.0f, 180f, 0.0f);
                        Instantiate(Hazard, SpawnPosition, SpawnRotation);





                        yield return new WaitForSeconds(UnityEngine.Random.Range(spawnwait, 20f));
                    }
                    yield return new WaitForSeconds(UnityEngine.Random.Range(wavewait, 30f));
                
               
            }
        }

    }
    /// <summary>
    /// Second enemy stream, drawn from tHazards. It reads tstartwait for its first delay, then uses
    /// Hazardcount, spawnwait and wavewait, so its pacing follows the values Start sets per level.
    /// </summary>
    IEnumerator TSpawnWaves()
     {
        if (!gamecomplete){
            yield return new WaitForSeconds(UnityEngine.Random.Range(tstartwait, 30f));
        while (true)
        {
            
               
                    for (int i = 0; i < Hazardcount; i++)
                {
                    if (PlayerPrefs.GetInt("level") >= 0) { 
                    GameObject Hazard = tHazards[UnityEngine.Random.Range(0, tHazards.Length)];
                    // Position and rotation come from separately drawn indices in 0..3.
                    Instantiate(Hazard, enemyspawnpoints[UnityEngine.Random.Range(0, 4)].transform.position, enemyspawnpoints[UnityEngine.Random.Range(0, 4)].transform.rotation);
                   

                    }
                    yield return new WaitForSeconds(UnityEngine.Random.Range(spawnwait, 20f));
                }
                yield return new WaitForSeconds(UnityEngine.Random.Range(wavewait, 30f));
            
            
        }
        }

    }
    /// <summary>
    /// Adds 0.5 per step, at most once every elixerrate seconds of game time. Update calls it only
    /// while the gauge is under 100, so the value stops near 100 and can slightly pass it on the
    /// last step.
    /// </summary>
    public void ElixerController()
    {
        if (Time.time > nextelixer)
        {
            nextelixer = Time.time + elixerrate;
            elixerhealth = elixerhealth + 0.5f;
        

    }
    }

     /// <summary>
     /// Card gauges refill by different steps: 0.5 for card 1, 0.4 for cards 2 and 3, 0.3 for cards
     /// 4 to 6 and 0.2 for card 7. Refilling the 80 a deployment spends therefore takes 160, 200,
     /// 267 and 400 steps respectively.
     /// </summary>
     public void C1ElixerController()
    {
        if (Time.time > c1nextelixer)
        {
            c1nextelixer = Time.time + c1elixerrate;
            c1elixerhealth = c1elixerhealth + 0.5f;
        }
    }

    public void C2ElixerController()
    {
        if (Time.time > c2nextelixer)
        {
            c2nextelixer = Time.time + c2elixerrate;
            c2elixerhealth = c2elixerhealth + 0.4f;
        }
    }
    public void C3ElixerController()
    {
        if (Time.time > c3nextelixer)
        {
            c3nextelixer = Time.time + c3elixerrate;
            c3elixerhealth = c3elixerhealth + 0.4f;
        }
    }
    public void C4ElixerController()
    {
        if (Time.time > c4nextelixer)
        {
            c4nextelixer = Time.time + c4elixerrate;
            c4elixerhealth = c4elixerhealth + 0.3f;
        }
    }

     public void C5ElixerController()
    {
        if (Time.time > c5nextelixer)
        {
            c5nextelixer = Time.time + c5elixerrate;
            c5elixerhealth = c5elixerhealth + 0.3f;
        }
    }
    public void C6ElixerController()
    {
        if (Time.time > c6nextelixer)
        {
            c6nextelixer = Time.time + c6elixerrate;
            c6elixerhealth = c6elixerhealth + 0.3f;
        }
    }

      public void C7ElixerController()
    {
        if (Time.time > c7nextelixer)
        {
            c7nextelixer = Time.time + c7elixerrate;
            c7elixerhealth = c7elixerhealth + 0.2f;
        }
    }

     /// <summary>
     /// Deploys card 1 if the shared cooldown has passed: it spawns playerCards[0] at player spawn
     /// points 0..3, restarts the cooldown, spends 80 from its gauge and counts the deployment. The
     /// gauge check itself lives in Update, which disables the Button component while the gauge is
     /// under 100.
     /// </summary>
     public void Button1()
    {
       
        if (Time.time > nextfire)
        {
           
            Instantiate(playerCards[0], (playerspawnpoints[UnityEngine.Random.Range(0, 4)].transform.position), (playerspawnpoints[UnityEngine.Random.Range(0, 4)].transform.rotation));
            nextfire = Time.time + firerate;
            c1elixerhealth = c1elixerhealth - 80;
            counter = counter + 1;
            
        }
    }

     /// <summary>
     /// Cards 2, 4, 5, 6 and 7 spawn at player spawn points 5..8 (the upper bound is excluded), so
     /// playerspawnpoints needs at least nine entries; cards 1 and 3 use 0..3.
     /// </summary>
     public void Button2()
    {
       
        if (Time.time > nextfire)
        {
            
            Instantiate(playerCards[1], (playerspawnpoints[UnityEngine.Random.Range(5, 9)].transform.position), (playerspawnpoints[UnityEngine.Random.Range(5, 9)].transform.rotation));
            nextfire = Time.time + firerate;
            c2elixerhealth = c2elixerhealth - 80;
            counter = counter + 1;
            
        }
    }

      public void Button3()
    {
       
        if (Time.time > nextfire)
        {
           
            Instantiate(playerCards[2], (playerspawnpoints[UnityEngine.Random.Range(0, 4)].transform.position), (playerspawnpoints[UnityEngine.Random.Range(0, 4)].transform.rotation));
            nextfire = Time.time + firerate;
            c3elixerhealth = c3elixerhealth - 80;
            counter = counter + 1;
           
        }
    }

      public void Button4()
    {
       
        if (Time.time > nextfire)
        {
           
            Instantiate(playerCards[3], (playerspawnpoints[UnityEngine.Random.Range(5, 9)].transform.position), (playerspawnpoints[UnityEngine.Random.Range(5, 9)].transform.rotation));
            nextfire = Time.time + firerate;
            c4elixerhealth = c4elixerhealth - 80;
            counter = counter + 1;
           
            
        }
    }

      public void Button5()
    {
       
        if (Time.time > nextfire)
        {
           
            Instantiate(playerCards[4], (playerspawnpoints[UnityEngine.Random.Range(5, 9)].transform.position), (playerspawnpoints[UnityEngine.Random.Range(5, 9)].transform.rotation));
            nextfire = Time.time + firerate;
            c5elixerhealth = c5elixerhealth - 80;
            counter = counter + 1;
         
            
        }
    }

      public void Button6()
    {
       
        if (Time.time > nextfire)
        {
           
            Instantiate(playerCards[5], (playerspawnpoints[UnityEngine.Random.Range(5, 9)].transform.position), (playerspawnpoints[UnityEngine.Random.Range(5, 9)].transform.rotation));
            nextfire = Time.time + firerate;
            c6elixerhealth = c6elixerhealth - 80;
            counter = counter + 1;
          
        }
    }

     public void Button7()
    {
       
        if (Time.time > nextfire)
        {
           
            Instantiate(playerCards[6], (playerspawnpoints[UnityEngine.Random.Range(5, 9)].transform.position), (playerspawnpoints[UnityEngine.Random.Range(5, 9)].transform.rotation));
            nextfire = Time.time + firerate;
            c7elixerhealth = c7elixerhealth - 80;
            counter = counter + 1;
           
            
        }
    }

    /// <summary>
    /// Freezing scaled time also halts Timer, the WaitForSeconds delays in the spawn coroutines and
    /// the Time.time gates on the gauges.
    /// </summary>
    public void Paused()
    {
        Time.timeScale = 0f;
        pausepanel.SetActive(true);
        AdManager.instence.ShowInterstitial();
    }
    public void Resume()
    {

        Time.timeScale = 1f;
        pausepanel.SetActive(false);
    }
    /// <summary>
    /// Time.timeScale is global and persists across scene loads, so it is restored before
    /// reloading.
    /// </summary>
    public void Restart()
    {

        Time.timeScale = 1f;
        loading.SetActive(true);
        SceneManager.LoadScene("GamePlay");

    }
    public void Home()
    {
        Time.timeScale = 1f;
         AdManager.instence.ShowUnityAd();
        loading.SetActive(true);
        SceneManager.LoadScene("MainManu");
       


    }
    /// <summary>
    /// Resets the time scale and opens an external store page.
    /// </summary>
    public void RateUs()
    {
        Time.timeScale = 1f;
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.CommanderBattle");
    }
    public void MoreGames()
    {
        Time.timeScale = 1f;
        Application.OpenURL("https://play.google.com/store/apps/developer?id=examplestudio");
    }
    /// <summary>
    /// Advances the saved level by one and reloads GamePlay, so the next Start applies the new
    /// level's tuning; the new index must still fit Levels.
    /// </summary>
    public void OnNext()
    {
        Time.timeScale = 1f;
         AdManager.instence.ShowUnityAd();
        loading.SetActive(true);
        PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level") + 1);
       
        SceneManager.LoadScene("GamePlay");


    }

    /// <summary>
    /// Called once per second. At 0, it shows the draw panel and freezes time; otherwise it counts
    /// down while the match is unfinished. From 120, time reaches 0 on the 120th call and the draw
    /// panel appears on the 121st. After GameOver, time stays at its current value, so the draw
    /// panel does not appear.
    /// </summary>
    public void Timer()
    {
        if (time <= 0)
        {
            drawpanel.SetActive(true);
            Time.timeScale = 0f;
        }

        
        if (time >= 1 && !gamecomplete)
        {
            time = time - 1;
        }


    }

    /// <summary>
    /// Adds to the static total and immediately refreshes the label and the saved high score.
    /// </summary>
    public void AddScore(float NewScoreValue)
    {
        score += NewScoreValue;
        UpdateScore();



    }

    /// <summary>
    /// Shows the score, creates HighScore if missing and raises it when the current score beats it.
    /// The high score label is written before highscore is re-read, so it shows the value from the
    /// previous call. CurrentScore is written only when the key is missing.
    /// </summary>
    public void UpdateScore()
    {
        scoreText.text = "Score: " + score;
        if (!PlayerPrefs.HasKey("HighScore"))
        {
            PlayerPrefs.SetFloat("HighScore", 0f);
        }
        highscoretext.text = "HighScore: " + highscore;
        if (!PlayerPrefs.HasKey("CurrentScore"))
        {
            PlayerPrefs.SetFloat("CurrentScore", score);

        }
        if (PlayerPrefs.GetFloat("HighScore") < score)
        {
            PlayerPrefs.SetFloat("HighScore", score);
        }
        highscore = PlayerPrefs.GetFloat("HighScore", highscore);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Marks the match finished and saves the high score the same way UpdateScore does, without
    /// touching the labels.
    /// </summary>
    public void GameOver()
    {
        gamecomplete = true;
        if (!PlayerPrefs.HasKey("HighScore"))
        {
            PlayerPrefs.SetFloat("HighScore", 0f);
        }

        if (PlayerPrefs.GetFloat("HighScore") < score)
        {
            PlayerPrefs.SetFloat("HighScore", score);
        }
        highscore = PlayerPrefs.GetFloat("HighScore", highscore);

        PlayerPrefs.Save();
    }

      /// <summary>
      /// Scheduled by the level switch in Start; it spawns enemyCards[1] at a random enemy spawn
      /// point unless the match is finished.
      /// </summary>
      public void EnemyCard2()
    {

        if (!gamecomplete)
        {
            Instantiate(enemyCards[1], (enemyspawnpoints[UnityEngine.Random.Range(0, 4)].transform.position), (enemyspawnpoints[UnityEngine.Random.Range(0, 4)].transform.rotation));
        }
    }
     /// <summary>
     /// Each upgrade level falls back to its current static value when its key is missing, so
     /// values from an earlier scene carry over.
     /// </summary>
     public void LevelPref()
    {
        sclevel = PlayerPrefs.GetFloat("SCLevel", sclevel);
        h1level = PlayerPrefs.GetFloat("H1Level", h1level);
        h2level = PlayerPrefs.GetFloat("H2Level", h2level);
        t1level = PlayerPrefs.GetFloat("T1Level", t1level);
        t2level = PlayerPrefs.GetFloat("T2Level", t2level);
        t3level = PlayerPrefs.GetFloat("T3Level", t3level);
        t4level = PlayerPrefs.GetFloat("T4Level", t4level);

        PlayerPrefs.Save();





    }

     /// <summary>
     /// Called every frame from Update.
     /// </summary>
     public void LevelText()
    {
        scleveltext.text = "" + sclevel;
        h1leveltext.text = "" + h1level;
        h2leveltext.text = "" + h2level;
        t1leveltext.text = "" + t1level;
        t2leveltext.text = "" + t2level;
        t3leveltext.text = "" + t3level;
        t4leveltext.text = "" + t4level;

    }

    /// <summary>
    /// Driven by the repeating invokes in Start and not gated by gamecomplete.
    /// </summary>
    public void ReleasePlane()
    {
        Instantiate(plane, (planespawn.transform.position), (planespawn.transform.rotation));
    }

     public void ReleaseEPlane()
    {
        Instantiate(eplane, (eplanespawn.transform.position), (eplanespawn.transform.rotation));
    }
}
