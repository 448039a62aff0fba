/*
 * Drives the main menu and an upgrade shop for seven units: soldier, H1, H2 and T1 to T4. Each
 * unit has a price and a level, and all units share one coin balance. These values are held both
 * in fields and as PlayerPrefs floats. Start seeds any missing keys with SetPref and then loads
 * them with GetPref. Each upgrade changes the fields, writes everything with SetGet, and reads it
 * back with GetPref. Update redraws every text from the fields each frame. Timed Invokes show a
 * card, then a level-up banner, and then restore the background.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class ManuManager : MonoBehaviour {
    public AudioClip Click;

   
    /// <summary>
    /// Indexed by unit: 0 is the soldier, 1 and 2 are H1 and H2, and 3 to 6 are T1 to T4.
    /// BGcontroller needs at least seven entries.
    /// </summary>
    public GameObject[] Cards;
    /// <summary>
    /// The shared balance, saved under "Coins". Every upgrade is paid from it.
    /// </summary>
    public  float totalcoins;
    /// <summary>
    /// Unit prices, saved under the matching "...Coins" keys. Each price goes up by 100 after a
    /// purchase.
    /// </summary>
    public float soldiercoins;
    public float h1coins;
    public float h2coins;
    public float t1coins;
    public float t2coins;
    public float t3coins;
    public float t4coins;


    /// <summary>
    /// Unit levels, saved under the "...Level" keys. SetPref starts them at 1, and each upgrade
    /// adds 1.
    /// </summary>
    public float sclevel;
    public float h1level;
    public float h2level;
    public float t1level;
    public float t2level;
    public float t3level;
    public float t4level;

    /// <summary>
    /// Each unit panel has its own copy of the balance text as well as its price and level texts.
    /// TextManager fills all of them.
    /// </summary>
    public Text totalcointext;
    public Text soldiercoinstext;
    public Text stcoinstext;
    public Text scleveltext;
    public Text h1coinstext;
    public Text h1tcoinstext;
    public Text h1leveltext;

    public Text h2coinstext;
    public Text h2tcoinstext;
    public Text h2leveltext;

    public Text t1coinstext;
    public Text t1tcoinstext;
    public Text t1leveltext;

    public Text t2coinstext;
    public Text t2tcoinstext;
    public Text t2leveltext;



    public Text t3coinstext;
    public Text t3tcoinstext;
    public Text t3leveltext;


    public Text t4coinstext;
    public Text t4tcoinstext;
    public Text t4leveltext;


    /// <summary>
    /// bg is hidden while an upgrade card is showing, and BGcontroller brings it back.
    /// </summary>
    public GameObject bg;
    public GameObject failpanel;


    /// <summary>
    /// Detail panels opened by the unit buttons. Exiter closes all of them together.
    /// </summary>
    public GameObject commandopanel;
    public GameObject heli1;
    public GameObject heli2;
    public GameObject tank1;
    public GameObject tank2;
    public GameObject tank3;
    public GameObject tank4;




    /// <summary>
    /// ccpanel and upgradepanel are opened by separate buttons but Back closes both.
    /// </summary>
    public GameObject ccpanel;
    public GameObject upgradepanel;
    public GameObject leveluper;



    // Use this for initialization
    void Start () {
       Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // SetPref must run before GetPref. On a first launch this makes GetPref read the seeded
        // values instead of falling back to the field defaults.
        SetPref ();
        GetPref ();
    }
	
	// Update is called once per frame
	void Update () {
        // The text is rebuilt every frame, so any change to the fields appears without a separate
        // refresh call.
        TextManager();
	}

    public void Play()
    {
        playClickSound();
        SceneManager.LoadScene("LevelSelection");
    }
    public void Rate()
    {
        playClickSound();
        Application.OpenURL("https://playstore.example/app/commander-battle");
    }
    public void MoreGame()
    {
        playClickSound();
        Application.OpenURL("https://playstore.example/developer/game-studio");
    }
    void playClickSound()
    {
        GetComponent<AudioSource>().PlayOneShot(Click);
    }
    public void privacy()
    {
        playClickSound();
        Application.OpenURL("https://studio.example/privacy-policy/");
    }

    public void Upanel()
    {
        upgradepanel.SetActive(true);
        AdManager.instence.ShowInterstitial();
    }
    public void CardCollection()
    {
        ccpanel.SetActive(true);
        AdManager.instence.ShowInterstitial();
    }
    public void Soldier()
    {

        commandopanel.SetActive(true);

    }

    public void Heli1()
    {
        heli1.SetActive(true);
    }
    public void Heli2()
    {
        heli2.SetActive(true);
    }
    public void Tank1()
    {
        tank1.SetActive(true);
    }
    public void Tank2()
    {
        tank2.SetActive(true);
    }
    public void Tank3()
    {
        tank3.SetActive(true);
    }
    public void Tank4()
    {
        tank4.SetActive(true);
    }
    /// <summary>
    /// Closes every detail panel, whichever one is open.
    /// </summary>
    public void Exiter()
    {
        commandopanel.SetActive(false);
        heli1.SetActive(false);
        heli2.SetActive(false);
        tank1.SetActive(false);
        tank2.SetActive(false);
        tank3.SetActive(false);
        tank4.SetActive(false);
    }
    public void Back()
    {
        ccpanel.SetActive(false);
        upgradepanel.SetActive(false);
    }
    /// <summary>
    /// Pays the current price when the balance covers it, including when they are equal. Example:
    /// with a balance of 150 and a price of 100, the result is level 2, a balance of 50 and a next
    /// price of 200. Otherwise only the fail panel opens and nothing is saved.
    /// </summary>
    public void UpgradeSoldier()
    {
       
        if (totalcoins >= soldiercoins)
        {

            sclevel = sclevel + 1;
            totalcoins = totalcoins - soldiercoins;
            soldiercoins = soldiercoins + 100;

            // The card index matches the unit; the other upgrade methods use 1 through 6.
            Cards[0].SetActive(true);

            bg.SetActive(false);
            // SetGet writes the new values before GetPref reads them back, so the reload returns
            // the same numbers. Swapping the two calls would bring back the old values.
            SetGet();
            GetPref();
            // The banner appears after half a second and Stop hides it 2.5 seconds later. The card
            // and background reset at three seconds.
            Invoke("LevelUp", .5f);
            Invoke("BGcontroller", 3);
        }
        else
        {
            // The fail panel stays open until Ok closes it.
            failpanel.SetActive(true);
        }

    }
    /// <summary>
    /// Same steps as UpgradeSoldier, using the H1 price and level and Cards[1].
    /// </summary>
    public void UpgradeH1()
    {  
        if (totalcoins >= h1coins)
        {
            h1level = h1level + 1;
            totalcoins = totalcoins - h1coins;
            h1coins = h1coins + 100;
            Cards[1].SetActive(true);

            bg.SetActive(false);
            SetGet();
            GetPref();
            Invoke("LevelUp", .5f);
            Invoke("BGcontroller", 3);
        }
        else
        {
            failpanel.SetActive(true);
        }
    }

    public void UpgradeH2()
    {
        if (totalcoins >= h2coins)
        {
            h2level = h2level + 1;
            totalcoins = totalcoins - h2coins;
            h2coins = h2coins + 100;
            Cards[2].SetActive(true);

            bg.SetActive(false);
            SetGet();
            GetPref();
            Invoke("LevelUp", .5f);
            Invoke("BGcontroller", 3);
        }
        else
        {
            failpanel.SetActive(true);
        }
    }

    /// <summary>
    /// The four T upgrades repeat these steps, each with its own price and level and with cards 3
    /// to 6.
    /// </summary>
    public void UpgradeT1()
    {
        if (totalcoins >= t1coins)
        {
            t1level = t1level + 1;
            totalcoins = totalcoins - t1coins;
            t1coins = t1coins + 100;
            Cards[3].SetActive(true);
            bg.SetActive(false);
            SetGet();
            GetPref();
            Invoke("LevelUp", .5f);
            Invoke("BGcontroller", 3);
        }
        else
        {
            failpanel.SetActive(true);
        }
    }
    public void UpgradeT2()
    {
        if (totalcoins >= t2coins)
        {
            t2level = t2level + 1;
            totalcoins = totalcoins - t2coins;
            t2coins = t2coins + 100;
            Cards[4].SetActive(true);
            bg.SetActive(false);
            SetGet();
            GetPref();
            Invoke("LevelUp", .5f);
            Invoke("BGcontroller", 3);
        }
        else
        {
            failpanel.SetActive(true);
        }
    }
    public void UpgradeT3()
    {
        if (totalcoins >= t3coins)
        {
            t3level = t3level + 1;
            totalcoins = totalcoins - t3coins;
            t3coins = t3coins + 100;
            Cards[5].SetActive(true);
            bg.SetActive(false);
            SetGet();
            GetPref();
            Invoke("LevelUp", .5f);
            Invoke("BGcontroller", 3);
        }
        else
        {
            failpanel.SetActive(true);
        }
    }

    public void UpgradeT4()
    {
        if (totalcoins >= t4coins)
        {
            t4level = t4level + 1;
            totalcoins = totalcoins - t4coins;
            t4coins = t4coins + 100;
            Cards[6].SetActive(true);
            bg.SetActive(false);
            SetGet();
            GetPref();
            Invoke("LevelUp", .5f);
            Invoke("BGcontroller", 3);
        }
        else
        {
            failpanel.SetActive(true);
        }
    }






    /// <summary>
    /// Hides every card, not just the one that was shown. If several upgrades happen within three
    /// seconds, the first call clears all their cards.
    /// </summary>
    public void BGcontroller()
    {

        bg.SetActive(true);


        Cards[0].SetActive(false);
        Cards[1].SetActive(false);
        Cards[2].SetActive(false);
        Cards[3].SetActive(false);
        Cards[4].SetActive(false);
        Cards[5].SetActive(false);
        Cards[6].SetActive(false);

    }
    /// <summary>
    /// Called by name through Invoke from each upgrade, so a rename must also change those strings.
    /// </summary>
    public void LevelUp()
    {
        leveluper.SetActive(true);
        Invoke("Stop", 2.5f);
    }
    /// <summary>
    /// Invoked by name from LevelUp, so that string must match this method's name.
    /// </summary>
    public void Stop()
    {
        leveluper.SetActive(false);
    }
    public void Ok()
    {
        failpanel.SetActive(false);
    }


    /// <summary>
    /// Writes a default only for keys that do not exist yet, so saved progress is kept. Defaults: a
    /// balance of 10, prices from 100 to 500, and every level at 1.
    /// </summary>
    public void SetPref()
    {
        if (!PlayerPrefs.HasKey("Coins"))
        {

        
            PlayerPrefs.SetFloat("Coins" , 10);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("SoldierCoins"))
        {


            PlayerPrefs.SetFloat("SoldierCoins", 100);
            PlayerPrefs.Save();
        }
        if (!PlayerPrefs.HasKey("H1Coins"))
        {


            PlayerPrefs.SetFloat("H1Coins", 200);
            PlayerPrefs.Save();
        }
        if (!PlayerPrefs.HasKey("H2Coins"))
        {


            PlayerPrefs.SetFloat("H2Coins", 300);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("T1Coins"))
        {


            PlayerPrefs.SetFloat("T1Coins", 200);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("T2Coins"))
        {


            PlayerPrefs.SetFloat("T2Coins", 300);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("T3Coins"))
        {


            PlayerPrefs.SetFloat("T3Coins", 400);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("T4Coins"))
        {


            PlayerPrefs.SetFloat("T4Coins", 500);
            PlayerPrefs.Save();
        }



        if (!PlayerPrefs.HasKey("SCLevel"))
        {


            PlayerPrefs.SetFloat("SCLevel", 1);
            PlayerPrefs.Save();
        }
        if (!PlayerPrefs.HasKey("H1Level"))
        {


            PlayerPrefs.SetFloat("H1Level", 1);
            PlayerPrefs.Save();
        }
        if (!PlayerPrefs.HasKey("H2Level"))
        {


            PlayerPrefs.SetFloat("H2Level", 1);
            PlayerPrefs.Save();
        }
        if (!PlayerPrefs.HasKey("T1Level"))
        {


            PlayerPrefs.SetFloat("T1Level", 1);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("T2Level"))
        {


            PlayerPrefs.SetFloat("T2Level", 1);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("T3Level"))
        {


            PlayerPrefs.SetFloat("T3Level", 1);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("T4Level"))
        {


            PlayerPrefs.SetFloat("T4Level", 1);
            PlayerPrefs.Save();
        }

    }

    /// <summary>
    /// Reads each value and falls back to the current field if its key is missing. This is why
    /// SetPref has to seed the keys first.
    /// </summary>
    public void GetPref()
    {
        soldiercoins = PlayerPrefs.GetFloat("SoldierCoins", soldiercoins);
        h1coins = PlayerPrefs.GetFloat("H1Coins", h1coins);
        h2coins = PlayerPrefs.GetFloat("H2Coins", h2coins);
        t1coins = PlayerPrefs.GetFloat("T1Coins", t1coins);
        t2coins = PlayerPrefs.GetFloat("T2Coins", t2coins);
        t3coins = PlayerPrefs.GetFloat("T3Coins", t3coins);
        t4coins = PlayerPrefs.GetFloat("T4Coins", t4coins);

        totalcoins = PlayerPrefs.GetFloat("Coins", totalcoins);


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
    /// Saves every unit's price and level plus the balance together, so a single upgrade rewrites
    /// all fifteen keys.
    /// </summary>
    public void SetGet()
    {
        PlayerPrefs.SetFloat("SoldierCoins", soldiercoins);
        PlayerPrefs.SetFloat("H1Coins", h1coins);
        PlayerPrefs.SetFloat("H2Coins", h2coins);
        PlayerPrefs.SetFloat("T1Coins", t1coins);
        PlayerPrefs.SetFloat("T2Coins", t2coins);
        PlayerPrefs.SetFloat("T3Coins", t3coins);
        PlayerPrefs.SetFloat("T4Coins", t4coins);

        PlayerPrefs.SetFloat("Coins", totalcoins);


        PlayerPrefs.SetFloat("SCLevel", sclevel);
        PlayerPrefs.SetFloat("H1Level", h1level);
        PlayerPrefs.SetFloat("H2Level", h2level);
        PlayerPrefs.SetFloat("T1Level", t1level);
        PlayerPrefs.SetFloat("T2Level", t2level);
        PlayerPrefs.SetFloat("T3Level", t3level);
        PlayerPrefs.SetFloat("T4Level", t4level);

        PlayerPrefs.Save();
        
    }

    /// <summary>
    /// Concatenating with an empty string turns each float into text, so a balance of 150 shows as
    /// 150. The same balance is written into every panel.
    /// </summary>
    public void TextManager()
    {
       


            totalcointext.text = "" + totalcoins;
         

          
          
            stcoinstext.text = "" + totalcoins;
            soldiercoinstext.text = "" + soldiercoins;
           scleveltext.text = "" + sclevel;
          
      
          
            h1tcoinstext.text = "" + totalcoins;
            h1coinstext.text = "" + h1coins;
            h1leveltext.text = "" + h1level;
           
       
            h2tcoinstext.text = "" + totalcoins;
            h2coinstext.text = "" + h2coins;
            h2leveltext.text =  "" + h2level;
            

     




            t1tcoinstext.text = "" + totalcoins;
            t1coinstext.text = "" + t1coins;
            t1leveltext.text = "" + t1level;
           



      



            t2tcoinstext.text = "" +totalcoins;
            t2coinstext.text =  "" + t2coins;
            t2leveltext.text =  "" + t2level;


            t3tcoinstext.text = "" + totalcoins;
            t3coinstext.text = "" + t3coins;
            t3leveltext.text =  "" + t3level;
        


    

            t4tcoinstext.text =  "" + totalcoins;
            t4coinstext.text = "" + t4coins;
            t4leveltext.text =  "" + t4level;
       
    }
}
