/*
 * Runs the in-level HUD of a tower-defence game. Start reads saved preferences: consumable bag
 * counts, music and sound flags, and discount flags that cut tower costs. Update counts down
 * frame-based timers while time is running: the wave countdown, the warrior and earthquake
 * cooldown masks and the message timeout. It also refreshes the coin and life text and triggers
 * game over. The build, upgrade and sell handlers use a two-tap confirmation tracked in the shared
 * string lastTowerClicked: the first tap shows a preview and info, and a second tap with the same
 * key commits or cancels. The handlers share myTower, myTowerGenerationArea and mySelectedTower,
 * which must be assigned before the first tap because the previews read them.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventManagerScript : MonoBehaviour
{

    /// <summary>
    /// Base build costs. Start may lower each by 10% when a saved upgrade flag is set, rounding up:
    /// 125 becomes 112.5, shown as 113.
    /// </summary>
    public  int hammerTowerCost;
    public int radarTowerCost;
    public int teslaTowerCost;
    public int barrackTowerCost;

    public Text myRadarTowerGenerationText;
    public Text myHammerTowerGenerationText;
    public Text myTeslaTowerGenerationText;
    public Text myBarrackTowerGenerationText;
    
    public GameObject myTowerGenerationPanel;
    public GameObject myTowerGenerationArea;
    public GameObject myTower;

    public gameManagerScript myGamemanager;
    public GameObject myInfoWindow;
    public Text infoText;

    public GameObject myTowerUpgradePanel;
    public  GameObject myRallyBtn;
    public GameObject myUpgradeBtn;
    public Text myUpgradeBtnText;
    public float myUpgradePrice;

    public Text mysellBtnText;
    public float mySellPrice;

    public GameObject mySelectedTower;
    public Text availableCoinsText;

    public GameObject myMessage;
    /// <summary>
    /// Counted in frames. Update lowers it by one each unpaused frame and hides myMessage once it
    /// reaches 0 or below. Handlers set 60 to show a prompt, or 0 to hide it on the next frame.
    /// </summary>
    public int messageTimeOut;

    public GameObject myPausePanel;
    public GameObject myGameOverpanel;
    public Text myLifetext;

    public GameObject loadingpanel;
    public Text myLoadingPercentageText;
    public Slider myLoadingSlider;

    public GameObject myReadyBtn;
    public GameObject myPauseBtn;
    public Text myWaveText;

    /// <summary>
    /// Full warrior cooldown in frames, since Update subtracts one per unpaused frame. The mask
    /// fill is measured against this value.
    /// </summary>
    private float myMaxWarriorbtnEnabledTime = 650f;
    /// <summary>
    /// Remaining warrior cooldown. While it is above 0 the mask is shown. It only ticks down while
    /// canSummonWarrior is false.
    /// </summary>
    public float myWarriorBtnEnabledTime;
    public GameObject myWarriorBtn;
    public GameObject myWarriorBtnMask;
    /// <summary>
    /// While true, the warrior cooldown is frozen at its current value.
    /// </summary>
    public bool canSummonWarrior;

    private float myMaxEarthQuakeTime = 1250f;
    public float earthBtnEnabledTime;
    public GameObject myEarthBtn;
  
     public GameObject myEarthMaskBtn;
    public bool canSummonEarthQuake;
    

    public GameObject myLevelCompletedPanel;
    public Image myStar1;
    public Image myStar2;
    public Image myStar3;

    public Text myWaveInfoText;
    public string myWaveInfoString;
    /// <summary>
    /// Wave countdown in frames. Update turns it into seconds by dividing by 30.
    /// </summary>
    public int timeleftForWave;
    public GameObject myWaveInfoPanel;
    public GameObject myWaveInfoPanelAlternate;


    public GameObject[] myTrueMarks;

    public GameObject myEnemyOverViewPanel;
    public Text myEnemyOverView_Name;
    public Text myEnemyOverView_Health;
    public Text myEnemyOverView_lifeCost;
    public Text myEnemyOverView_speed;
    public Text myEnemyOverView_coins;
    public Text myEnemyOverView_type;
    public Text myEnemyOverView_Attack;
    public Text myEnemyOverView_Tesla;
    public Text myEnemyOverView_Radar;
    public Text myEnemyOverView_Hammer;
    public Text myEnemyOverView_Special;
    public Image myEnemyOverView_Icon;
  
    public soundManagerScript mySoundManager;
    public Text myMusicBtnText;
    public Text mySoundBtnText;
    public int myMusicFlag;
    public int mySoundFlag;

    public Button myLifeBagBtn;
    public Button myCoinBagBtn;

    public Text myLifeBtnText;
    public Text myCoinBtnText;

    /// <summary>
    /// Loaded from PlayerPrefs, where a missing key reads as 0, which leaves the matching button
    /// disabled.
    /// </summary>
    private int myLifeBagRemains;
    private int myCoinBagRemains;

    private AdManagerScript myAdManager;

    /// <summary>
    /// Key of the action waiting for its second tap: "Hammer", "Tesla", "Radar", "barrack",
    /// "Upgrade", "Sell", or empty. Tapping a different action button overwrites it, so the
    /// confirmation restarts.
    /// </summary>
    public string lastTowerClicked = string.Empty;

    void Start()
    {
        // Needs an object tagged "AdManager" in the scene. Without one, FindGameObjectWithTag
        // gives null and GetComponent throws.
        myAdManager = GameObject.FindGameObjectWithTag("AdManager").GetComponent<AdManagerScript>();
        //Button Handling-------

            myLifeBagRemains = PlayerPrefs.GetInt("myAvailableLifeBag");
            myCoinBagRemains = PlayerPrefs.GetInt("myAvailableCoinBag");

            // Concatenating with string.Empty turns the int count into label text.
            myLifeBtnText.text = string.Empty+myLifeBagRemains;
            myCoinBtnText.text = string.Empty+myCoinBagRemains;
        
        if(myLifeBagRemains>0)
            myLifeBagBtn.interactable = true;
        else myLifeBagBtn.interactable =false;

        if(myCoinBagRemains>0)
            myCoinBagBtn.interactable = true;
        else myCoinBagBtn.interactable =false;


        //End----

        //ToggleMenu-----
        myMusicFlag= PlayerPrefs.GetInt ("myMusicFlag");
        mySoundFlag= PlayerPrefs.GetInt ("mySoundFlag");
      
         // GetString returns an empty string for a missing key, so this branch runs only on the
         // first launch. It forces music and sound on and saves them. Later launches keep the
         // stored flags.
         if (PlayerPrefs.GetString("isFirstTimeLaunched") == string.Empty)
        {
            PlayerPrefs.SetString("isFirstTimeLaunched", "No");

             myMusicFlag = 1;
             mySoundFlag = 1;

            PlayerPrefs.SetInt("mySoundFlag", mySoundFlag);
            PlayerPrefs.SetInt ("myMusicFlag", myMusicFlag);

            PlayerPrefs.Save ();
        }

         // Any stored value other than 1 shows as Off.
         if (myMusicFlag == 1)
             myMusicBtnText.text = "Music On";
         else myMusicBtnText.text = "Music Off";
 
         if (mySoundFlag == 1)
            mySoundBtnText.text = "Sound On";
         else mySoundBtnText.text = "Sound Off";
        //End----

         mySoundManager = GameObject.FindGameObjectWithTag("soundManager").GetComponent<soundManagerScript>();
       
        
        //Upgraded TowerCost if available------
        if(PlayerPrefs.GetInt("radarUpgradation0")==1)
        {
            // The discounts run before the price labels are built below, so the labels show the
            // reduced costs.
            radarTowerCost = Mathf.CeilToInt(radarTowerCost*0.9f);
        }

         if(PlayerPrefs.GetInt("teslaUpgradation0")==1)
        {
            teslaTowerCost = Mathf.CeilToInt(teslaTowerCost*0.9f);
        }

        if(PlayerPrefs.GetInt("hammerUpgradation0")==1)
        {
            hammerTowerCost = Mathf.CeilToInt(hammerTowerCost*0.9f);
        }

        if(PlayerPrefs.GetInt("barrackUpgradation0")==1)
        {
            barrackTowerCost = Mathf.CeilToInt(barrackTowerCost*0.9f);
        }

        // A second barrack discount applies on top of the first and compounds: 200 becomes 180,
        // then 162.
        if(PlayerPrefs.GetInt("barrackUpgradation3")==1)
        {
            barrackTowerCost = Mathf.CeilToInt(barrackTowerCost*0.9f);
        }

        //----

        //Set Tower Prices-----
        myRadarTowerGenerationText.text = "Radar - "+radarTowerCost+" $";
        myHammerTowerGenerationText.text = "Hammer - "+hammerTowerCost+" $";
        myTeslaTowerGenerationText.text = "Tesla - "+teslaTowerCost+" $";
        myBarrackTowerGenerationText.text = "Barrack - "+barrackTowerCost+" $";

        //---

        //Wave Info----
        myWaveInfoString = string.Empty;

        //Buttons
        myWarriorBtn.SetActive(false);
        myEarthBtn.SetActive(false);
        canSummonWarrior = false;
        canSummonEarthQuake = false;
        loadingpanel.SetActive(true);
        myPauseBtn.SetActive(false);

        // Must be found here, because every unpaused Update reads coins, life and path signs from
        // this manager.
        myGamemanager  =  GameObject.FindGameObjectWithTag("GameManager").GetComponent<gameManagerScript>();

        myMessage.SetActive(false);

        //Deactivate TrueMarks
        disableAllmyTrueMarks();

    }

    /// <summary>
    /// Escape always goes through the pause handler, which stops time and requests ads.
    /// </summary>
    void Update()
    {

        if (Input.GetKeyDown (KeyCode.Escape)) {
            onPauseBtnClicked();
        }

        // Everything below runs only while time is running. Pause, game over and a timeScale of 0
        // freeze the countdowns, the cooldown masks, the message timeout and the HUD text.
        if (Time.timeScale != 0)
        {
           

            // The wave panel shows while a wave text is set and frames remain. The countdown only
            // ticks once the Ready button is hidden, which onReadyBtnClicked does.
            if(myWaveInfoString != string.Empty && timeleftForWave>0)
          {
                if(!myReadyBtn.activeSelf)
                timeleftForWave--;

                myWaveInfoPanelAlternate.SetActive(false);
                myWaveInfoPanel.SetActive(true);

                // Integer division, then +1, so the display never reaches 0 while frames remain:
                // 29 frames shows 1 sec, 30 shows 2, and 45 shows 2.
                int convertToSec = (1+timeleftForWave/30);

                myWaveInfoText.text = myWaveInfoString+" in "+convertToSec+" Secs";
            }

            else
            {
                   myWaveInfoPanelAlternate.SetActive(true);
                   myWaveInfoPanel.SetActive(false);

                   // Once the countdown has ended or no wave text is set, all three path signs on
                   // the game manager are hidden.
                   myGamemanager.myPath1Sign.SetActive(false);
                   myGamemanager.myPath2Sign.SetActive(false);
                   myGamemanager.myPath3Sign.SetActive(false);
            }

         
        

        // The fill works out to remaining/max: at 325 of 650 frames the mask is half filled, and
        // it empties as the cooldown runs out.
        if(myWarriorBtnEnabledTime <=0)
        {
                myWarriorBtnMask.SetActive(false);
        }
        else
        {
            myWarriorBtnMask.SetActive(true);
            // Frozen while canSummonWarrior is true, so after the button is pressed the mask stays
            // full until that flag is cleared.
            if(!canSummonWarrior)
            myWarriorBtnEnabledTime--;
            myWarriorBtnMask.GetComponent<Image>().fillAmount = 1-( (myMaxWarriorbtnEnabledTime-myWarriorBtnEnabledTime)/myMaxWarriorbtnEnabledTime);
        }

        // Same scheme as the warrior mask, but over 1250 frames and gated by canSummonEarthQuake.
        if(earthBtnEnabledTime <=0)
        {
            myEarthMaskBtn.SetActive(false);
        }
        else
        {
            myEarthMaskBtn.SetActive(true);
            if(!canSummonEarthQuake)
            earthBtnEnabledTime--;
            myEarthMaskBtn.GetComponent<Image>().fillAmount = 1-( (myMaxEarthQuakeTime-earthBtnEnabledTime)/myMaxEarthQuakeTime);
        }
        
        

            messageTimeOut--;
            if (messageTimeOut <= 0)
            {
                myMessage.SetActive(false);
            }

            // Coin and life labels are rebuilt every unpaused frame from the game manager's
            // values.
            availableCoinsText.text = "$ : " + myGamemanager.totalCoinsAvailable;

            myLifetext.text = "Life : " + myGamemanager.myLife;

            // Setting timeScale to 0 makes the outer check fail on later frames, so this branch
            // runs once instead of every frame.
            if (myGamemanager.myLife <= 0)
            {
                Time.timeScale = 0;

                myAdManager.showBannerAd();
                myAdManager.showInterstitialAd();

                myGameOverpanel.SetActive(true);
                mySoundManager.PlaySoundOnGameOver();
                
            }
        }

    }

    /// <summary>
    /// Spends one saved life bag, saves the new count at once and adds 4 life. The button is
    /// disabled when the count reaches 0, which is what keeps the UI from spending past zero.
    /// </summary>
    public void OnLifeBtnClicked()
    {
            myLifeBagRemains--;
            PlayerPrefs.SetInt("myAvailableLifeBag",myLifeBagRemains);
            PlayerPrefs.Save();

            myGamemanager.myLife = myGamemanager.myLife+4;

            myLifeBtnText.text = string.Empty+myLifeBagRemains;
            
            if(myLifeBagRemains>0)
            myLifeBagBtn.interactable = true;
            else myLifeBagBtn.interactable =false;
    }

    /// <summary>
    /// Same flow as the life bag, but adds 350 coins to the game manager.
    /// </summary>
    public void OnCoinBtnClicked()
    {
            myCoinBagRemains--;
            PlayerPrefs.SetInt("myAvailableCoinBag",myCoinBagRemains);
            PlayerPrefs.Save();

            myGamemanager.totalCoinsAvailable = myGamemanager.totalCoinsAvailable + 350;

            myCoinBtnText.text = string.Empty+myCoinBagRemains;
             if(myCoinBagRemains>0)
            myCoinBagBtn.interactable = true;
            else myCoinBagBtn.interactable =false;
         
    }

    public void onMusicBtnClicked()
    {
        // 1 - flag switches between 1 and 0, which assumes the stored value is 0 or 1.
        myMusicFlag = 1 - myMusicFlag;

        // The sound manager is told about the change before the new flag is written to PlayerPrefs
        // below.
        mySoundManager.OnBgMusicSelectionChange();

         if (myMusicFlag == 1)
             myMusicBtnText.text = "Music On";
         else myMusicBtnText.text = "Music Off";

         PlayerPrefs.SetInt ("myMusicFlag", myMusicFlag);
         PlayerPrefs.Save ();
    }

    /// <summary>
    /// Only flips, saves and relabels the sound flag; the sound manager is not called here.
    /// </summary>
    public void onSoundBtnClicked()
    {
        mySoundFlag = 1 - mySoundFlag;

          PlayerPrefs.SetInt("mySoundFlag", mySoundFlag);
            PlayerPrefs.Save ();
            if (mySoundFlag == 1)
                mySoundBtnText.text = "Sound On";
            else
                mySoundBtnText.text = "Sound Off";
    }


    /// <summary>
    /// Sets timeScale back to 1, which restarts the Update timers, and closes the enemy overview.
    /// </summary>
    public void onMyEnemyPanelGotItBtnClicked()
    {
        Time.timeScale = 1;
        myEnemyOverViewPanel.SetActive(false);
    }
 

    /// <summary>
    /// Resets the cooldown to its full 650 frames and shows the tap prompt for 60 frames. The
    /// cooldown does not start until canSummonWarrior is cleared again.
    /// </summary>
    public void onWarriorBtnClicked()
    {
        canSummonWarrior = true;
        myWarriorBtnEnabledTime = myMaxWarriorbtnEnabledTime;
        myMessage.SetActive(true);
        myMessage.GetComponent<Text>().text = "Tap on path to summon warrior";
        messageTimeOut = 60;
    }

    /// <summary>
    /// Earthquake version of the warrior flow: full 1250-frame cooldown, frozen while
    /// canSummonEarthQuake is true.
    /// </summary>
    public void onEarthQuakeGenerateBtnClicked()
    {
        canSummonEarthQuake = true;
        earthBtnEnabledTime = myMaxEarthQuakeTime;
        myMessage.SetActive(true);
        myMessage.GetComponent<Text>().text = "Tap on path to summon EarthQuake";
        messageTimeOut = 60;
    }

    /// <summary>
    /// Hiding the Ready button also lets the wave countdown in Update start ticking.
    /// </summary>
    public void onReadyBtnClicked()
    {
        myReadyBtn.SetActive(false);
        myPauseBtn.SetActive(true);
        myWarriorBtn.SetActive(true);
        myEarthBtn.SetActive(true);

        // isGameStarted is set on the myXmlParser component attached to the object tagged
        // "GameManager".
        myXmlParser myParser =  GameObject.FindGameObjectWithTag("GameManager").GetComponent<myXmlParser>();
        myParser.isGameStarted = true;
    }

    /// <summary>
    /// The first tap previews a Hammer tower on myTowerGenerationArea. A second tap while the key
    /// is still "Hammer" buys it, or discards the preview if coins are short.
    /// </summary>
    public void onHammerGeneration(GameObject go)
    {
        if (lastTowerClicked == "Hammer")
        {
            // Hides the "Tap again" prompt on the next frame unless the failure branch sets a new
            // message.
            messageTimeOut = 0;
            if (myGamemanager.totalCoinsAvailable >= hammerTowerCost)
            {
                // Buying deducts the cost, registers the tower with the game manager, enables its
                // script and hides the base sprite. It stores the base in myBase so that selling
                // can show it again.
                myGamemanager.totalCoinsAvailable -= hammerTowerCost;
                myGamemanager.myTowers.Add(myTower);
                myTower.GetComponent<myTowerScript>().enabled = true;

                myTowerGenerationArea.GetComponent<SpriteRenderer>().enabled = false;
                myTower.GetComponent<myTowerScript>().myBase = myTowerGenerationArea;
            }
            else
            {
                myMessage.SetActive(true);
                messageTimeOut = 60;
                myMessage.GetComponent<Text>().text = "Need "+ hammerTowerCost + " $ for Hammer but you have " +
                    "only $ " + myGamemanager.totalCoinsAvailable;
                // Moves the range indicator far off-screen instead of deactivating it.
                myGamemanager.myTowerRangeArea.transform.position = new Vector2(-99999f, -999999f);
                Destroy(myTower);

            }

            // Clears the shared state so the next build tap starts a fresh preview.
            // myTowerGenerationArea has to be assigned again before the next preview.
            myTower = null;
            myTowerGenerationArea = null;
            lastTowerClicked = string.Empty;
            myTowerGenerationPanel.SetActive(false);
            myInfoWindow.SetActive(false);
            infoText.text = string.Empty;
            return;
        }

        else
        {
            disableAllmyTrueMarks();

            // go is this button's tick mark, shown after all marks are cleared.
            go.SetActive(true);

            myMessage.SetActive(true);
            myMessage.GetComponent<Text>().text = "Tap again to build Hammer Tower";
            messageTimeOut = 60;

            // Destroys any unbought preview left by another build button, so at most one preview
            // tower exists at a time.
            if (myTower != null)
                Destroy(myTower);


            myTower = Instantiate(Resources.Load<GameObject>("TowerPrefabs/HammerTower"));

            myTowerScript myScript = myTower.GetComponent<myTowerScript>();
            string FireRateStr = string.Empty;

            myInfoWindow.SetActive(true);
            // Label by frames per shot: below 30 is Fastest, 30 to 59 is Medium, and 60 or more is
            // Slowest. For example, 45 shows Medium.
            if (myScript.myFireRateInFrames < 30)
                FireRateStr = "Fastest";
            else if (myScript.myFireRateInFrames < 60)
                FireRateStr = "Medium";
            else
                FireRateStr = "Slowest";

            // Shows damage as 30% up to 100% of the level-0 attack: an attack of 50 shows "15 -
            // 50".
            infoText.text = "Name : " + myScript.myName + "     Damage : " + myScript.myAttack[0]*0.3f +" - "
                + myScript.myAttack[0] + "     Duration : " +
                FireRateStr + "     Range : " + myScript.myRange[0] + "     Description : " + myScript.myDescription;

            //Set towerPosition
            myTower.transform.position = new Vector2(myTowerGenerationArea.transform.position.x, myTowerGenerationArea.transform.position.y + 40);
            // The range indicator is centred on the base, while the tower itself sits 40 units
            // above the base.
            myGamemanager.myTowerRangeArea.transform.position = myTowerGenerationArea.transform.position;

            // Width is the diameter plus 20 and height the diameter minus 40: a range of 100 gives
            // 220 by 160.
            float diameter = 2f * myTower.GetComponent<myTowerScript>().myRange[0];
            myGamemanager.myTowerRangeArea.transform.localScale = new Vector2(diameter + 20f, diameter - 40);

            // Sorting order is -10 times the base y, so towers placed lower draw in front: y = -30
            // gives 300, and y = 20 gives -200.
            myTower.GetComponent<SpriteRenderer>().sortingOrder = (int)(myTowerGenerationArea.transform.position.y) * (-10);

            //DisabbleTowerScript untill click to build
            myTower.GetComponent<myTowerScript>().enabled = false;


            lastTowerClicked = "Hammer";
        }
    }

    /// <summary>
    /// Same two-tap flow as onHammerGeneration with the Tesla prefab and key. The middle fire-rate
    /// band is labelled "Slow".
    /// </summary>
    public void onTeslaGeneration(GameObject go)
    {
        if (lastTowerClicked == "Tesla")
        {
            messageTimeOut = 0;
            if (myGamemanager.totalCoinsAvailable >= teslaTowerCost)
            {
                myGamemanager.totalCoinsAvailable -= teslaTowerCost;
                myGamemanager.myTowers.Add(myTower);
                myTower.GetComponent<myTowerScript>().enabled = true;
                myTowerGenerationArea.GetComponent<SpriteRenderer>().enabled = false;
                myTower.GetComponent<myTowerScript>().myBase = myTowerGenerationArea;
            }
            else
            {
                myMessage.SetActive(true);
                messageTimeOut = 60;
                myMessage.GetComponent<Text>().text = "Need "+ teslaTowerCost + " $ for Tesla but you have" +
                    " only $ " + myGamemanager.totalCoinsAvailable;
                myGamemanager.myTowerRangeArea.transform.position = new Vector2(-99999f, -999999f);
                Destroy(myTower);

            }

            myTower = null;
            myTowerGenerationArea = null;
            lastTowerClicked = string.Empty;
            myTowerGenerationPanel.SetActive(false);
            myInfoWindow.SetActive(false);
            infoText.text = string.Empty;
            return;
        }

        else
        {
            disableAllmyTrueMarks();

            go.SetActive(true);

            myMessage.SetActive(true);
            myMessage.GetComponent<Text>().text = "Tap again to build Tesla Tower";
            messageTimeOut = 60;


            if (myTower != null)
                Destroy(myTower);

            myTower = Instantiate(Resources.Load<GameObject>("TowerPrefabs/TeslaTower"));

            myTowerScript myScript = myTower.GetComponent<myTowerScript>();
            string FireRateStr = string.Empty;

            myInfoWindow.SetActive(true);
            if (myScript.myFireRateInFrames < 30)
                FireRateStr = "Fastest";
            else if (myScript.myFireRateInFrames < 60)
                FireRateStr = "Slow";
            else
                FireRateStr = "Slowest";

            infoText.text = "Name : " + myScript.myName + "     Damage : " + myScript.myAttack[0]*0.3f +" - " +
                myScript.myAttack[0] + "     Duration : " +
                FireRateStr + "     Range : " + myScript.myRange[0] + "     Description : " + myScript.myDescription;


            //Set towerPosition
            myTower.transform.position = new Vector2(myTowerGenerationArea.transform.position.x, myTowerGenerationArea.transform.position.y + 40);
            myGamemanager.myTowerRangeArea.transform.position = myTowerGenerationArea.transform.position;


            float diameter = 2f * myTower.GetComponent<myTowerScript>().myRange[0];
            myGamemanager.myTowerRangeArea.transform.localScale = new Vector2(diameter + 20f, diameter - 40);

            myTower.GetComponent<SpriteRenderer>().sortingOrder = (int)(myTowerGenerationArea.transform.position.y) * (-10);

            //DisabbleTowerScript untill click to build
            myTower.GetComponent<myTowerScript>().enabled = false;


            lastTowerClicked = "Tesla";
        }
    }

    /// <summary>
    /// Same two-tap flow as onHammerGeneration with the Radar prefab and key, and "Slow" for the
    /// middle band.
    /// </summary>
    public void onRadarGeneration(GameObject go)
    {
        if (lastTowerClicked == "Radar")
        {
            messageTimeOut = 0;
            if (myGamemanager.totalCoinsAvailable >= radarTowerCost)
            {
                myGamemanager.totalCoinsAvailable -= radarTowerCost;
                myGamemanager.myTowers.Add(myTower);
                myTower.GetComponent<myTowerScript>().enabled = true;
                myTowerGenerationArea.GetComponent<SpriteRenderer>().enabled = false;
                myTower.GetComponent<myTowerScript>().myBase = myTowerGenerationArea;
            }
            else
            {
                myMessage.SetActive(true);
                messageTimeOut = 60;
                myMessage.GetComponent<Text>().text = "Need "+ radarTowerCost + " $ for Radar but you have only $ " + myGamemanager.totalCoinsAvailable;
                myGamemanager.myTowerRangeArea.transform.position = new Vector2(-99999f, -999999f);
                Destroy(myTower);

            }

            myTower = null;
            myTowerGenerationArea = null;
            lastTowerClicked = string.Empty;
            myTowerGenerationPanel.SetActive(false);
            myInfoWindow.SetActive(false);
            infoText.text = string.Empty;
            return;
        }

        else
        {
            disableAllmyTrueMarks();

            go.SetActive(true);

            myMessage.SetActive(true);
            myMessage.GetComponent<Text>().text = "Tap again to build Radar Tower";
            messageTimeOut = 60;


            if (myTower != null)
                Destroy(myTower);

            myTower = Instantiate(Resources.Load<GameObject>("TowerPrefabs/RadarTower"));

            myTowerScript myScript = myTower.GetComponent<myTowerScript>();
            string FireRateStr = string.Empty;

            myInfoWindow.SetActive(true);
            if (myScript.myFireRateInFrames < 30)
                FireRateStr = "Fastest";
            else if (myScript.myFireRateInFrames < 60)
                FireRateStr = "Slow";
            else
                FireRateStr = "Slowest";

            infoText.text = "Name : " + myScript.myName + "     Damage : " + myScript.myAttack[0]*0.3f +" - "+
                myScript.myAttack[0] + "     Duration : " +
                FireRateStr + "     Range : " + myScript.myRange[0] + "     Description : " + myScript.myDescription;


            //Set towerPosition
            myTower.transform.position = new Vector2(myTowerGenerationArea.transform.position.x, myTowerGenerationArea.transform.position.y + 40);
            myGamemanager.myTowerRangeArea.transform.position = myTowerGenerationArea.transform.position;


            float diameter = 2f * myTower.GetComponent<myTowerScript>().myRange[0];
            myGamemanager.myTowerRangeArea.transform.localScale = new Vector2(diameter + 20f, diameter - 40);

            myTower.GetComponent<SpriteRenderer>().sortingOrder = (int)(myTowerGenerationArea.transform.position.y) * (-10);

            //DisabbleTowerScript untill click to build
            myTower.GetComponent<myTowerScript>().enabled = false;


            lastTowerClicked = "Radar";
        }
    }

    /// <summary>
    /// Same two-tap flow using the lowercase key "barrack". The info shows a fixed warrior count
    /// instead of damage and fire rate, and the tower is offset 10 right and 20 up from its base.
    /// </summary>
    public void onBarrackGeneration(GameObject go)
    {
        if (lastTowerClicked == "barrack")
        {
            messageTimeOut = 0;
            if (myGamemanager.totalCoinsAvailable >= barrackTowerCost)
            {
                myGamemanager.totalCoinsAvailable -= barrackTowerCost;
                myGamemanager.myTowers.Add(myTower);
                myTower.GetComponent<myTowerScript>().enabled = true;
                myTowerGenerationArea.GetComponent<SpriteRenderer>().enabled = false;
                myTower.GetComponent<myTowerScript>().myBase = myTowerGenerationArea;
            }
            else
            {
                myMessage.SetActive(true);
                messageTimeOut = 60;
                myMessage.GetComponent<Text>().text = "Need "+ barrackTowerCost + " $ for Barrack but you have " +
                    "only $ " + myGamemanager.totalCoinsAvailable;
                myGamemanager.myTowerRangeArea.transform.position = new Vector2(-99999f, -999999f);
                Destroy(myTower);

            }

            myTower = null;
            myTowerGenerationArea = null;
            lastTowerClicked = string.Empty;
            myTowerGenerationPanel.SetActive(false);
            myInfoWindow.SetActive(false);
            infoText.text = string.Empty;
            return;
        }

        else
        {
            disableAllmyTrueMarks();

            go.SetActive(true);

            myMessage.SetActive(true);
            myMessage.GetComponent<Text>().text = "Tap again to build Barrack";
            messageTimeOut = 60;


            if (myTower != null)
                Destroy(myTower);

            myTower = Instantiate(Resources.Load<GameObject>("TowerPrefabs/barrackTower"));

            myTowerScript myScript = myTower.GetComponent<myTowerScript>();

            myInfoWindow.SetActive(true);

            infoText.text = "Name : " + myScript.myName + "     Summoned Warriors : 3" +
                  "     Range : " + myScript.myRange[0] + "     Description : " + myScript.myDescription;

            //Set towerPosition
            myTower.transform.position = new Vector2(myTowerGenerationArea.transform.position.x + 10, myTowerGenerationArea.transform.position.y + 20);
            myGamemanager.myTowerRangeArea.transform.position = myTowerGenerationArea.transform.position;


            float diameter = 2f * myTower.GetComponent<myTowerScript>().myRange[0];
            myGamemanager.myTowerRangeArea.transform.localScale = new Vector2(diameter + 20f, diameter - 40);

            myTower.GetComponent<SpriteRenderer>().sortingOrder = (int)(myTowerGenerationArea.transform.position.y) * (-10);

            //DisabbleTowerScript untill click to build
            myTower.GetComponent<myTowerScript>().enabled = false;


            lastTowerClicked = "barrack";
        }
    }

    /// <summary>
    /// Two-tap upgrade of mySelectedTower. For towers not named Barrack, the preview reads myAttack
    /// at myLevel + 1, so that array needs an entry for the next level.
    /// </summary>
    public void onTowerUpgrade(GameObject go)
    {
        if (lastTowerClicked == "Upgrade")
        {
            // Clears the key and hides the tick mark before either outcome.
            lastTowerClicked = string.Empty;
            messageTimeOut = 0;
            go.SetActive(false);
            if (myGamemanager.totalCoinsAvailable >= myUpgradePrice)
            {
                myGamemanager.totalCoinsAvailable -= myUpgradePrice;
                myTowerScript myTowerScript = mySelectedTower.GetComponent<myTowerScript>();
                myTowerScript.myLevel++;
                // myLevel is raised first, so changeMyLevel works from the new level.
                myTowerScript.changeMyLevel();
                if (myTowerScript.myName == "Barrack")
                {
                    for (int i = 0; i < myTowerScript.myWarriors.Count; i++)
                    {
                        // Warrior stats are recomputed from the new level for every warrior of the
                        // barrack: level 3 gives health and max health 185 and attack 22.
                        myTowerScript.myWarriors[i].GetComponent<warriorScript>().myHealth = 110 + myTowerScript.myLevel * 25;
                        myTowerScript.myWarriors[i].GetComponent<warriorScript>().myMaxHealth = 110 + myTowerScript.myLevel * 25;
                        myTowerScript.myWarriors[i].GetComponent<warriorScript>().myAttack = 10 + myTowerScript.myLevel * 4;
                    }
                }
            }
            else
            {
                myMessage.SetActive(true);
                messageTimeOut = 60;
                myMessage.GetComponent<Text>().text = "Need "+ myUpgradePrice + " $ for Upgradation but you have " +
                    "only $ " + myGamemanager.totalCoinsAvailable;
                myGamemanager.myTowerRangeArea.transform.position = new Vector2(-99999f, -999999f);
            }

            // Both outcomes close the info window and the upgrade panel. On failure only the
            // message explains why.
            myInfoWindow.SetActive(false);
            myTowerUpgradePanel.SetActive(false);
            return;
        }


        else 
        {
            lastTowerClicked = "Upgrade";
            disableAllmyTrueMarks();

            go.SetActive(true);

            myMessage.SetActive(true);
            myMessage.GetComponent<Text>().text = "Tap again to Upgrade selected tower";
            messageTimeOut = 60;

            myInfoWindow.SetActive(true);


            myTowerScript myTowerScript = mySelectedTower.GetComponent<myTowerScript>();
            // Exact name match; any other name takes the damage preview below.
            if(myTowerScript.myName == "Barrack")
            {
              // Preview uses next level, myLevel+1. Example: level 1 previews health 160, attack
              // 18.
              int myHealth =  110 + (myTowerScript.myLevel+1) * 25;
              int myAttack =10 + (myTowerScript.myLevel+1) * 4;

              infoText.text = "Name : " + myTowerScript.myName + "     Summoned Warriors Health: " + myHealth + 
                 "     Damage : " + myAttack ;
            }
            else
            {
                string FireRateStr = string.Empty;
                // Banded with the same thresholds as the build previews, but from myMaxFireRate.
                if (myTowerScript.myMaxFireRate < 30)
                    FireRateStr = "Fastest";
                else if (myTowerScript.myMaxFireRate < 60)
                    FireRateStr = "Slow";
                else
                    FireRateStr = "Slowest";

                // Damage is previewed at the next level, while range is always shown from
                // myRange[0].
                infoText.text = "Name : " + myTowerScript.myName + "     Damage : " + myTowerScript.myAttack[myTowerScript.myLevel + 1] * 0.3f + " - "+
                    myTowerScript.myAttack[myTowerScript.myLevel + 1] + "     Duration : " +
                    FireRateStr + "     Range : " + myTowerScript.myRange[0] + "     Description : " + myTowerScript.myDescription;
            }


         }
    }

    /// <summary>
    /// The second tap adds mySellPrice to the coins, shows the base sprite again through the myBase
    /// link set at purchase, then destroys the tower. The first tap only asks for confirmation.
    /// </summary>
    public void onTowerSellBtn(GameObject go)
    {
        if(lastTowerClicked == "Sell")
        {
            lastTowerClicked = string.Empty;
            go.SetActive(false);
            myInfoWindow.SetActive(false);
            myGamemanager.totalCoinsAvailable += mySellPrice;
            // Moves the range indicator off-screen, the same way the failed builds do.
            myGamemanager.myTowerRangeArea.transform.position = new Vector2(999999.0f, 9999999.0f);
            mySelectedTower.GetComponent<myTowerScript>().myBase.GetComponent<SpriteRenderer>().enabled = true;
            Destroy(mySelectedTower);
            myTowerUpgradePanel.SetActive(false);
            messageTimeOut = 0;
            return;
        }

        else
        {
            lastTowerClicked = "Sell";
            disableAllmyTrueMarks();

            go.SetActive(true);

            myMessage.SetActive(true);
            myMessage.GetComponent<Text>().text = "Tap again to sell selected tower";
            myInfoWindow.SetActive(true);
            messageTimeOut = 60;
            infoText.text = "Are you sure you want to sell this tower for $ " + mySellPrice;

        }
    }

    /// <summary>
    /// Hides every tick mark so only the one for the tapped button is shown. An empty array does
    /// nothing.
    /// </summary>
    void disableAllmyTrueMarks()
    {
        for (int i = 0; i < myTrueMarks.Length; i++)
            myTrueMarks[i].SetActive(false);
    }

    /// <summary>
    /// If the info window is already open for any pending action, the tap only hides this tick
    /// mark. Otherwise it enters rally mode by setting canSoldierMove on the game manager.
    /// lastTowerClicked is left as it is.
    /// </summary>
    public void onRallySet(GameObject go)
    {
        if(myInfoWindow.activeSelf)
        {
            go.SetActive(false);
        }
        else {
                disableAllmyTrueMarks();

                go.SetActive(true);

                myMessage.SetActive(true);
                myMessage.GetComponent<Text>().text = "Click on path within radius of tower to move warrior over there";
                messageTimeOut = 60;
                myInfoWindow.SetActive(true);

                myGamemanager.canSoldierMove = true;

                infoText.text = "Click on path with in tower radius to set rally Assosiated warrior will move to that place";
             }
    }

    /// <summary>
    /// A timeScale of 0 freezes the Update timers until a resume, retry or home button sets it
    /// back.
    /// </summary>
    public void onPauseBtnClicked()
    {
        Time.timeScale = 0;

        myAdManager.showBannerAd();
        myAdManager.showInterstitialAd();

        myPausePanel.SetActive(true);
    }

    /// <summary>
    /// Hides only the banner; the interstitial requested on pause is not touched here.
    /// </summary>
    public void onResumeBtnClicked()
    {
        Time.timeScale = 1;
        myAdManager.hideBannerAd();
        myPausePanel.SetActive(false);
    }

    /// <summary>
    /// timeScale is global and persists across scene loads, so it is reset to 1 before loading the
    /// named scene.
    /// </summary>
    public void onHomeBtnClicked()
    {
        Time.timeScale = 1;
        Application.LoadLevel("homePage");
    }

    /// <summary>
    /// Reloads the level scene by name, restoring normal time first for the same reason as
    /// onHomeBtnClicked.
    /// </summary>
    public void onRetryBtnClicked()
    {
        Time.timeScale = 1;
        Application.LoadLevel("PlayScene");
    }

}
