/*
 * Runs one tower in a tower-defence scene, with behaviour chosen by comparing myName against
 * "Radar", "Tesla", "Hammer" and "Barrack". Awake turns per-level DPS into per-hit damage and
 * applies purchased upgrades from PlayerPrefs; Start fixes the cooldown length and, for a Barrack,
 * searches the background collider for a rally spot and three warrior points. Each unpaused frame,
 * Update either spawns and places Barrack warriors or runs the attack cycle. The attack cycle
 * counts down a frame cooldown, keeps or drops the current target through isTargetInRange, and
 * calls findTarget when there is none. Arrays named by level are indexed by myLevel, which Awake's
 * fixed indices 0 to 3 expect.
 */
using System.Collections.Generic;
using UnityEngine;

public class myTowerScript : MonoBehaviour
{
    /// <summary>
    /// Build cost per level, indexed by myLevel; Awake may lower every entry for discount upgrades.
    /// </summary>
    public float[] myPrice;
    /// <summary>
    /// Sprite per level, shown by changeMyLevel for every tower except Hammer.
    /// </summary>
    public Sprite[] myLevels;
    public GameObject myTarget;
    /// <summary>
    /// Cached walkScript of myTarget; findTarget always sets it together with myTarget so the
    /// attack branches can read health, armor and visibility without another lookup.
    /// </summary>
    walkScript myTargetenemyScript;
    /// <summary>
    /// Damage per second for each level, the input Awake converts into myAttack.
    /// </summary>
    public float[] myDps;
    /// <summary>
    /// Damage dealt per hit (Radar: per frame) for each level, written in Awake from myDps.
    /// </summary>
    public float[] myAttack;
    public string myName;
    public string myDescription;
    /// <summary>
    /// Attack radius per level, measured from myBase; Hammer also uses it as the scale of its crack
    /// effect.
    /// </summary>
    public float[] myRange;
    public int myLevel = 0;
    /// <summary>
    /// Set in the Inspector as the cooldown length; Start copies it into myMaxFireRate and from
    /// then on it is the remaining-frames counter, where 0 means ready to fire.
    /// </summary>
    public int myFireRateInFrames = 0;
    public int myMaxFireRate = 0;
    /// <summary>
    /// Reference point for range checks and for the Barrack's summon search, used instead of this
    /// object's own transform.
    /// </summary>
    public GameObject myBase;
	public Sprite[] SpritesAtLv1;
	public Sprite[] SpritesAtLv2;
	public Sprite[] SpritesAtLv3;
	public Sprite[] SpritesAtLv4;
	//hammer excusive
	Sprite[] mySelectedSpriteSetForHammer;
	/// <summary>
	/// Crack overlay shown at full opacity when the Hammer strikes and faded out while the cooldown
	/// runs.
	/// </summary>
	public GameObject myCracks;
    //barrack exclusive
    gameManagerScript myGameManager;
    /// <summary>
    /// Cap on living warriors; Update spawns only while myWarriors.Count is below it.
    /// </summary>
    public float maxSummonUnits;
    /// <summary>
    /// Living warriors, in spawn order; destroyed ones are pruned each frame, and
    /// changeAllWarriorPosition maps the first three onto myFinalPoints by index.
    /// </summary>
    public List<GameObject> myWarriors = new List<GameObject>();
    public float unitSummonDuration;
    /// <summary>
    /// Rally spot found on the background; Vector2.zero means not yet found, so the search loops
    /// stop after the first hit.
    /// </summary>
    public Vector2 mySummonPosition = Vector2.zero;
    public GameObject myBg;
    /// <summary>
    /// Scratch ring of eight candidate points (four axis and four diagonal offsets), refilled at
    /// each search step.
    /// </summary>
    public Vector2[] mySummonPoints = new Vector2[8];
    /// <summary>
    /// Slot 0 is the rally spot and slots 1 and 2 are the first two ring points near it that lie on
    /// the background; Vector2.zero marks a slot not yet filled.
    /// </summary>
    public Vector2[] myFinalPoints = new Vector2[3];
    /// <summary>
    /// Percent chance (0 to 100) that a hit ignores armor; Random.Range(0,100) returns 0 to 99, so
    /// 15 gives a 15 in 100 chance.
    /// </summary>
    public int armorIgnoreChance;
    public GameObject myWarriorPrefab;
    public soundManagerScript mySoundManager;
    /// <summary>
    /// Runs before Start, so prices and damage are final before any placement or attack reads them.
    /// The two upgrades that multiply attack by 1.10 stack to 1.21, and upgrade 4 overwrites
    /// upgrade 2's chance with 30.
    /// </summary>
    void Awake(){
  		mySoundManager = GameObject.FindGameObjectWithTag("soundManager").GetComponent<soundManagerScript>();
        if(myName == "Radar")
        {
            // Radar deals myAttack on every frame it has a visible target, so dividing by 30
            // spreads the per-second figure over 30 frames; a DPS of 60 gives 2 per frame.
            myAttack[0] = myDps[0] / 30;
            myAttack[1] = myDps[1] / 30;
            myAttack[2] = myDps[2] / 30;
            myAttack[3] = myDps[3] / 30;
            //Upgradations and costs
            if(PlayerPrefs.GetInt("radarUpgradation0") == 1)
            {
                for (int i = 0; i < myPrice.Length; i++)
                {
                    // A 10% discount with no rounding, so a price of 45 becomes 40.5.
                    myPrice[i] = myPrice[i] * 0.9f;
                }
            }
            if(PlayerPrefs.GetInt("radarUpgradation1") == 1)
            {
                for (int i = 0; i < myAttack.Length; i++)
                {
                    myAttack[i] = myAttack[i] * 1.10f;
                }
            }
            if(PlayerPrefs.GetInt("radarUpgradation2") == 1)
            {
                armorIgnoreChance = 15;
            }
            if(PlayerPrefs.GetInt("radarUpgradation3") == 1)
            {
                for (int i = 0; i < myAttack.Length; i++)
                {
                    myAttack[i] = myAttack[i] * 1.10f;
                }
            }
            if(PlayerPrefs.GetInt("radarUpgradation4") == 1)
            {
                armorIgnoreChance = 30;
            } 
        }
        else if(myName == "Tesla")
        {
            // Tesla hits once per cooldown, so one hit carries DPS times the cooldown in frames
            // over 30; DPS 30 with a 15-frame cooldown gives 15 per shot, or 30 over 30 frames.
            myAttack[0] = (myDps[0] * myFireRateInFrames)/30;
            myAttack[1] = (myDps[1] * myFireRateInFrames)/30;
            myAttack[2] = (myDps[2] * myFireRateInFrames)/30;
            myAttack[3] = (myDps[3] * myFireRateInFrames)/30;
            //Upgradations and costs
            if(PlayerPrefs.GetInt("teslaUpgradation0") == 1)
            {
                for (int i = 0; i < myPrice.Length; i++)
                {
                    // Rounded up after the discount: 45 becomes 40.5, then 41.
                    myPrice[i] = Mathf.CeilToInt(myPrice[i] * 0.9f);
                }
            }
            if(PlayerPrefs.GetInt("teslaUpgradation1") == 1)
            {
                for (int i = 0; i < myAttack.Length; i++)
                {
                    myAttack[i] = myAttack[i] * 1.10f;
                }
            }
            if(PlayerPrefs.GetInt("teslaUpgradation2") == 1)
            {
                armorIgnoreChance = 15;
            }
            if(PlayerPrefs.GetInt("teslaUpgradation3") == 1)
            {
                for (int i = 0; i < myAttack.Length; i++)
                {
                    myAttack[i] = myAttack[i] * 1.10f;
                }
            }
            if(PlayerPrefs.GetInt("teslaUpgradation4") == 1)
            {
                armorIgnoreChance = 30;
            } 
        }
        else if(myName == "Hammer")
        {
            // Hammer deals its whole figure per strike, so the value is copied as is.
            myAttack[0] = myDps[0];
            myAttack[1] = myDps[1];
            myAttack[2] = myDps[2];
            myAttack[3] = myDps[3];
            if(PlayerPrefs.GetInt("hammerUpgradation0") == 1)
            {
                for (int i = 0; i < myPrice.Length; i++)
                {
                    myPrice[i] = Mathf.CeilToInt(myPrice[i] * 0.9f);
                }
            }
            if(PlayerPrefs.GetInt("hammerUpgradation1") == 1)
            {
                for (int i = 0; i < myAttack.Length; i++)
                {
                    // Rounded up here but not in upgrade 3 below: 25 becomes 27.5 then 28, and
                    // upgrade 3 then makes it 30.8.
                    myAttack[i] = Mathf.CeilToInt(myAttack[i] * 1.10f);
                }
            }
            if(PlayerPrefs.GetInt("hammerUpgradation2") == 1)
            {
                armorIgnoreChance = 15;
            }
            if(PlayerPrefs.GetInt("hammerUpgradation3") == 1)
            {
                for (int i = 0; i < myAttack.Length; i++)
                {
                    myAttack[i] = myAttack[i] * 1.10f;
                }
            }
            if(PlayerPrefs.GetInt("hammerUpgradation4") == 1)
            {
                armorIgnoreChance = 30;
            } 
        }
        else if(myName == "Barrack")
        {
            
            // Barrack changes only prices here; its other upgrades are read in Update when each
            // warrior spawns.
            if(PlayerPrefs.GetInt("barrackUpgradation0") == 1)
            {
                for (int i = 0; i < myPrice.Length; i++)
                {
                    myPrice[i] = Mathf.CeilToInt(myPrice[i] * 0.9f);
                }
            }
            // Stacks with upgrade 0: 100 becomes 90, then 81.
            if(PlayerPrefs.GetInt("barrackUpgradation3") == 1)
            {
                for (int i = 0; i < myPrice.Length; i++)
                {
                    myPrice[i] = Mathf.CeilToInt(myPrice[i] * 0.9f); 
                }
            }
        }
    }
    
