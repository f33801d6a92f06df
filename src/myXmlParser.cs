/*
 * Reads a level's enemy paths and wave list from XML text assets in Resources, builds a pool of
 * hidden enemy objects for every wave, then spawns them onto the paths one frame at a time. Start
 * loads the two files named by the PlayerPrefs level and sub-level, gives the game manager its
 * starting cash and life, pauses time and starts loadAllRequiredMonster, which instantiates the
 * pool and resumes time. Update then runs a frame-counted loop: startWaitForNewWave counts down a
 * wave's delay and calls createWave, and myWave spawns that wave's items until every count reaches
 * zero. When no wave is left and the game manager's enemy list is empty, it shows the completion
 * panel and writes stars and gems to PlayerPrefs. The shared state is elemList (the path elements
 * first, then the Wave elements), the myGos pool and myCurrentWave, and Update does nothing until
 * isGameStarted is set true, which this class never does.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml;
using UnityEngine.UI;
using UnityEngine;

public class myXmlParser : MonoBehaviour
{
    /// <summary>
    /// Pool of pre-instantiated enemies, filled in order by loadAllRequiredMonster at index
    /// myCurrentNumOfEnemyToLoad; myWave scans it for an unspawned object with a matching
    /// walkScript name. It holds at most 2500 objects, wolves included.
    /// </summary>
    public GameObject[] myGos = new GameObject[2500];
    private AdManagerScript myAdManager;
    /// <summary>
    /// Start replaces this 1000-slot array with the comma-split monsterToLoad attribute, so its
    /// length becomes the number of listed names.
    /// </summary>
    public string[] myMonsters = new String[1000];
    /// <summary>
    /// Next free slot in myGos; it goes up once for each instantiated object, so one WereWolf uses
    /// three slots.
    /// </summary>
    private int myCurrentNumOfEnemyToLoad;
    /// <summary>
    /// Start first fills this with the myPaths elements, then reassigns it to the Wave elements;
    /// every later method indexes it by wave number.
    /// </summary>
    private XmlNodeList elemList; //Array
    private gameManagerScript myGameManager;
    /// <summary>
    /// Waypoints of the first six myPaths elements, in document order. An Item's myPaths text picks
    /// one of them by name, and a path with fewer than two points cannot be used because spawning
    /// looks at point 1.
    /// </summary>
    public Vector2[] myPath1;
    public Vector2[] myPath2;
    public Vector2[] myPath3;
    public Vector2[] myPath4;
    public Vector2[] myPath5;
    public Vector2[] myPath6;

    int myWaveCount;
    
    /// <summary>
    /// Frames to wait, once the last wave is out and no enemies remain, before the level counts as
    /// won.
    /// </summary>
    int gamewinCountDown=50;
    /// <summary>
    /// Zero-based index of the wave being spawned or counted down. Update raises it after each wave
    /// finishes spawning, so after the last wave it equals myWaveCount.
    /// </summary>
    public int myCurrentWave;

    /// <summary>
    /// Incremented on every myWave call and never reset between waves, so an item's spawn frames
    /// depend on how many frames earlier waves used.
    /// </summary>
    int myCount;  //Count no of enemies spawned
    /// <summary>
    /// myName, count, myDelay, myInitDelay and myPath are parallel arrays with one entry per Item
    /// of the current wave, rebuilt by createWave; count and myInitDelay are decremented in place
    /// as the wave runs.
    /// </summary>
    public string[] myName; //All the enemies in current wave
    public int[] count;
    public int[] myDelay;
    public int[] myInitDelay;
    public string[] myPath;
    /// <summary>
    /// Frames left before the next wave is created; startWaitForNewWave takes one off per call.
    /// </summary>
    public int myWaveWaitTime;
    /// <summary>
    /// True from createWave until every item's count is zero; spawned enemies may still be alive
    /// after it turns false.
    /// </summary>
    bool isWaveRunning; //After 1 wave is spawned, still wave is running
    bool isEverythingZero;
    /// <summary>
    /// Parking coordinate for pooled enemies; myWave treats an object whose x equals this value as
    /// not yet spawned.
    /// </summary>
    int myDefaultPosition=-100000;
    /// <summary>
    /// Set by createWave so that, once the wave stops running, Update advances myCurrentWave
    /// exactly once and reloads the wave delay.
    /// </summary>
    bool isNewWaveStarted;
    string myCurrentLevel;
    string mySubLevel;
    string myMonstersToLoad;
    EventManagerScript myEventManager;
    public bool isGameStarted;
    public soundManagerScript mySoundManager;

    /// <summary>
    /// The path file must be parsed before the wave file, because elemList is reused and ends up
    /// holding the Wave elements that every later method reads.
    /// </summary>
    void Start()
    {
        myAdManager = GameObject.FindGameObjectWithTag("AdManager").GetComponent<AdManagerScript>();
        mySoundManager = GameObject.FindGameObjectWithTag("soundManager").GetComponent<soundManagerScript>();
        gamewinCountDown = 50;
        isGameStarted = false;
        myGameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<gameManagerScript>();
        myEventManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<EventManagerScript>();
        myCurrentLevel = PlayerPrefs.GetString("myCurrentLevel");
        mySubLevel = PlayerPrefs.GetString("mySubLevel");
        
        XmlDocument xmlDoc = new XmlDocument();
        // The asset name is the level string plus "Paths", so level "L3" reads the text asset
        // "L3Paths".
        TextAsset textAsset = (TextAsset)Resources.Load(myCurrentLevel+"Paths");
        xmlDoc.LoadXml(textAsset.text);
        elemList = xmlDoc.GetElementsByTagName("myPaths");

        // Only the first six myPaths elements are read. Any extra ones are ignored, and if there
        // are fewer, the remaining path arrays keep their earlier value.
        for (int i = 0; i < elemList.Count; i++)
        {
            if (i == 0)
            {
                XmlNodeList nodeList1 = elemList[i].SelectNodes("myPath");
                myPath1 = new Vector2[nodeList1.Count];
                for (int j = 0; j < nodeList1.Count; j++)
                {
                    // Each myPath node needs both x and y attributes. float.Parse uses the current
                    // culture, so the decimal separator in the file must match it.
                    myPath1[j] = new Vector2(float.Parse(nodeList1[j].Attributes["x"].Value), float.Parse(nodeList1[j].Attributes["y"].Value));
                }
            }
            else if (i == 1)
            {
                XmlNodeList nodeList2 = elemList[i].SelectNodes("myPath");
                myPath2 = new Vector2[nodeList2.Count];
                for (int j = 0; j < nodeList2.Count; j++)
                {
                    myPath2[j] = new Vector2(float.Parse(nodeList2[j].Attributes["x"].Value), float.Parse(nodeList2[j].Attributes["y"].Value));
                }
            }
            else if (i == 2)
            {
                XmlNodeList nodeList3 = elemList[i].SelectNodes("myPath");
                myPath3 = new Vector2[nodeList3.Count];
                for (int j = 0; j < nodeList3.Count; j++)
                {
                    myPath3[j] = new Vector2(float.Parse(nodeList3[j].Attributes["x"].Value), float.Parse(nodeList3[j].Attributes["y"].Value));
                }
            }
            else if (i == 3)
            {
                XmlNodeList nodeList4 = elemList[i].SelectNodes("myPath");
                myPath4 = new Vector2[nodeList4.Count];
                for (int j = 0; j < nodeList4.Count; j++)
                {
                    myPath4[j] = new Vector2(float.Parse(nodeList4[j].Attributes["x"].Value), float.Parse(nodeList4[j].Attributes["y"].Value));
                }
            }
            else if (i==4)
            {
                XmlNodeList nodeList5 = elemList[i].SelectNodes("myPath");
                myPath5 = new Vector2[nodeList5.Count];
                for (int j = 0; j<nodeList5.Count; j++)
                {
                    myPath5[j]=new Vector2(float.Parse(nodeList5[j].Attributes["x"].Value),float.Parse(nodeList5[j].Attributes["y"].Value));
                }
            }
            else if(i == 5)
            {
                XmlNodeList nodeList6 = elemList[i].SelectNodes("myPath");
                myPath6 = new Vector2[nodeList6.Count];
                for (int j = 0; j < nodeList6.Count; j++)
                {
                    myPath6[j] = new Vector2(float.Parse(nodeList6[j].Attributes["x"].Value), float.Parse(nodeList6[j].Attributes["y"].Value));
                }
            }
           
        }

        //Find all no of waves and load first level
        XmlDocument xmlDoc1 = new XmlDocument();
        // The wave file is named level, dash, sub-level, so level "L3" and sub-level "2" read
        // "L3-2".
        TextAsset textAsset1 = (TextAsset)Resources.Load(myCurrentLevel+"-"+mySubLevel);
        
        xmlDoc1.LoadXml(textAsset1.text);
        XmlNode myData = xmlDoc1.SelectSingleNode("myWaves");
        myMonstersToLoad = myData.Attributes["monsterToLoad"].Value;

        // A value such as "Orc,Troll" gives two entries.
        myMonsters = myMonstersToLoad.Split(',');
       
        elemList = xmlDoc1.GetElementsByTagName("Wave");
        myWaveCount = elemList.Count;
        myCurrentWave = 0;
        myCount = 0;
        myGameManager.totalCoinsAvailable = int.Parse(myData.Attributes["startCash"].Value);  
        myGameManager.myTotalWaves = myWaveCount;
        // myCurrentWave is 0 here, so a five-wave file shows "Wave : 1/5".
        myEventManager.myWaveText.text = "Wave : " + (myCurrentWave + 1) + "/" + myWaveCount;

        myGameManager.myLife = int.Parse(myData.Attributes["startLife"].Value);
        myGameManager.totalCoinsAvailable = int.Parse(myData.Attributes["startCash"].Value);

        // The first wave's enemy text and delay go to the event manager before loading starts, so
        // the loading screen can show them.
        myEventManager.myWaveInfoString = elemList[myCurrentWave].Attributes["myEnemyText"].Value;
        myEventManager.timeleftForWave = int.Parse(elemList[myCurrentWave].Attributes["delay"].Value);
        // Pausing time keeps Update's timeScale guard closed until loadAllRequiredMonster sets it
        // back to 1.
        Time.timeScale = 0;
        StartCoroutine("loadAllRequiredMonster");
        
    }

    /// <summary>
    /// Sizes the pool from each wave's myEnemyText attribute. The text after the first colon is
    /// split on commas, and each entry is split on spaces into a count and a prefab name. For
    /// example, "Wave: 3 Orc, 1 WereWolf" gives "3 Orc" and "1 WereWolf", which creates three Orc
    /// objects, one WereWolf and two Wolf objects. myWave spawns only from this pool, so each name
    /// here must match the walkScript name of the prefab, and the counts must cover what the wave's
    /// Items spawn; otherwise those spawns find no object.
    /// </summary>
    IEnumerator loadAllRequiredMonster()
    {
        for (int i = 0; i < elemList.Count; i++)
        {
            string myString = elemList[i].Attributes["myEnemyText"].Value;
            string[] myArr = myString.Split(':');
            string[] myFinalArr = myArr[1].Split(',');

            for (int k = 0; k < myFinalArr.Length; k++)
            {
                // Trimming removes the space after each comma; without it, the split would give an
                // empty first element and shift the count and name.
                string mystring1=myFinalArr[k].Trim();
                string []monstertoload = mystring1.Split(' ');

                print("error ar "+ monstertoload[0]+ "  "+ monstertoload[1]);
                
                


                // Because of the space split, a multi-word name keeps only its first word, so "2
                // Fire Demon" gives "Fire". The check below turns it back into the "Fire Demon"
                // resource name.
                for(int instanceNum=0; instanceNum< int.Parse(monstertoload[0]);instanceNum++)
                {
                    if(monstertoload[1] == "Fire")
                    {
                        monstertoload[1] = "Fire Demon";
                    }
                    // The name must match a GameObject prefab under Resources.
                    GameObject go = Instantiate(Resources.Load<GameObject>(monstertoload[1]));//Load the resource
                    // Parking far away and deactivating are the two conditions myWave checks,
                    // together with the name, to find an unspawned object.
                    go.transform.position=new Vector2(myDefaultPosition,myDefaultPosition);
                    go.SetActive(false);
                    // The name records the wave index and instance number; the third instance in
                    // the first wave is named "0  2".
                    go.name = "" + i + "  " + instanceNum;
                    myGos[myCurrentNumOfEnemyToLoad] = go;
                    myCurrentNumOfEnemyToLoad++;

                    // Each WereWolf reserves two Wolf objects in the pool with the same parking
                    // and inactive state.
                    if (monstertoload[1] == "WereWolf")
                    {
                        for (int wolfNum = 0; wolfNum < 2; wolfNum++)
                        {
                            GameObject wolf = Instantiate(Resources.Load<GameObject>("Wolf"));//Load the resource
                            wolf.transform.position = new Vector2(myDefaultPosition, myDefaultPosition);
                            wolf.SetActive(false);
                            wolf.name = "wolf" + i + "  " + instanceNum;
                            myGos[myCurrentNumOfEnemyToLoad] = wolf;
                            myCurrentNumOfEnemyToLoad++;
                        }
                    }
                    
                }




            }
            // i counts the waves finished before this one, so four waves show 0, 25, 50 and 75 %,
            // and the panel is hidden right after the last step.
            myEventManager.myLoadingPercentageText.text = "" + Mathf.Ceil(i * 100f / elemList.Count) + " %";
            myEventManager.myLoadingSlider.value=(float)i/elemList.Count;
            // Waits one frame per wave, so the progress text and slider redraw while the pool is
            // built.
            yield return new WaitForSeconds(0);
        }
        myAdManager.hideBannerAd();
        myEventManager.loadingpanel.SetActive(false);
        // Resuming time opens Update's guard, so waves can start once isGameStarted is also true.
        Time.timeScale = 1;
        myGameManager.myTotalWaves = myWaveCount;

        //SignBoard
        if(elemList[myCurrentWave].Attributes["sign1ToVisible"].Value=="ground")
        {
            myGameManager.myPath1Sign.SetActive(true);
            myGameManager.myPath1Sign.GetComponent<myPathBtnScript>().mySkull.SetActive(true);
            myGameManager.myPath1Sign.GetComponent<myPathBtnScript>().myFlyingSkull.SetActive(false);
        }
        else if (elemList[myCurrentWave].Attributes["sign1ToVisible"].Value == "fly")
        {
            myGameManager.myPath1Sign.SetActive(true);
            myGameManager.myPath1Sign.GetComponent<myPathBtnScript>().mySkull.SetActive(false);
            myGameManager.myPath1Sign.GetComponent<myPathBtnScript>().myFlyingSkull.SetActive(true);
        }
        else
        {
            myGameManager.myPath1Sign.SetActive(false);
        }

        if (elemList[myCurrentWave].Attributes["sign2ToVisible"].Value == "ground")
        {
            myGameManager.myPath2Sign.SetActive(true);
            myGameManager.myPath2Sign.GetComponent<myPathBtnScript>().mySkull.SetActive(true);
            myGameManager.myPath2Sign.GetComponent<myPathBtnScript>().myFlyingSkull.SetActive(false);
        }
        else if (elemList[myCurrentWave].Attributes["sign2ToVisible"].Value == "fly")
        {
            myGameManager.myPath2Sign.SetActive(true);
            myGameManager.myPath2Sign.GetComponent<myPathBtnScript>().mySkull.SetActive(false);
            myGameManager.myPath2Sign.GetComponent<myPathBtnScript>().myFlyingSkull.SetActive(true);
        }
        else
        {
            myGameManager.myPath2Sign.SetActive(false);
        }

        if (elemList[myCurrentWave].Attributes["sign3ToVisible"].Value == "ground")
        {
            myGameManager.myPath3Sign.SetActive(true);
            myGameManager.myPath3Sign.GetComponent<myPathBtnScript>().mySkull.SetActive(true);
            myGameManager.myPath3Sign.GetComponent<myPathBtnScript>().myFlyingSkull.SetActive(false);
        }
        else if (elemList[myCurrentWave].Attributes["sign3ToVisible"].Value == "fly")
        {
            myGameManager.myPath3Sign.SetActive(true);
            myGameManager.myPath3Sign.GetComponent<myPathBtnScript>().mySkull.SetActive(false);
            myGameManager.myPath3Sign.GetComponent<myPathBtnScript>().myFlyingSkull.SetActive(true);
        }
        else
        {
            myGameManager.myPath3Sign.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the war horn and loads the current wave's Item children into the parallel arrays.
    /// Every Item must have name, initDelay, count, myDelay and myPaths child elements, and the
    /// numeric ones must parse as int. Setting both flags hands the next frames to myWave.
    /// </summary>
    private void createWave()
    {
        mySoundManager.PlaySoundOnmyWarHorn();
        XmlNodeList nodeList = elemList[myCurrentWave].SelectNodes("Item");
        myName = new string[nodeList.Count];
        count = new int[nodeList.Count];
        myDelay = new int[nodeList.Count];
        myInitDelay = new int[nodeList.Count];
        myPath = new string[nodeList.Count];

        for (int i = 0; i < nodeList.Count; i++)
        {
            myName[i] = nodeList[i].SelectSingleNode("name").InnerText;
            myInitDelay[i] = int.Parse(nodeList[i].SelectSingleNode("initDelay").InnerText);
            count[i] = int.Parse(nodeList[i].SelectSingleNode("count").InnerText);
            myDelay[i] = int.Parse(nodeList[i].SelectSingleNode("myDelay").InnerText);
            myPath[i] = nodeList[i].SelectSingleNode("myPaths").InnerText;
        }

        isWaveRunning = true;
        isNewWaveStarted = true;
    }

    /// <summary>
    /// Called once per running frame. Each item first uses up its initDelay frames, then spawns one
    /// enemy on every frame where myCount is a multiple of its myDelay, until its count runs out.
    /// Example: if myCount starts at 0 and an item has initDelay 2, myDelay 3 and count 2, calls 1
    /// and 2 use up the delay, call 3 spawns one, and call 6 spawns the last. myDelay must be
    /// positive, because a zero divisor in the modulo throws.
    /// </summary>
    private void myWave()
    {
        myCount++;
        for (int i = 0; i < myName.Length; i++)
        {
            if (myInitDelay[i] > 0)
            {
                myInitDelay[i]--;
            }
            else if (myCount % myDelay[i] == 0 && count[i] > 0)
            {
                // The count goes down before the pool search, so a spawn counts as done even if no
                // free matching object is found.
                count[i]--;

                //Iterate myMonstersArray
                for (int j = 0; j < myGos.Length; j++)
                {
                    if (myGos[j] != null)
                    {
                        //Load only not spawned objects
                        if (myGos[j].transform.position.x == myDefaultPosition&&!myGos[j].activeSelf && myGos[j].GetComponent<walkScript>().myName == myName[i])
                        {
                            GameObject go = myGos[j]; //Assign gameobject to the loaded asset
                            // This random spot in the -10..9 range of each axis is replaced below
                            // when the item's path name is myPath1 to myPath6.
                            go.transform.position = new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10));//Transfer to camera view
                            go.SetActive(true);


                            // The game manager's enemy list is what the level-completion check in
                            // Update waits to see empty.
                            myGameManager.myEnemies.Add(go);
                            walkScript script = go.GetComponent<walkScript>();
                            // A PlayerPrefs int of 0 under the enemy's name means it has not been
                            // seen before. The game pauses, the name is marked as seen, and the
                            // overview panel is filled. While timeScale is 0, Update's guard stops
                            // further spawning.
                            if (PlayerPrefs.GetInt(script.myName) == 0)
                            {
                                Time.timeScale = 0;
                                PlayerPrefs.SetInt(script.myName, 1);
                                myEventManager.myEnemyOverViewPanel.SetActive(true);
                                myEventManager.myEnemyOverView_Name.text = "Name : " + script.myName;
                                myEventManager.myEnemyOverView_Health.text = "Health : " + script.myHealth;
                                myEventManager.myEnemyOverView_lifeCost.text = "Life Cost : " + script.myHousingSpace;
                                myEventManager.myEnemyOverView_speed.text = "Speed : " + script.mySpeed;
                                myEventManager.myEnemyOverView_coins.text = "$ on Death : " + script.myCoinsToGive;
                                string myFlyingorGround = "Ground";
                                if (script.isFlying)
                                {
                                    myFlyingorGround = "Flying";
                                }
                                
                                myEventManager.myEnemyOverView_type.text = "Type : " + myFlyingorGround;
                                myEventManager.myEnemyOverView_Attack.text = "Attack : " + script.myAttack;
                                string myTesla = "None";
                                // Armor values map to text as follows: 0 is None, up to 0.3 is
                                // low, up to 0.6 is Medium, below 1 is High, and 1 or more is
                                // immune. For example, 0.45 gives Medium. The radar and hammer
                                // texts below use the same thresholds.
                                if (script.myArmorForTesla == 0)
                                {
                                    myTesla = "None";
                                }
                                else if (script.myArmorForTesla <= 0.3f)
                                {
                                    myTesla = "low";
                                }
                                else if (script.myArmorForTesla <= 0.6f)
                                {
                                    myTesla = "Medium";
                                }
                                else if (script.myArmorForTesla < 1)
                                {
                                    myTesla = "High";
                                }
                                else
                                {
                                    myTesla = "Immune against tesla";
                                }
                                myEventManager.myEnemyOverView_Tesla.text = "Tesla Armor : "+myTesla;
                                string myRadar = "None";
                                if (script.myArmorForRadar == 0)
                                {
                                    myRadar = "None";
                                }
                                else if (script.myArmorForRadar <= 0.3f)
                                {
                                    myRadar = "low";
                                }
                                else if (script.myArmorForRadar <= 0.6f)
                                {
                                    myRadar = "Medium";
                                }
                                else if (script.myArmorForRadar < 1)
                                {
                                    myRadar = "High";
                                }
                                else
                                {
                                    myRadar = "Immune against Radar";
                                }
                                myEventManager.myEnemyOverView_Radar.text = "Radar Armor : " + myRadar;
                                string myHammer = "None";
                                if (script.myArmorForHammer == 0)
                                {
                                    myHammer = "None";
                                }
                                else if (script.myArmorForHammer <= 0.3f)
                                {
                                    myHammer = "low";
                                }
                                else if (script.myArmorForHammer <= 0.6f)
                                {
                                    myHammer = "Medium";
                                }
                                else if (script.myArmorForHammer < 1)
                                {
                                    myHammer = "High";
                                }
                                else
                                {
                                    myHammer = "Immune against Hammer";
                                }
                                myEventManager.myEnemyOverView_Hammer.text = "Hammer Armor : " + myHammer;
                                myEventManager.myEnemyOverView_Special.text = "Special Ability : " + script.specialAbility;
                                // The icon is read from Resources/myCharacterIcon/ under the
                                // enemy's name.
                                myEventManager.myEnemyOverView_Icon.sprite = Resources.Load<Sprite>("myCharacterIcon/"+script.myName);

                                
                            }
                            // The enemy is placed on point 0 of the named path and turned toward
                            // point 1; the Vector2 is widened with z = 0.
                            if (myPath[i].Equals("myPath1"))
                            {
                                go.GetComponent<walkScript>().myPath = myPath1;
                                go.transform.position = myPath1[0];
                                go.transform.LookAt(myPath1[1]);
                            }
                            else if (myPath[i].Equals("myPath2"))
                            {
                                go.GetComponent<walkScript>().myPath = myPath2;
                                go.transform.position = myPath2[0];
                                go.transform.LookAt(myPath2[1]);
                            }
                            else if (myPath[i].Equals("myPath3"))
                            {
                                go.GetComponent<walkScript>().myPath = myPath3;
                                go.transform.position = myPath3[0];
                                go.transform.LookAt(myPath3[1]);
                            }
                            else if (myPath[i].Equals("myPath4"))
                            {
                                go.GetComponent<walkScript>().myPath = myPath4;
                                go.transform.position = myPath4[0];
                                go.transform.LookAt(myPath4[1]);
                            }
                            else if (myPath[i].Equals("myPath5"))
                            {
                                go.GetComponent<walkScript>().myPath = myPath5;
                                go.transform.position = myPath5[0];
                                go.transform.LookAt(myPath5[1]);
                            }
                            else if (myPath[i].Equals("myPath6"))
                            {
                                go.GetComponent<walkScript>().myPath = myPath6;
                                go.transform.position = myPath6[0];
                                go.transform.LookAt(myPath6[1]);
                            }

                            // Each spawn activates exactly one pooled object.
                            break;
                        }
                    }

                }


            }


            
        }

        //Checking to see if every count is 0 then it is finished
        isEverythingZero = true;
        for (int i = 0; i < count.Length; i++)
        {
            if (count[i] > 0)
            {
                isEverythingZero = false;// means wave is not finished
            }
        }

        if (isEverythingZero)//Wave can be started
        {
            // While another wave exists, its enemy text, delay and sign boards are shown now,
            // during the gap before it starts. After the last wave, the text and timer are
            // cleared.
            if (myCurrentWave + 1 < elemList.Count)
            {
                myEventManager.myWaveInfoString = elemList[myCurrentWave + 1].Attributes["myEnemyText"].Value;
                myEventManager.timeleftForWave = int.Parse(elemList[myCurrentWave + 1].Attributes["delay"].Value);

                //SignBoard
                if (elemList[myCurrentWave + 1].Attributes["sign1ToVisible"].Value == "ground")
                {
                    myGameManager.myPath1Sign.SetActive(true);
                    myGameManager.myPath1Sign.GetComponent<myPathBtnScript>().mySkull.SetActive(true);
                    myGameManager.myPath1Sign.GetComponent<myPathBtnScript>().myFlyingSkull.SetActive(false);
                }
                else if (elemList[myCurrentWave + 1].Attributes["sign1ToVisible"].Value == "fly")
                {
                    myGameManager.myPath1Sign.SetActive(true);
                    myGameManager.myPath1Sign.GetComponent<myPathBtnScript>().mySkull.SetActive(false);
                    myGameManager.myPath1Sign.GetComponent<myPathBtnScript>().myFlyingSkull.SetActive(true);
                }
                else
                {
                    myGameManager.myPath1Sign.SetActive(false);
                }

                if (elemList[myCurrentWave + 1].Attributes["sign2ToVisible"].Value == "ground")
                {
                    myGameManager.myPath2Sign.SetActive(true);
                    myGameManager.myPath2Sign.GetComponent<myPathBtnScript>().mySkull.SetActive(true);
                    myGameManager.myPath2Sign.GetComponent<myPathBtnScript>().myFlyingSkull.SetActive(false);
                }
                else if (elemList[myCurrentWave + 1].Attributes["sign2ToVisible"].Value == "fly")
                {
                    myGameManager.myPath2Sign.SetActive(true);
                    myGameManager.myPath2Sign.GetComponent<myPathBtnScript>().mySkull.SetActive(false);
                    myGameManager.myPath2Sign.GetComponent<myPathBtnScript>().myFlyingSkull.SetActive(true);
                }
                else
                {
                    myGameManager.myPath2Sign.SetActive(false);
                }

                if (elemList[myCurrentWave + 1].Attributes["sign3ToVisible"].Value == "ground")
                {
                    myGameManager.myPath3Sign.SetActive(true);
                    myGameManager.myPath3Sign.GetComponent<myPathBtnScript>().mySkull.SetActive(true);
                    myGameManager.myPath3Sign.GetComponent<myPathBtnScript>().myFlyingSkull.SetActive(false);
                }
                else if (elemList[myCurrentWave + 1].Attributes["sign3ToVisible"].Value == "fly")
                {
                    myGameManager.myPath3Sign.SetActive(true);
                    myGameManager.myPath3Sign.GetComponent<myPathBtnScript>().mySkull.SetActive(false);
                    myGameManager.myPath3Sign.GetComponent<myPathBtnScript>().myFlyingSkull.SetActive(true);
                }
                else
                {
                    myGameManager.myPath3Sign.SetActive(false);
                }

            }
            else
            {
                myEventManager.myWaveInfoString ="";
                myEventManager.timeleftForWave = 0;
            }
            
            // Returning control to Update lets it advance myCurrentWave and start the next
            // countdown.
            isWaveRunning = false;//Make it false when this is finish means until all enemy is spawned(count[i]>0)

        }
    }

    //This calls createWave
    void startWaitForNewWave()
    {
        // The wait is counted in Update frames, not seconds, and createWave runs on the first call
        // that brings it to zero or below.
        myWaveWaitTime--;
        GameObject[] myenemies = GameObject.FindGameObjectsWithTag("enemy");

        if (myWaveWaitTime <= 0)
        {
            createWave();
        }
    }

    /// <summary>
    /// On the first running frame both flags are false and myWaveWaitTime is 0, so the first wave
    /// is created at once; the delay read in Start only sets the event manager's timer. After each
    /// wave finishes spawning, myCurrentWave is raised once. If it is still in range, that wave's
    /// delay is loaded and counted down. If not, the level-completion branch runs.
    /// </summary>
    private void Update()
    {
        if (Time.timeScale != 0 && isGameStarted)
        {
            if (isWaveRunning)
            {
                myWave();
            }
            else
            {
                if (isNewWaveStarted)
                {
                    myCurrentWave += 1;
                    // The wave label is updated only while a next wave exists, so after the last
                    // wave it keeps showing, for example, "5/5".
                    if (myCurrentWave + 1 <= myWaveCount)
                    {
                        myEventManager.myWaveText.text = "Wave : " + (myCurrentWave + 1) + "/" + myWaveCount;
                    }
                }
                
                if (myCurrentWave < myWaveCount && isNewWaveStarted)
                {
                    myWaveWaitTime = int.Parse(elemList[myCurrentWave].Attributes["delay"].Value); //Delay
                    isNewWaveStarted = false;
                    startWaitForNewWave();
                }
                else if (myCurrentWave < myWaveCount && !isNewWaveStarted)
                {
                    startWaitForNewWave();
                }
                //Level Completed if WaveCount is More than wave available and everything is zero u.i count is 0

                //Level completed//Gameover//Time to calculate stars here

                else if (myGameManager.myEnemies.Count == 0 && !myEventManager.myLevelCompletedPanel.activeSelf && !myEventManager.myGameOverpanel.activeSelf)
                {
                    // The countdown is never reset, so the 50 frames need not be in a row.
                    gamewinCountDown--;
                     if(gamewinCountDown<=0)
                    {
                        myAdManager.showBannerAd();
                        myAdManager.showInterstitialAd();

                        
                        mySoundManager.PlaySoundmyGameWin();
                        myEventManager.myLevelCompletedPanel.SetActive(true);
                        //Stars
                        string currentdifflvl = PlayerPrefs.GetString("difficultyLevel");
                        
                        // A max life of 20 marks campaign mode, and stars depend on the life left:
                        // 20 or more gives three, 10 or more gives two, anything less gives one.
                        // The stored result under difficulty + "Compaign" + level number is only
                        // raised, never lowered. For example, a stored 3 stays 3 after a two-star
                        // win at 15 life. Each branch adds 200 gems, and earned stars are drawn
                        // white while the rest are black.
                        if (myGameManager.myMaxLife == 20)//myCompaign Mode
                        {
                            if (myGameManager.myLife >= 20)
                            {
                                PlayerPrefs.SetInt(currentdifflvl + "Compaign" + PlayerPrefs.GetInt("myLevelNum"), 3);
                                int gems = PlayerPrefs.GetInt("myAvailableGems");
                                gems = gems + 200;
                                PlayerPrefs.SetInt("myAvailableGems", gems);
                                PlayerPrefs.Save();
                                myEventManager.myStar1.color = new Color(1, 1, 1, 1);
                                myEventManager.myStar2.color = new Color(1, 1, 1, 1);
                                myEventManager.myStar3.color = new Color(1, 1, 1, 1);
                            }
                            else if (myGameManager.myLife >= 10)
                            {
                                if (PlayerPrefs.GetInt(currentdifflvl + "Compaign" + PlayerPrefs.GetInt("myLevelNum")) <= 2)
                                {
                                    PlayerPrefs.SetInt(currentdifflvl + "Compaign" + PlayerPrefs.GetInt("myLevelNum"), 2);
                                }
                                int gems = PlayerPrefs.GetInt("myAvailableGems");
                                gems = gems + 200;
                                PlayerPrefs.SetInt("myAvailableGems", gems);
                                PlayerPrefs.Save();
                                myEventManager.myStar1.color = new Color(1, 1, 1, 1);
                                myEventManager.myStar2.color = new Color(1, 1, 1, 1);
                                myEventManager.myStar3.color = new Color(0, 0, 0, 1);
                            }
                            else
                            {
                                if (PlayerPrefs.GetInt(currentdifflvl + "Compaign" + PlayerPrefs.GetInt("myLevelNum")) <= 1)
                                {
                                    PlayerPrefs.SetInt(currentdifflvl + "Compaign" + PlayerPrefs.GetInt("myLevelNum"), 1);
                                }
                                int gems = PlayerPrefs.GetInt("myAvailableGems");
                                gems = gems + 200;
                                PlayerPrefs.SetInt("myAvailableGems", gems);
                                PlayerPrefs.Save();
                                myEventManager.myStar1.color = new Color(1, 1, 1, 1);
                                myEventManager.myStar2.color = new Color(0, 0, 0, 1);
                                myEventManager.myStar3.color = new Color(0, 0, 0, 1);
                            }
                        }
                        else  //MyArena Mode
                        {
                            // In the other modes, only the middle star is visible, and 1 is stored
                            // under the difficulty + mode + level-number key.
                            myEventManager.myStar1.color = new Color(0, 0, 0, 0);
                            myEventManager.myStar3.color = new Color(0, 0, 0, 0);
                            myEventManager.myStar2.color = new Color(1, 1, 1, 1);
                            PlayerPrefs.SetInt(currentdifflvl + PlayerPrefs.GetString("mode") + PlayerPrefs.GetInt("myLevelNum"), 1);
                            int gems = PlayerPrefs.GetInt("myAvailableGems");
                            gems = gems + 200;
                            PlayerPrefs.SetInt("myAvailableGems", gems);
                            PlayerPrefs.Save();
                        }
                        //Game completed
                    }
                    
                }
            }
        }
    }
}
