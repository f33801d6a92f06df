/*
 * Lets the player page through a list of monster prefabs, keeping one inactive instance at a time
 * only to read its walkScript values into the overview texts. Start, next and previous each load
 * the prefab named at the current index from Resources, deactivate it and refresh the panel; next
 * and previous first destroy the old instance. Monsters whose name has no nonzero PlayerPrefs
 * entry are shown as locked with question marks. The back button and Escape both load the level
 * select scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class monsterEventManager : MonoBehaviour {

    /// <summary>
    /// Resource paths of the monster prefabs; their order sets the browsing order, and the array
    /// must not be empty because Start loads index 0.
    /// </summary>
    public string[] myMonsters;
    public int myCurrentIndex;
    GameObject mySelectedMonster;
    public GameObject myUnlockCharacterText;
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

    walkScript myGoWalkScript;
    // Use this for initialization
    void Start () {
        myCurrentIndex = 0;
        mySelectedMonster = Instantiate(Resources.Load<GameObject>(myMonsters[myCurrentIndex]));
        // Deactivated so the copy neither shows nor runs its scripts' Update while it only serves
        // as a data source.
        mySelectedMonster.SetActive(false);
        myGoWalkScript = mySelectedMonster.GetComponent<walkScript>();
        showStatistics();
    }

    public void onNextBtnClicked()
    {
        Destroy(mySelectedMonster);
        myCurrentIndex++;
        // Wraps forward: with four monsters, index 3 becomes 4 and then 0.
        if(myCurrentIndex > myMonsters.Length -1)
        {
            myCurrentIndex = 0;
        }
        mySelectedMonster = Instantiate(Resources.Load<GameObject>(myMonsters[myCurrentIndex]));
        mySelectedMonster.SetActive(false);
        myGoWalkScript = mySelectedMonster.GetComponent<walkScript>();
        showStatistics();
    }
    public void onPrevBtnClicked()
    {
        Destroy(mySelectedMonster);
        myCurrentIndex--;
        // Wraps backward: index 0 becomes -1 and then the last index.
        if (myCurrentIndex < 0)
        {
            myCurrentIndex = myMonsters.Length-1;
        }
        mySelectedMonster = Instantiate(Resources.Load<GameObject>(myMonsters[myCurrentIndex]));
        mySelectedMonster.SetActive(false);
        myGoWalkScript = mySelectedMonster.GetComponent<walkScript>();
        showStatistics();
    }
    public void onBackBtnClicked()
    {
        Application.LoadLevel("levelSelectScene");
    }
    void showStatistics()
    {
        // GetInt returns 0 for a missing key, so a monster whose name was never stored counts as
        // locked.
        if(PlayerPrefs.GetInt(myGoWalkScript.myName) == 0)
        {
            myEnemyOverView_Icon.sprite = Resources.Load<Sprite>("myCharacterIcon/"+myGoWalkScript.myName);
            myEnemyOverView_Name.text = "Name : " + myGoWalkScript.myName;
            myEnemyOverView_Health.text = "Health : " + "???" ;
            myEnemyOverView_lifeCost.text = "Life Cost : " + "???";
            myEnemyOverView_speed.text = "Speed : " + "???";
            myEnemyOverView_coins.text = "$ on Death : " + "???";
            myEnemyOverView_type.text = "Type : " + "???";
            myEnemyOverView_Attack.text = "Attack : " + "???";
            myEnemyOverView_Tesla.text = "Tesla Armor : "+"???";
            myEnemyOverView_Radar.text = "Radar Armor : "+"???";
            myEnemyOverView_Hammer.text = "Hammer Armor : "+"???";
            myEnemyOverView_Special.text = "Special Ability : " + "???";
            // The unlock hint is shown only in the locked branch and hidden in the other, so it
            // always matches the current monster.
            myUnlockCharacterText.SetActive(true);
        }
        else
        {
            myUnlockCharacterText.SetActive(false);
            myEnemyOverView_Name.text = "Name : " + myGoWalkScript.myName;
            myEnemyOverView_Health.text = "Health : " + myGoWalkScript.myHealth;
            // The life cost line shows the housing space value.
            myEnemyOverView_lifeCost.text = "Life Cost : " + myGoWalkScript.myHousingSpace;
            myEnemyOverView_speed.text = "Speed : " + myGoWalkScript.mySpeed;
            myEnemyOverView_coins.text = "$ on Death : " + myGoWalkScript.myCoinsToGive;
            string myEnemyType = "Ground";
            // Any monster not flagged as flying is labelled Ground.
            if(myGoWalkScript.isFlying)
            {
                myEnemyType = "Flying";
            }
            myEnemyOverView_type.text = "Type : " + myEnemyType;
            myEnemyOverView_Attack.text = "Attack : " + myGoWalkScript.myAttack;
            string armorForTesla = "None";
            // Armor maps to a label: exactly 0 is None, up to 0.30 low, up to 0.60 Medium, below 1
            // High, and 1 or more immune; e.g. 0.45 gives Medium. Negative values also land on
            // low.
            if(myGoWalkScript.myArmorForTesla == 0)
            {
                armorForTesla = "None";
            }
            else if (myGoWalkScript.myArmorForTesla <= 0.30f)
            {
                armorForTesla = "low";
            } else if (myGoWalkScript.myArmorForTesla <= 0.60f)
            {
                armorForTesla = "Medium";
            } else if (myGoWalkScript.myArmorForTesla < 1f)
            {
                armorForTesla = "High";
            } else
            {
                armorForTesla = "Immune against tesla";
            }
            myEnemyOverView_Tesla.text = "Tesla Armor : " + armorForTesla;

            string armorForRadar = "None";
            // Same thresholds as the tesla armor, applied to the radar value.
            if (myGoWalkScript.myArmorForRadar == 0)
            {
                 armorForRadar = "None";
            }
            else if (myGoWalkScript.myArmorForRadar <= 0.30f)
            {
                armorForRadar = "low";
            }
            else if (myGoWalkScript.myArmorForRadar <= 0.60f)
            {
                armorForRadar = "Medium";
            }
            else if (myGoWalkScript.myArmorForRadar < 1f)
            {
                armorForRadar = "High";
            }
            else
            {
                armorForRadar = "Immune against Radar";
            }
            myEnemyOverView_Radar.text = "Radar Armor : " + armorForRadar;

            string armorForHammer = "None";
            // Same thresholds again for the hammer value.
            if (myGoWalkScript.myArmorForHammer == 0)
            {
                armorForHammer = "None";
            }
            else if (myGoWalkScript.myArmorForHammer <= 0.30f)
            {
                armorForHammer = "low";
            }
            else if (myGoWalkScript.myArmorForHammer <= 0.60f)
            {
                armorForHammer = "Medium";
            }
            else if (myGoWalkScript.myArmorForHammer < 1f)
            {
                armorForHammer = "High";
            }
            else
            {
                armorForHammer = "Immune against Hammer";
            }
            myEnemyOverView_Hammer.text = "Hammer Armor : " + armorForHammer;
            myEnemyOverView_Special.text = "Special Ability : "+myGoWalkScript.specialAbility;
            // The icon path is myCharacterIcon/ followed by the monster name, the same as for
            // locked monsters.
            myEnemyOverView_Icon.sprite = Resources.Load<Sprite>("myCharacterIcon/" + myGoWalkScript.myName);
        }
    }
	// Update is called once per frame
	void Update () {
	    // Escape mirrors the back button.
	    if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("levelSelectScene");
        }
	}
}