    // Use this for initialization
    void Start ()
    {
        // Finds the rally spot in two rings. The first ring is 100 units around myBase; the first
        // point whose OverlapPoint result is the background's collider becomes mySummonPosition. A
        // 20-unit ring around that spot then supplies the next two such points as myFinalPoints[1]
        // and [2].
        if(myName == "Barrack")
        {
            // changeAllWarriorPosition also reads myBg, so it relies on this line having run.
            myBg = GameObject.FindGameObjectWithTag("bg");
            Vector2 summonPosition = new Vector2(myBase.transform.position.x, myBase.transform.position.y);
            float summonRange = 100;
            mySummonPoints[0] = new Vector2(summonPosition.x+ summonRange, summonPosition.y);
            mySummonPoints[1] = new Vector2(summonPosition.x - summonRange, summonPosition.y);
            mySummonPoints[2] = new Vector2(summonPosition.x , summonPosition.y+ summonRange);
            mySummonPoints[3] = new Vector2(summonPosition.x , summonPosition.y- summonRange);
            mySummonPoints[4] = new Vector2(summonPosition.x + summonRange, summonPosition.y+ summonRange);
            mySummonPoints[5] = new Vector2(summonPosition.x+ summonRange, summonPosition.y - summonRange);
            mySummonPoints[6] = new Vector2(summonPosition.x - summonRange, summonPosition.y + summonRange);
            mySummonPoints[7] = new Vector2(summonPosition.x - summonRange, summonPosition.y - summonRange);
            for(int i = 0; i < mySummonPoints.Length; i++)
            {
                // Once mySummonPosition is set this test fails, so only the first matching point
                // in the 100-unit ring is used and the later outer iterations do nothing.
                if (mySummonPosition == Vector2.zero && myBg.GetComponent<Collider2D>() == Physics2D.OverlapPoint(mySummonPoints[i]))
                {
                    mySummonPosition = mySummonPoints[i];
                    summonRange = 20;
                    summonPosition = new Vector2(mySummonPosition.x, mySummonPosition.y);
                    mySummonPoints[0] = new Vector2(summonPosition.x + summonRange, summonPosition.y);
                    mySummonPoints[1] = new Vector2(summonPosition.x - summonRange, summonPosition.y);
                    mySummonPoints[2] = new Vector2(summonPosition.x, summonPosition.y + summonRange);
                    mySummonPoints[3] = new Vector2(summonPosition.x, summonPosition.y - summonRange);
                    mySummonPoints[4] = new Vector2(summonPosition.x + summonRange, summonPosition.y + summonRange);
                    mySummonPoints[5] = new Vector2(summonPosition.x + summonRange, summonPosition.y - summonRange);
                    mySummonPoints[6] = new Vector2(summonPosition.x - summonRange, summonPosition.y + summonRange);
                    mySummonPoints[7] = new Vector2(summonPosition.x - summonRange, summonPosition.y - summonRange);
                    myFinalPoints[0] = summonPosition;
                    for(int j = 0; j < mySummonPoints.Length; j++)
                    {
                        // A point goes into slot 1 first; later iterations fall through to slot 2,
                        // so the two slots get different ring points. If fewer than two points lie
                        // on the background, the unfilled slots stay zero.
                        if(myFinalPoints[1] == Vector2.zero)
                        {
                            if(myBg.GetComponent<Collider2D>() == Physics2D.OverlapPoint(mySummonPoints[j]))
                            {
                                myFinalPoints[1] = mySummonPoints[j];
                            }
                        }
                        else if(myFinalPoints[2] == Vector2.zero)
                        {
                            if(myBg.GetComponent<Collider2D>() == Physics2D.OverlapPoint(mySummonPoints[j]))
                            {
                                myFinalPoints[2] = mySummonPoints[j];
                            }
                        }
                    }
                }
            }
        }
        // The Inspector value is kept as the cooldown length, and the counter starts at 0 so the
        // tower can fire on its first frame.
        myMaxFireRate = myFireRateInFrames;
        myFireRateInFrames = 0;
        //repositing hammer
        if(myName == "Hammer")
        {
            // Moves the Hammer 2 units right and 12 down, then sorts it by height: a y of 50 gives
            // order -500, so lower sprites draw in front.
            transform.position = new Vector2(transform.position.x + 2 , transform.position.y-12);
            GetComponent<SpriteRenderer>().sortingOrder = (int)transform.position.y * -10;
        }
        
        // Looked up in every tower's Start; findTarget and the Hammer strike read its enemy list,
        // so they need Start to have run.
        myGameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<gameManagerScript>();
	}
    /// <summary>
    /// Repeats the rally search around the current mySummonPosition with a 20-unit ring, in place
    /// of the 100-unit ring around myBase that Start uses. It clears the spot and slots 1 and 2 so
    /// the search can run again, then points the first three warriors' myInitPos at the new slots.
    /// Slot 0 is only overwritten when a ring point lies on the background.
    /// </summary>
    public void changeAllWarriorPosition()
    {
        Vector2 summonPosition = new Vector2(mySummonPosition.x, mySummonPosition.y);
            float summonRange = 20;
            mySummonPoints[0] = new Vector2(summonPosition.x + summonRange, summonPosition.y);
            mySummonPoints[1] = new Vector2(summonPosition.x - summonRange, summonPosition.y);
            mySummonPoints[2] = new Vector2(summonPosition.x, summonPosition.y + summonRange);
            mySummonPoints[3] = new Vector2(summonPosition.x, summonPosition.y - summonRange);
            mySummonPoints[4] = new Vector2(summonPosition.x + summonRange, summonPosition.y + summonRange);
            mySummonPoints[5] = new Vector2(summonPosition.x + summonRange, summonPosition.y - summonRange);
            mySummonPoints[6] = new Vector2(summonPosition.x - summonRange, summonPosition.y + summonRange);
            mySummonPoints[7] = new Vector2(summonPosition.x - summonRange, summonPosition.y - summonRange);
            mySummonPosition = Vector2.zero;
            myFinalPoints[1] = Vector2.zero;
            myFinalPoints[2] = Vector2.zero;
        for(int i = 0; i < mySummonPoints.Length; i++)
            {
                if (mySummonPosition == Vector2.zero && myBg.GetComponent<Collider2D>() == Physics2D.OverlapPoint(mySummonPoints[i]))
                {
                    mySummonPosition = mySummonPoints[i];
                    summonRange = 20;
                    summonPosition = new Vector2(mySummonPosition.x, mySummonPosition.y);
                    mySummonPoints[0] = new Vector2(summonPosition.x + summonRange, summonPosition.y);
                    mySummonPoints[1] = new Vector2(summonPosition.x - summonRange, summonPosition.y);
                    mySummonPoints[2] = new Vector2(summonPosition.x, summonPosition.y + summonRange);
                    mySummonPoints[3] = new Vector2(summonPosition.x, summonPosition.y - summonRange);
                    mySummonPoints[4] = new Vector2(summonPosition.x + summonRange, summonPosition.y + summonRange);
                    mySummonPoints[5] = new Vector2(summonPosition.x + summonRange, summonPosition.y - summonRange);
                    mySummonPoints[6] = new Vector2(summonPosition.x - summonRange, summonPosition.y + summonRange);
                    mySummonPoints[7] = new Vector2(summonPosition.x - summonRange, summonPosition.y - summonRange);
                    myFinalPoints[0] = summonPosition;
                    for(int j = 0; j < mySummonPoints.Length; j++)
                    {
                        if(myFinalPoints[1] == Vector2.zero)
                        {
                            if(myBg.GetComponent<Collider2D>() == Physics2D.OverlapPoint(mySummonPoints[j]))
                            {
                                myFinalPoints[1] = mySummonPoints[j];
                            }
                        }
                        else if(myFinalPoints[2] == Vector2.zero)
                        {
                            if(myBg.GetComponent<Collider2D>() == Physics2D.OverlapPoint(mySummonPoints[j]))
                            {
                                myFinalPoints[2] = mySummonPoints[j];
                            }
                        }
                    }
                }
            }
        if(myWarriors.Count > 0 && myWarriors[0] != null)
        {
            myWarriors[0].GetComponent<warriorScript>().myInitPos = myFinalPoints[0];
        }
        if(myWarriors.Count > 1 && myWarriors[1] != null)
        {
            myWarriors[1].GetComponent<warriorScript>().myInitPos = myFinalPoints[1];
        }
        if(myWarriors.Count > 2 && myWarriors[2] != null)
        {
            myWarriors[2].GetComponent<warriorScript>().myInitPos = myFinalPoints[2];
        }
    }
	/// <summary>
	/// Shows the sprite for myLevel; call it after changing the level. Hammer shows frame 0 of the
	/// chosen set, the same resting frame its strike animation ends on.
	/// </summary>
	public void changeMyLevel()
	{
		if(myName == "Hammer")
		{
			if(myLevel == 0)
			{
				mySelectedSpriteSetForHammer = SpritesAtLv1;
			}
			else if(myLevel == 1)
			{
				mySelectedSpriteSetForHammer = SpritesAtLv2;
			}
			else if(myLevel == 2)
			{
				mySelectedSpriteSetForHammer = SpritesAtLv3;
			}
			else if(myLevel == 3)
			{
				mySelectedSpriteSetForHammer = SpritesAtLv4;
			}
			GetComponent<SpriteRenderer>().sprite = mySelectedSpriteSetForHammer[0];
		}
		else
		{
			GetComponent<SpriteRenderer>().sprite = myLevels[myLevel];
		}
	}
	// Update is called once per frame
	void Update ()
	{
        // A time scale of 0 freezes the whole tower, including cooldowns, spawning and damage.
        if(Time.timeScale != 0)
        {
            if(myName == "Barrack")
            {
                // Walks backwards so RemoveAt does not shift entries not yet checked.
                for(int i = myWarriors.Count - 1;i >= 0; i--)
                {
                    GameObject currentWarrior = myWarriors[i];
                    if(currentWarrior == null)
                    {
                        myWarriors.RemoveAt(i);
                    }
                }
                // Spawn attempts happen on every 30th frame, counted from Time.frameCount rather
                // than from this tower's placement.
                if(Time.frameCount % 30 == 0)
                {
                    if(myWarriors.Count < maxSummonUnits)
                    {
                        mySoundManager.PlaySoundonSoldierAwake();
                        GameObject warrior = Instantiate(myWarriorPrefab);
                        // Base stats grow with level; at level 2 health is 160 and attack 14,
                        // upgrade 1 lifts health to 184, and upgrades 2 and 4 lift attack to 18.2
                        // and then about 20.93.
                        warrior.GetComponent<warriorScript>().myHealth = 110 + (myLevel * 25) ;
                        warrior.GetComponent<warriorScript>().myAttack = 10 + (myLevel * 2);
                        //upgraation
                        if(PlayerPrefs.GetInt("barrackUpgradation1") == 1)
                        {
                            warrior.GetComponent<warriorScript>().myHealth = warrior.GetComponent<warriorScript>().myHealth * 1.15f;
                        }
                        if(PlayerPrefs.GetInt("barrackUpgradation2") == 1)
                        {
                            warrior.GetComponent<warriorScript>().myAttack = warrior.GetComponent<warriorScript>().myAttack * 1.3f;
                        }
                        if(PlayerPrefs.GetInt("barrackUpgradation4") == 1)
                        {
                            warrior.GetComponent<warriorScript>().myAttack = warrior.GetComponent<warriorScript>().myAttack * 1.15f;
                        }
                        int currentPoint = -1;
                        // A point counts as taken if any living warrior's myInitPos equals it. The
                        // loop does not stop at the first free point, so the free point with the
                        // highest index is used.
                        for(int i = 0; i < myFinalPoints.Length; i++)
                        {
                            bool isPointAvailable = true;
                            for(int j = 0;j < myWarriors.Count; j++)
                            {
                                GameObject currentWarrior = myWarriors[j];
                                if(myFinalPoints[i] == currentWarrior.GetComponent<warriorScript>().myInitPos)
                                {
                                    isPointAvailable = false;
                                }
                            }
                            if(isPointAvailable)
                            {
                                currentPoint = i;
                            }
                        }
                        warrior.transform.position = myFinalPoints[currentPoint];
                        myWarriors.Add(warrior);
                    }
                }
            }
            else
            {
                // The counter only counts down while positive; firing sets it back to
                // myMaxFireRate.
                if (myFireRateInFrames > 0)
                {
                myFireRateInFrames -= 1;
                if(myName == "Hammer")
                {
                    // In the last 50 frames of the cooldown the cracks lose 0.03 alpha per frame,
                    // about 34 frames from opaque to clear, and are clamped at 0 once alpha is no
                    // longer above 0.
                    if(myFireRateInFrames < 50)
                    {
                        if(myCracks.GetComponent<SpriteRenderer>().color.a > 0)
                        {
                        myCracks.GetComponent<SpriteRenderer>().color = new Color(1,1,1,myCracks.GetComponent<SpriteRenderer>().color.a - 0.03f);
                        }
                        else
                        {
                            myCracks.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);

                        }
                    }
                    if(myLevel == 0)
					{
						mySelectedSpriteSetForHammer = SpritesAtLv1;
					}
					else if(myLevel == 1)
					{
						mySelectedSpriteSetForHammer = SpritesAtLv2;
					}
					else if(myLevel == 2)
					{
						mySelectedSpriteSetForHammer = SpritesAtLv3;
					}
					else if(myLevel == 3)
					{
						mySelectedSpriteSetForHammer = SpritesAtLv4;
					}
                    // Plays the strike animation backwards over the last frames of the cooldown.
                    // The index is the counter minus 10, clamped at 0, so 20 shows frame 10, 15
                    // shows 5 and 10 or less shows 0. Each Hammer sprite set therefore needs at
                    // least 11 entries.
                    if(myFireRateInFrames <= 20)
                    {
						int spriteIndex = myFireRateInFrames - 10;
						if(spriteIndex < 0)
						{
							spriteIndex = 0;
						}
                        GetComponent<SpriteRenderer>().sprite = mySelectedSpriteSetForHammer[spriteIndex];
                        
                    }
                }
                }
                // A target is kept across frames and is dropped, through isTargetInRange or a
                // visibility check, only when it leaves range or becomes invisible.
                if(myTarget)
                {
                    if (isTargetInRange())
                    {
                        if (myName == "Radar")
                        {
                            // Radar ignores the cooldown and damages on every frame while the
                            // target is visible. Armor is a fraction, so 0.25 armor leaves 75% of
                            // the damage unless the armor-ignore roll succeeds.
                            if (myTargetenemyScript.isCharacterVisible)
                            {
                                if(Random.Range(0,100) < armorIgnoreChance)
                                {
                                    myTargetenemyScript.myHealth -= myAttack[myLevel];
                                }
                                else
                                {
                                    myTargetenemyScript.myHealth -= myAttack[myLevel] * (1 - myTargetenemyScript.myArmorForRadar);
                                }
                                GetComponent<ParticleRenderer>().enabled = true;
                            }
                            else
                            {
                                myTarget = null;
                            }

                        }
                        else if (myName == "Tesla")
                        {
                            if (myTargetenemyScript.isCharacterVisible)
                            {
                                // The beam effect is turned on when a shot fires and off once the
                                // counter drops below myMaxFireRate minus 5, so it shows for about
                                // five frames; a 30-frame cooldown shows it from 30 down to 25.
                                if (myFireRateInFrames == 0)
                                {
                                    mySoundManager.PlaySoundOnTesla();
                                    myFireRateInFrames = myMaxFireRate;
                                    if(Random.Range(0,100) < armorIgnoreChance)
                                    {
                                        myTargetenemyScript.myHealth -= myAttack[myLevel];
                                    }
                                    else
                                    {
                                        myTargetenemyScript.myHealth -= myAttack[myLevel] * (1 - myTargetenemyScript.myArmorForTesla);
                                    }
                                    GetComponent<ParticleRenderer>().enabled = true;
                                }
                        
                                else if (myFireRateInFrames < myMaxFireRate - 5)
                                {
                                    GetComponent<ParticleRenderer>().enabled = false;
                                }
                            }
                            else
                            {
                                myTarget = null;
                            }
                        }
                        else if(myName == "Hammer")
                        {
                            if (myTargetenemyScript.isCharacterVisible)
                            {
                           
                                // The strike is area damage: the target only triggers it, and
                                // every non-flying enemy within range of myBase takes a hit, each
                                // with its own armor-ignore roll.
                                if (myFireRateInFrames == 0)
                                {
							       myFireRateInFrames = myMaxFireRate;
								   myGameManager.shakeTheScreen();
                                   mySoundManager.PlaySoundOnHammerTowerAttack();
                                   myCracks.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
                                   myCracks.transform.rotation = Quaternion.Euler(new Vector3(0,0,Random.Range(-360,360)));
                                   // The crack overlay is scaled to the current range and given a
                                   // random rotation, so each strike looks different.
                                   myCracks.transform.localScale = new Vector3(myRange[myLevel],myRange[myLevel],myRange[myLevel]);
                                    if(myLevel == 0)
                                    {
                                        mySelectedSpriteSetForHammer = SpritesAtLv1;
                                    }
                                    else if(myLevel == 1)
                                    {
                                        mySelectedSpriteSetForHammer = SpritesAtLv2;
                                    }
                                    else if(myLevel == 2)
                                    {
                                        mySelectedSpriteSetForHammer = SpritesAtLv3;
                                    }
                                    else if(myLevel == 3)
                                    {
                                        mySelectedSpriteSetForHammer = SpritesAtLv4;
                                    }
                                    // The strike shows the last sprite of the set, and the
                                    // countdown animation later steps back down to frame 0.
                                    GetComponent<SpriteRenderer>().sprite = mySelectedSpriteSetForHammer[mySelectedSpriteSetForHammer.Length - 1];

							       List<GameObject> myEnemies = myGameManager.myEnemies;
							       for(int i = myEnemies.Count - 1; i >= 0; i--)
       							   {
							   	       GameObject currentEnemy = myEnemies[i];
							   	       // Uses the raw transform position with <=, unlike
							   	       // targeting, which shifts flying enemies by flyHeight;
							   	       // flying enemies are excluded here anyway.
							   	       if(currentEnemy != null && Vector2.Distance(currentEnemy.transform.position , myBase.transform.position) <= myRange[myLevel] && !currentEnemy.GetComponent<walkScript>().isFlying)
                                       {
                                        if(Random.Range(0,100) < armorIgnoreChance)
                                        {
                                            currentEnemy.GetComponent<walkScript>().myHealth -= myAttack[myLevel];
                                        }
                                        else
                                        {
                                           
                                            currentEnemy.GetComponent<walkScript>().myHealth -= myAttack[myLevel]* (1-currentEnemy.GetComponent<walkScript>().myArmorForHammer);
                                        }
                                   	    }
							        }
						        }
                            }
                            else
                            {
                                myTarget = null;
                            }
                        }
                    }
                }
                else if(myName == "Hammer")
                {
                    // Hammer has no beam effect to hide, so it only looks for a target.
                    findTarget();
                } 
                else if (myName == "Barrack"){

                }
                else
                {
			        // With no target the beam effect is hidden before searching, so it goes off on
			        // the frame the target is lost.
			        GetComponent<ParticleRenderer>().enabled = false;
                    findTarget();
                }
            }
            
        }
	}

	/// <summary>
	/// Reports whether the current target is still inside range, and sets myTarget to null when it
	/// is not, so the next frame searches again. Flying enemies are measured at their position
	/// lowered by flyHeight. The test is strictly less than the range, while findTarget accepts a
	/// distance equal to it. myTarget must be non-null on entry.
	/// </summary>
	public bool isTargetInRange()
	{
		walkScript TargetEnemyWalkScript = myTarget.GetComponent<walkScript>();
		Vector2 enemyPosition;
		Vector2 towermyBase = new Vector2(myBase.transform.position.x,myBase.transform.position.y);


		if(TargetEnemyWalkScript.isFlying)
		{
			enemyPosition =  new Vector2(myTarget.transform.position.x, myTarget.transform.position.y - TargetEnemyWalkScript.flyHeight);
		}

		else
		{
			enemyPosition =  new Vector2(myTarget.transform.position.x, myTarget.transform.position.y);
		}
		if(Vector2.Distance(enemyPosition , towermyBase) < myRange[myLevel])
		{
			return true;
		}
		else
		{
            myTarget = null;
			return false;
		}

	}

	/// <summary>
	/// Picks the visible, in-range enemy whose position is nearest, in a straight line, to the last
	/// point of its myPath; Hammer skips flying enemies. If nothing qualifies, myTarget and its
	/// cached script are left as they were. Ties go to the enemy with the higher list index, since
	/// the loop runs backwards and replaces only on a strictly smaller distance.
	/// </summary>
	public void findTarget()
	{
        List<GameObject> myEnemies = myGameManager.myEnemies;
        // Start value larger than any expected distance, so the first qualifying enemy always wins
        // the first comparison.
        float leastDistanceFromEnd = 1000000;
        
        for(int i = myEnemies.Count - 1; i >= 0; i--)
        {
        	GameObject currentEnemy = myEnemies[i];
        	if(currentEnemy != null)
        	{
            	walkScript currentEnemyWalkScript = currentEnemy.GetComponent<walkScript>();
            	if(currentEnemyWalkScript.isCharacterVisible)
            	{
					Vector2 enemyPosition;
                   	Vector2 towermyBase = new Vector2(myBase.transform.position.x,myBase.transform.position.y);


                   	if(currentEnemyWalkScript.isFlying)
                   	{
                        	// Flying enemies are measured at their position lowered by flyHeight,
                        	// the same point isTargetInRange uses.
                        	enemyPosition =  new Vector2(currentEnemy.transform.position.x, currentEnemy.transform.position.y - currentEnemyWalkScript.flyHeight);
                   	}

                   	else
                   	{
                        	enemyPosition =  new Vector2(currentEnemy.transform.position.x, currentEnemy.transform.position.y);
                   	}
                   	if(Vector2.Distance(enemyPosition , towermyBase) <= myRange[myLevel])
                   	{
                        	if(myName == "Hammer" && currentEnemyWalkScript.isFlying)
                        	{
                           	 		continue;
                        	}
                        	if(Vector2.Distance(currentEnemy.transform.position , currentEnemyWalkScript.myPath[currentEnemyWalkScript.myPath.Length - 1]) < leastDistanceFromEnd)
                        	{
                        	myTarget = currentEnemy;
							myTargetenemyScript = currentEnemyWalkScript;
							leastDistanceFromEnd = Vector2.Distance(currentEnemy.transform.position , currentEnemyWalkScript.myPath[currentEnemyWalkScript.myPath.Length - 1]);                             
                        	}
                   	}
                 }
             }
		}

	}
}
