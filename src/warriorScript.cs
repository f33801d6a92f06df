/*
 * Controls a melee unit that guards its starting spot. Each frame it updates its draw order and an
 * attack countdown. It then either walks back to its post and searches the game manager's enemy
 * list, or closes on its current target and strikes it. Facing and animation come from setAngle,
 * which reads myTargetPos and myAction, so both must be set before it is called. At zero health
 * the unit and its health bar are destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class warriorScript : MonoBehaviour
{
	private Animator myAnimator;
	public Vector2 myTargetPos;
	public Vector2 myInitPos;
	public float mySpeed;
	public float myRegularWalkSpeed;
	public GameObject myCharacter;
	public GameObject myShadow;
	public float myHealth;
	public float myMaxHealth;
	private GameObject myHealthBar;
	public float myAttack;
	/// <summary>
	/// The inspector value becomes the cooldown length in Start; after that, this field is the live
	/// frame countdown.
	/// </summary>
	public float myAttackDurationInFrames;
	private float myMaxAttackDurationInFrames;
	public float myRange;
	private GameObject myEnemy;
	private List<GameObject> myEnemies = new List<GameObject>();
	private gameManagerScript myGameManager;
	public float myHeight;
	/// <summary>
	/// Tells setAngle which animation to use: 1 idle, 2 walk, 3 attack. Any other value sets no
	/// trigger.
	/// </summary>
	public int myAction;
	/// <summary>
	/// While set, the next chase zeroes the countdown. The chase clears it, and walking home sets
	/// it again.
	/// </summary>
	private bool isAttackingFirstTime;

	public soundManagerScript mySoundManager;
   	
	/// <summary>
	/// Copies the inspector cooldown into the maximum, starts the countdown at 1 and stores full
	/// health for the bar's scale. The soundManager and GameManager tags must exist in the scene,
	/// or the GetComponent calls throw.
	/// </summary>
	void Start()
	{
		mySoundManager = GameObject.FindGameObjectWithTag ("soundManager").GetComponent<soundManagerScript> ();

		myAction = 1;

		isAttackingFirstTime = true;

		myInitPos = this.transform.position;

		myMaxAttackDurationInFrames = myAttackDurationInFrames;

		myAttackDurationInFrames = 1;

		myRegularWalkSpeed = mySpeed;

		myMaxHealth = myHealth;

		// The health bar is a separate object loaded from Resources, placed 30 units left of the
		// unit and myHeight above it.
		myHealthBar = Instantiate(Resources.Load<GameObject>("healthBar"));

		myHealthBar.transform.position = new Vector2(this.transform.position.x - 30, this.transform.position.y + myHeight);
		

		myGameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<gameManagerScript>();

		setAngle();
	}

	/// <summary>
	/// Picks one of eight 45-degree sectors from the direction to myTargetPos and fires the
	/// matching trigger on both the character and shadow animators. Subtracting 90 makes straight
	/// up 0, and negative results wrap into 0 to 360. A target directly right gives 0, then -90,
	/// then 270, so the 90 clips play unrotated. A target directly left gives 90, so the same clips
	/// play mirrored.
	/// </summary>
	private void setAngle()
	{
		float vAngle = -90 + Mathf.Atan2 (myTargetPos.y - this.transform.position.y,myTargetPos.x - this.transform.position.x) * Mathf.Rad2Deg;
		if(vAngle < 0)
		{
			vAngle = 360 - -vAngle;
		}
		if(vAngle > -22.5 && vAngle < 22.5)
		{
			this.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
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
		else if(vAngle < 67.5)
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
			// The sectors from 22.5 to 157.5 use a 180-degree Y rotation to mirror the same 45, 90
			// and 135 clips that the 202.5 to 337.5 sectors play unrotated.
			this.transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
		}
		else if(vAngle < 112.5)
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
			this.transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
		}
		else if(vAngle < 157.5)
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
			this.transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
		}
		else if(vAngle < 202.5)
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
			this.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0));
		}
		else if(vAngle < 247.5)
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
			this.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0));
		}
		else if(vAngle < 292.5)
		{
			this.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0));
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
		else if(vAngle < 337.5)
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
			this.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0));
		}
		else
		{
			// Angles from 337.5 up to 360 wrap back to the straight-up 0 clips.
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
			this.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0));
		}
	}

	/// <summary>
	/// Besides the check, this keeps the bar following the unit and scales its width to the
	/// remaining fraction: 30 of 100 health gives an X scale of 0.3.
	/// </summary>
	private bool isHealthGreaterThanZero()
	{
		if(myHealth > 0)
		{
			myHealthBar.transform.position = new Vector2(this.transform.position.x - 30, this.transform.position.y + myHeight);
			myHealthBar.transform.localScale = new Vector2(myHealth / myMaxHealth, 1);
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Considers non-null, non-flying, visible enemies within myRange of the post, not of the
	/// unit's current position. From those it picks the one nearest the last point of its own path.
	/// The chosen enemy is stopped, given this unit as its warrior and turned to face it. If none
	/// qualifies, myEnemy stays null and the search repeats next frame.
	/// </summary>
	void findEnemy()
	{
		myEnemies = myGameManager.myEnemies;
		float vClosestDistance = 999999;
		for (int i = myEnemies.Count - 1; i >= 0; i--)
		{
			GameObject vEnemy = myEnemies[i];
			if (vEnemy != null)
			{
			walkScript vWalkScript = vEnemy.GetComponent<walkScript>();
				if (!vWalkScript.isFlying && vWalkScript.isCharacterVisible && Vector2.Distance(vEnemy.transform.position, myInitPos) <= myRange)
				{
					if (Vector2.Distance(vEnemy.transform.position, vWalkScript.myPath[vWalkScript.myPath.Length - 1]) < vClosestDistance)
					{
						vClosestDistance = Vector2.Distance(vEnemy.transform.position, vWalkScript.myPath[vWalkScript.myPath.Length - 1]);
						myEnemy = vEnemy;
					}
				}
			}
		}
		if(myEnemy != null)
		{	
			myEnemy.GetComponent<walkScript>().mySpeed = 0;
            myEnemy.GetComponent<walkScript>().myWarrior = this.gameObject;
			myEnemy.GetComponent<walkScript>().lookAtWarrior();	
		}
		
	}

	/// <summary>
	/// Update calls this only while myEnemy is set. Within the enemy's fight distance it strikes
	/// once the countdown reaches 0; outside that distance it walks straight at the enemy at
	/// mySpeed per second.
	/// </summary>
	void attackEnemy()
	{	
		if(myEnemy.GetComponent<walkScript>().myWarrior == null)
			myEnemy.GetComponent<walkScript>().myWarrior = this.gameObject;

		if(Vector2.Distance(this.transform.position, myEnemy.transform.position) <= myEnemy.GetComponent<walkScript>().myFightDistance)
		{	
			if (myAttackDurationInFrames <= 0)
			{
				// An enemy that has become invisible is dropped instead of hit, so the next Update
				// sends the unit home and searches again.
				if(!myEnemy.GetComponent<walkScript>().isCharacterVisible)
				{
					myEnemy = null;
				}
				else
				{
					myAttackDurationInFrames = myMaxAttackDurationInFrames;
					mySoundManager.PlaySoundOnSoldierFight();
					myEnemy.GetComponent<walkScript>().myHealth -= myAttack;
					myAction = 3;
					setAngle();
				}		
			}
		}
		else
		{
			if(myAction != 2)
			{
				myAction = 2;
				myTargetPos = myEnemy.transform.position;
				setAngle();
			}
			// The first chase after a trip home zeroes the countdown. Later chases in the same
			// engagement keep whatever cooldown is running.
			if(isAttackingFirstTime)
			{
				myAction = 2;
				myTargetPos = myEnemy.transform.position;
				setAngle();
				myAttackDurationInFrames = 0;
				isAttackingFirstTime = false;
			}
			this.transform.position = Vector2.MoveTowards(transform.position, myEnemy.transform.position, mySpeed * Time.deltaTime);
		}
	}
	
	void Update()
	{
		// Nothing moves or counts down while the time scale is 0.
		if(Time.timeScale != 0)
		{
			//SORTING LAYER
			int vSortingLayer = (int)this.transform.position.y * -10;

			// The cast applies to y before the multiply, so y 3.7 gives order -30 and units higher
			// up draw behind. The shadow at -31 stays under its character.
			myCharacter.GetComponent<SpriteRenderer>().sortingOrder = vSortingLayer;
			myShadow.GetComponent<SpriteRenderer>().sortingOrder = vSortingLayer - 1;

			// The countdown loses one per frame and jumps from -1 back to 1. Once it has run out
			// it alternates between 1 and 0, so a strike is possible every second frame. After a
			// strike with a maximum of 30, it takes 30 frames to reach 0 again.
			myAttackDurationInFrames--;

			if (myAttackDurationInFrames < 0)
				myAttackDurationInFrames = 1;

			if (isHealthGreaterThanZero())
			{
				if(myEnemy == null)
				{
					// A unit more than 2 units from its post walks back; within 2 it switches to
					// idle.
					if (Vector2.Distance(this.transform.position, myInitPos) > 2)
					{
						if(myAction != 2)
						{
							myAction = 2;
							myTargetPos = myInitPos;
							setAngle();
						}
						isAttackingFirstTime = true;
						this.transform.position = Vector2.MoveTowards(this.transform.position, myInitPos, mySpeed * Time.deltaTime);
					}
					else
					{
						if(myAction != 1)
						{
							myAction = 1;
							setAngle();
						}
					}
					// The search runs every frame while there is no target, even while the unit is
					// still walking home.
					findEnemy();
				}
				else
				{
					attackEnemy();
				}
			}
			else
			{
				Destroy(myHealthBar);
				Destroy(this.gameObject);
			}
		}
	}
}
