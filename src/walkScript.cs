/*
 * Drives one enemy along a list of waypoints, turns it to fight a nearby warrior, and removes it
 * when it dies or reaches the end of its path. Awake scales health by difficulty before Start
 * copies it into the maximum, so the health bar's ratio is built on the scaled value. Each
 * unpaused frame, Update picks walking, attacking or idling from myWarrior and health. It stores
 * the choice in myAction and calls setAngle only when the action or target changes, because
 * setAngle fires an Animator trigger on both the character and its shadow. Per-type rules are
 * keyed on myName.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class walkScript : MonoBehaviour {


	public string myName, specialAbility;
	Animator myAnimator;
	public Vector2 myTargetPos;
	public float mySpeed, myRegularWalkSpeed;
	public GameObject myCharacter, myShadow;
	public Vector2[] myPath;
	public int myPathTrackNum;
	public float myHealth;
	/// <summary>
	/// Captured in Start after difficulty scaling; used for the health bar ratio, the Kobold speed
	/// bonus, the Dragonide threshold and the Vampire heal cap.
	/// </summary>
	float myMaxHealth;
	GameObject myHealthBar, myhealthBarBackground;
	public float myCoinsToGive, myArmorForTesla, myArmorForRadar, myArmorForHammer;
	/// <summary>
	/// myAttackDurationInFrames is a per-frame countdown; an attack can land only when it reaches
	/// zero or below.
	/// </summary>
	public float myAttack, myAttackDurationInFrames;
	float myMaxAttackDurationInFrames;
	gameManagerScript myGameManager;
	myXmlParser myXmlParserScript;
	public float distanceToTravel;
	public float flyHeight = 100;
	public float myHeight;
	public GameObject myWarrior;
	/// <summary>
	/// 1 selects the idle triggers, 2 the walk triggers and 3 the attack triggers in setAngle; any
	/// other value changes only the rotation.
	/// </summary>
	int myAction;
	public bool isFlying;
	public float myFightDistance;
	public int myHousingSpace;
	public bool isCharacterVisible;
	public int myDragonideInvisibleTimeRemains;
	public soundManagerScript mySoundManager;

	/// <summary>
	/// Trail of recent positions, newest at index 0, filled only for "WereWolf" and read by
	/// summonWolfs at indices 0 and 6.
	/// </summary>
	public Vector2[] myPathPos = new Vector2[7];
	void Awake()
	{
		// Only health above 480 is scaled: on "easy" 600 becomes 480, on "medium" 540; any other
		// or missing setting leaves it unchanged.
		string myDifficultyLevel = PlayerPrefs.GetString("difficultyLevel");
		if(myDifficultyLevel == "easy")
		{
			if(myHealth > 480)
			{
				myHealth = myHealth * 0.8f;
			}
		}
		else if(myDifficultyLevel == "medium")
		{
			if(myHealth > 480)
			{
				myHealth = myHealth * 0.9f;
			}
		}
	}
	// Use this for initialization
	void Start ()
	{
		mySoundManager = GameObject.FindGameObjectWithTag("soundManager").GetComponent<soundManagerScript>();
		isCharacterVisible = true;
		myDragonideInvisibleTimeRemains = 250;
		myAction = 2;
		// The inspector values are saved as maxima here, so the attack countdown, the speed reset
		// and the health ratio can be restored later.
		myMaxAttackDurationInFrames = myAttackDurationInFrames;
		myRegularWalkSpeed = mySpeed;
		myMaxHealth = myHealth;
		myhealthBarBackground = Instantiate(Resources.Load<GameObject>("healthBarBackground"));
		myHealthBar = Instantiate(Resources.Load<GameObject>("healthBar"));
		// A flyer is raised by flyHeight both in its start position and in its target, and
		// myPathTrackNum must already index a valid waypoint.
		if(isFlying)
		{
			this.transform.position = new Vector2(myPath[myPathTrackNum].x , myPath[myPathTrackNum].y + flyHeight);
			myTargetPos = new Vector2(myPath[myPathTrackNum].x , myPath[myPathTrackNum].y + flyHeight);
		}
		else
		{
			myTargetPos = myPath[myPathTrackNum];
		}

		myHealthBar.transform.position = new Vector2(transform.position.x , transform.position.y + myHeight);
		myhealthBarBackground.transform.position = myHealthBar.transform.position;

		myGameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<gameManagerScript>();
		myXmlParserScript = GameObject.FindGameObjectWithTag("GameManager").GetComponent<myXmlParser>();
	}

	//Function to find and set angle between the two objects.
	void setAngle ()
	{
		// Atan2 yields degrees in (-180, 180]; subtracting 90 makes 0 mean straight up. Examples:
		// a target above gives 0, one to the left gives 90, one below gives 180 and one to the
		// right gives 270 after the wrap below.
		float myAngle = - 90 + Mathf.Atan2 (myTargetPos.y - this.transform.position.y, myTargetPos.x - this.transform.position.x) * Mathf.Rad2Deg;

		// After this the angle lies in [0, 360), so the first test in practice covers [0, 22.5)
		// and angles from 337.5 up fall through to the final else.
		if(myAngle < 0)
		{
			myAngle = 360.0f - (-myAngle);
		}

		if ((myAngle > -22.5) && (myAngle < 22.5))
		{
			transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
			if(myAction == 1)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("idleAt0");
				myShadow.GetComponent<Animator>().SetTrigger("idleAt0");
			}
			else if(myAction == 2)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("walkAt0");
				myShadow.GetComponent<Animator>().SetTrigger("walkAt0");
			}
			else if(myAction == 3)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("attackAt0");
				myShadow.GetComponent<Animator>().SetTrigger("attackAt0");
			}
		}
		else if (myAngle < 67.5)
		{
			if(myAction == 1)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("idleAt45");
				myShadow.GetComponent<Animator>().SetTrigger("idleAt45");
			}
			else if(myAction == 2)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("walkAt45");
				myShadow.GetComponent<Animator>().SetTrigger("walkAt45");
			}
			else if(myAction == 3)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("attackAt45");
				myShadow.GetComponent<Animator>().SetTrigger("attackAt45");
			}
			// Left-facing sectors (45 to 157.5) reuse the 45/90/135 clips mirrored by a 180 degree
			// turn about Y; the right-facing sectors further down use the same clips unmirrored.
			transform.rotation = Quaternion.Euler (new Vector3 (0, 180, 0));
		}
		else if (myAngle < 112.5)
		{
			if(myAction == 1)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("idleAt90");
				myShadow.GetComponent<Animator>().SetTrigger("idleAt90");
			}
			else if(myAction == 2)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("walkAt90");
				myShadow.GetComponent<Animator>().SetTrigger("walkAt90");
			}
			else if(myAction == 3)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("attackAt90");
				myShadow.GetComponent<Animator>().SetTrigger("attackAt90");
			}
			transform.rotation = Quaternion.Euler (new Vector3 (0, 180, 0));
		}
		else if (myAngle < 157.5)
		{
			if(myAction == 1)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("idleAt135");
				myShadow.GetComponent<Animator>().SetTrigger("idleAt135");
			}
			else if(myAction == 2)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("walkAt135");
				myShadow.GetComponent<Animator>().SetTrigger("walkAt135");
			}
			else if(myAction == 3)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("attackAt135");
				myShadow.GetComponent<Animator>().SetTrigger("attackAt135");
			}
			transform.rotation = Quaternion.Euler (new Vector3 (0, 180, 0));
		}
		else if (myAngle < 202.5)
		{
			if(myAction == 1)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("idleAt180");
				myShadow.GetComponent<Animator>().SetTrigger("idleAt180");
			}
			else if(myAction == 2)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("walkAt180");
				myShadow.GetComponent<Animator>().SetTrigger("walkAt180");
			}
			else if(myAction == 3)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("attackAt180");
				myShadow.GetComponent<Animator>().SetTrigger("attackAt180");
			}
			transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
		}
		else if (myAngle < 247.5)
		{
			if(myAction == 1)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("idleAt135");
				myShadow.GetComponent<Animator>().SetTrigger("idleAt135");
			}
			else if(myAction == 2)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("walkAt135");
				myShadow.GetComponent<Animator>().SetTrigger("walkAt135");
			}
			else if(myAction == 3)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("attackAt135");
				myShadow.GetComponent<Animator>().SetTrigger("attackAt135");
			}
			transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
		}
		else if (myAngle < 292.5)
		{
			transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
			if(myAction == 1)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("idleAt90");
				myShadow.GetComponent<Animator>().SetTrigger("idleAt90");
			}
			else if(myAction == 2)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("walkAt90");
				myShadow.GetComponent<Animator>().SetTrigger("walkAt90");
			}
			else if(myAction == 3)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("attackAt90");
				myShadow.GetComponent<Animator>().SetTrigger("attackAt90");
			}
		}
		else if (myAngle < 337.5)
		{
			if(myAction == 1)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("idleAt45");
				myShadow.GetComponent<Animator>().SetTrigger("idleAt45");
			}
			else if(myAction == 2)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("walkAt45");
				myShadow.GetComponent<Animator>().SetTrigger("walkAt45");
			}
			else if(myAction == 3)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("attackAt45");
				myShadow.GetComponent<Animator>().SetTrigger("attackAt45");
			}
			transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
		}
		else
		{
			if(myAction == 1)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("idleAt0");
				myShadow.GetComponent<Animator>().SetTrigger("idleAt0");
			}
			else if(myAction == 2)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("walkAt0");
				myShadow.GetComponent<Animator>().SetTrigger("walkAt0");
			}
			else if(myAction == 3)
			{
				myCharacter.GetComponent<Animator>().SetTrigger("attackAt0");
				myShadow.GetComponent<Animator>().SetTrigger("attackAt0");
			}
			transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
		}
	}

	/// <summary>
	/// Returns whether the enemy is alive and, only when it is, moves the bar 30 units left and
	/// myHeight up and sets its width to the health ratio: 300 of 600 gives a scale of 0.5. The
	/// background is drawn one sorting step below the bar.
	/// </summary>
	bool isHealthGreaterThanZero ()
	{
		if (myHealth > 0)
		{
			myHealthBar.transform.position = new Vector2(transform.position.x - 30 , transform.position.y + myHeight);
			myhealthBarBackground.transform.position = myHealthBar.transform.position;
			myHealthBar.transform.localScale = new Vector2(myHealth / myMaxHealth , 1);
			myHealthBar.GetComponent<SpriteRenderer>().sortingOrder = myCharacter.GetComponent<SpriteRenderer>().sortingOrder;
			myhealthBarBackground.GetComponent<SpriteRenderer>().sortingOrder = myHealthBar.GetComponent<SpriteRenderer>().sortingOrder - 1;
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Requires myWarrior to be set; aims the facing at the warrior's current position.
	/// </summary>
	public void lookAtWarrior ()
	{
		myTargetPos = new  Vector2(myWarrior.transform.position.x , myWarrior.transform.position.y);
		setAngle ();
	}

	/// <summary>
	/// Re-aims at the current waypoint five times, 0.01 seconds apart, so a freshly placed pooled
	/// wolf settles its facing. The waypoint is used without flyHeight.
	/// </summary>
	IEnumerator mySetAngleCoroutine ()
	{
		for(int i = 0 ; i < 5 ; i++)
		{
			myTargetPos = myPath[myPathTrackNum];
			setAngle ();
			yield return new WaitForSeconds(0.01f);
		}
	}

	public void forcedCallSetAngle ()
	{
		// Started by name, so renaming the coroutine requires changing this string.
		StartCoroutine ("mySetAngleCoroutine");
	}

	/// <summary>
	/// Runs two passes, placing wolves at the werewolf's newest trail point (index 0) and its
	/// oldest (index 6). Each pass takes the first pooled "Wolf" that is inactive and parked at x =
	/// -100000. Once activated, that wolf no longer matches, so the second pass finds a different
	/// one. If none matches, that pass places nothing.
	/// </summary>
	public void summonWolfs ()
	{
		for(int i = 0 ; i <= 1 ; i++)
		{
			for(int j = 0 ; j < myXmlParserScript.myGos.Length ; j++)
			{
				if(myXmlParserScript.myGos[j] != null)
				{
					if(myXmlParserScript.myGos[j].transform.position.x == -100000 && myXmlParserScript.myGos[j].activeSelf == false && myXmlParserScript.myGos[j].GetComponent<walkScript>().myName == "Wolf")
					{
						GameObject myReusableEnemy = myXmlParserScript.myGos[j];
						myReusableEnemy.SetActive(true);
						myReusableEnemy.transform.position = myPathPos[i*6];
						myGameManager.myEnemies.Add(myReusableEnemy);
						// The wolf gets a reference to this same path array and the current
						// waypoint index, so it continues the route from where the werewolf fell.
						myReusableEnemy.GetComponent<walkScript>().myPath = this.myPath;
						myReusableEnemy.GetComponent<walkScript>().myPathTrackNum = this.myPathTrackNum;
						myReusableEnemy.GetComponent<walkScript>().forcedCallSetAngle ();
						break;
					}
				}
			}
		}

	}
	// Update is called once per frame
	void Update ()
	{
		// A time scale of zero (paused) skips all movement, attacks and death handling.
		if(Time.timeScale != 0)
		{
			//Kobolds get faster as they lose health
			if (myName == "Kobold")
			{
				// Speed rises by one unit per five health lost: with a regular speed of 20, a
				// maximum of 600 and a health of 400, the speed is 60.
				mySpeed = myRegularWalkSpeed + ((myMaxHealth - myHealth)/5);
			}
			else if (myName == "Dragonide")
			{
				// Below 30% health, a Dragonide is faded and drops its warrior each frame until
				// the countdown from 250 passes below zero, about 251 frames. After that it is
				// shown fully again.
				if (myHealth <= myMaxHealth*0.3f && myDragonideInvisibleTimeRemains >= 0)
				{
					myDragonideInvisibleTimeRemains--;
					if (isCharacterVisible == true)
					{
						myCharacter.GetComponent<SpriteRenderer>().color =  new Color(1, 1, 1, 0.4f);
						isCharacterVisible = false;
					}
					myWarrior = null;
				}
				else
				{
					if (isCharacterVisible == false)
					{
						myCharacter.GetComponent<SpriteRenderer>().color =  new Color(1, 1, 1, 1);
						isCharacterVisible = true;
					}
				}
			}
			//Counting the attack duration in frames
			myAttackDurationInFrames--;
			// Once ready, the countdown alternates between 0 and 1 while no attack fires, so an
			// attack can land within a frame of a warrior coming into range.
			if(myAttackDurationInFrames < 0)
			{
				myAttackDurationInFrames = 1;
			}
			if (isHealthGreaterThanZero ())
			{
				//If there is no warrior present then moving towards its own path
				if (myWarrior == null)
				{
					// The walk state is entered only on a change, which resets speed, re-targets
					// the current waypoint and fires the walk trigger once rather than every
					// frame.
					if(myAction != 2)
					{
						myAction = 2;
						mySpeed = myRegularWalkSpeed;
						if(isFlying)
						{
							myTargetPos = new Vector2(myPath[myPathTrackNum].x , myPath[myPathTrackNum].y + flyHeight);
						}
						else
						{
							myTargetPos = myPath[myPathTrackNum];
						}
						setAngle();
					}
					this.transform.position = Vector2.MoveTowards(transform.position , myTargetPos, mySpeed * Time.deltaTime);
					//Only for werewolf
					if(myName == "WereWolf")
					{
						// Every third frame the trail shifts one slot older and the current
						// position goes into slot 0, so slot 6 holds the position about 18 frames
						// back.
						if(Time.frameCount % 3 == 0)
						{
							for(int i = myPathPos.Length - 1 ; i >= 1 ; i--)
							{
								myPathPos[i] = myPathPos[i-1];
							}
							myPathPos[0] = transform.position;
						}
					}
					//Updating the myTargetPos variable if range is low
					if(Vector2.Distance(transform.position , myTargetPos) < 5)
					{
						myPathTrackNum++;
						if(myPathTrackNum >= myPath.Length)
						{
							// The index is stepped back so it stays valid until the object is
							// destroyed. Reaching the end awards myCoinsToGive and takes
							// myHousingSpace from myLife.
							myPathTrackNum--;
							myGameManager.totalCoinsAvailable += myCoinsToGive;
							myGameManager.myLife -= myHousingSpace;
							Destroy(myHealthBar);
							Destroy(myhealthBarBackground);
							Destroy(this.gameObject);
						}
						else
						{
							if(isFlying)
							{
								myTargetPos = new Vector2(myPath[myPathTrackNum].x , myPath[myPathTrackNum].y + flyHeight);
							}
							else
							{
								myTargetPos = myPath[myPathTrackNum];
							}
							setAngle();
						}
					}
				}
				//Else see if the warrior is within distance
				else
				{
					//If warrior is within fighting distance
					if (Vector2.Distance(transform.position, myWarrior.transform.position) <= (myFightDistance))
					{
						//Initiate fight if attack is ready
						if(myAttackDurationInFrames <= 0)
						{
							myAttackDurationInFrames = myMaxAttackDurationInFrames;
							myAction = 3;
							myWarrior.GetComponent<warriorScript>().myHealth -= myAttack;
							if(myName == "Vampire")
							{
								// The heal is capped at the maximum: 590 of 600 becomes 600, not
								// 610.
								myHealth = Mathf.Clamp(myHealth + 20 , 0 , myMaxHealth);
							}
							setAngle();
						}
					}
					//Else stand idle
					else
					{
						// Out of range, the enemy holds still and fires the idle trigger once on
						// entering that state.
						if (myAction != 1)
						{
							myAction = 1;
							setAngle();
						}
					}
				}
			}
			//Else the health is zero or less
			else
			{
				// Death also awards myCoinsToGive; wolves are summoned before this object is
				// destroyed, while its path and trail are still readable.
				myGameManager.totalCoinsAvailable += myCoinsToGive;
				Destroy(myHealthBar);
				Destroy(myhealthBarBackground);
				if(myName == "WereWolf")
				{
					summonWolfs ();
				}
				mySoundManager.PlaySoundOnDeath();
				Destroy(this.gameObject);
			}
		}
	}
}
