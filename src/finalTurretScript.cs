/*
 * Runs a turret that picks the in-range enemy closest to the end of its walk path and, while that
 * enemy stays within myRange, each frame plays a squash animation, fires a bullet every
 * myFireSpeedInFrames frames and turns its sprite toward the enemy. Enemies come from the list
 * held by the object tagged GameManager, found once in Start. A target that leaves range or is
 * destroyed is dropped and a new search runs in the same frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class finalTurretScript : MonoBehaviour {

    public GameObject myDirectionObj;
    public GameObject myMovementObj;
    public Sprite[] atLevel1;
    public GameObject myTurret;
    public GameObject myBase;
    private SpriteRenderer myTurretSpriteRenderer;
    public int myCurrentLevel;
    public float myFireSpeedInFrames;
    public GameObject myBullet;
    public float[] myDamageAtLevel;
    private int myFireCount;
    private int myFireAnimCount;
    public float fireAnimSpeed;
    private Vector2 originPos;
    public float myAngle;
    private int myCurrentTrigger;
    public GameObject myTarget;
    private gameManagerScript myGameManager;
    public float myRange;

	// Use this for initialization
	void Start () {
        //---- initial turret level ----
        myCurrentLevel = 0;
        // Never read; taken from the turret before any recoil scaling.
        originPos = myTurret.transform.position;
        myTurretSpriteRenderer = myTurret.GetComponent<SpriteRenderer>();

        myFireCount = 0;
        myFireAnimCount = 0;

        // Start fails unless an object tagged GameManager carrying gameManagerScript exists.
        myGameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<gameManagerScript>();
        //-----
	}

    void setAngle()
    {
        // Atan2 gives degrees from +x, and subtracting 90 measures from straight up,
        // counterclockwise; negatives get 360 added so the result lies in [0, 360). E.g. a target
        // up and to the right at (+3,+3): 45 - 90 = -45, then 315, which lands in the bucket below
        // 326.5 and shows atLevel1[2] unflipped.
        float angle = -90f + Mathf.Atan2((myTarget.transform.position.y - transform.position.y), (myTarget.transform.position.x - transform.position.x)) * Mathf.Rad2Deg;
        if (angle < 0)
        {
            angle = 360f + angle;
        }
        print(angle);
        myAngle = angle;

        //---- for mirroring sprites ----
        if (angle < 11.5f)
        {
            // Buckets are roughly 22.5 degrees wide, each centred on a multiple of 22.5; up to
            // 191.5 they step atLevel1 from 0 to 8 with a 180 degree Y turn, so atLevel1 needs
            // nine sprites.
            myTurretSpriteRenderer.sprite = atLevel1[0];
            myTurret.transform.rotation = Quaternion.Euler(new Vector3(0, 180f, 0));
        }
        else if (angle < 34f)
        {
            myTurretSpriteRenderer.sprite = atLevel1[1];
            myTurret.transform.rotation = Quaternion.Euler(new Vector3(0, 180f, 0));
        }
        else if (angle < 56.5f)
        {
            myTurretSpriteRenderer.sprite = atLevel1[2];
            myTurret.transform.rotation = Quaternion.Euler(new Vector3(0, 180f, 0));
        }
        else if (angle < 79f)
        {
            myTurretSpriteRenderer.sprite = atLevel1[3];
            myTurret.transform.rotation = Quaternion.Euler(new Vector3(0, 180f, 0));
        }
        else if (angle < 101.5f)
        {
            myTurretSpriteRenderer.sprite = atLevel1[4];
            myTurret.transform.rotation = Quaternion.Euler(new Vector3(0, 180f, 0));
        }
        else if (angle < 124f)
        {
            myTurretSpriteRenderer.sprite = atLevel1[5];
            myTurret.transform.rotation = Quaternion.Euler(new Vector3(0, 180f, 0));
        }
        else if (angle < 146.5f)
        {
            myTurretSpriteRenderer.sprite = atLevel1[6];
            myTurret.transform.rotation = Quaternion.Euler(new Vector3(0, 180f, 0));
        }
        else if (angle < 169f)
        {
            myTurretSpriteRenderer.sprite = atLevel1[7];
            myTurret.transform.rotation = Quaternion.Euler(new Vector3(0, 180f, 0));
        }
        else if (angle < 191.5f)
        {
            myTurretSpriteRenderer.sprite = atLevel1[8];
            myTurret.transform.rotation = Quaternion.Euler(new Vector3(0, 180f, 0));
        }

        else if (angle < 214f)
        {
            // Past 191.5 the same sprites run back down from 7 to 0 without the Y turn, so the two
            // sides share frames by mirroring.
            myTurretSpriteRenderer.sprite = atLevel1[7];
            myTurret.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }

        else if (angle < 236.5f)
        {
            myTurretSpriteRenderer.sprite = atLevel1[6];
            myTurret.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }

        else if (angle < 259f)
        {
            myTurretSpriteRenderer.sprite = atLevel1[5];
            myTurret.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }

        else if (angle < 281.5f)
        {
            myTurretSpriteRenderer.sprite = atLevel1[4];
            myTurret.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }

        else if (angle < 304f)
        {
            myTurretSpriteRenderer.sprite = atLevel1[3];
            myTurret.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }

        else if (angle < 326.5f)
        {
            myTurretSpriteRenderer.sprite = atLevel1[2];
            myTurret.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }

        else if (angle < 349f)
        {
            myTurretSpriteRenderer.sprite = atLevel1[1];
            myTurret.transform.rotation = Quaternion.Euler(new Vector3(0,0, 0));
        }

        else
        {
            myTurretSpriteRenderer.sprite = atLevel1[0];
            myTurret.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
        //--------
    }

    void fireAnimation()
    {
        // myAngle is the angle setAngle stored on the previous frame.
        myDirectionObj.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 180 - myAngle));

        // The counter cycles 1 to 7: frames 1 to 3 squash the turret toward (0.97, 0.93), frames 4
        // to 6 ease back toward (1, 1), and frame 7 snaps the scale to (1, 1) and restarts the
        // cycle.
        myFireAnimCount += 1;
        if (myFireAnimCount < 4)
        {
            transform.localScale = Vector2.MoveTowards(transform.localScale, new Vector2(0.97f,0.93f), fireAnimSpeed * Time.deltaTime);
        }
        else
        {
            transform.localScale = Vector2.MoveTowards(transform.localScale, new Vector2(1,1), fireAnimSpeed * Time.deltaTime);
        }

        if(myFireAnimCount >= 7)
        {
            myFireAnimCount = 0;
            transform.localScale = new Vector2(1,1);
        }
    }

    void fireAtTarget()
    {
        // A bullet spawns only when the counter is 0, so one fires on the first in-range frame and
        // then every ceil(myFireSpeedInFrames) frames; e.g. 10 fires on frames 0, 10, 20, and 2.5
        // fires every 3. The counter is not reset on a target change, so a new target may wait for
        // the cycle.
        if(myFireCount == 0)
        {
            GameObject bullet = Instantiate(myBullet);
            bullet.transform.position = myTurret.transform.position;
            // Alpha 0 starts the bullet invisible.
            bullet.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            bullet.GetComponent<myBulletScript>().myTarget = myTarget.transform;
            // myDamageAtLevel needs an entry at myCurrentLevel, which Start sets to 0.
            bullet.GetComponent<myBulletScript>().myDamage = myDamageAtLevel[myCurrentLevel];

        }

        myFireCount += 1;
        if (myFireCount >= myFireSpeedInFrames)
        {
            myFireCount = 0;
        }
    }

    void findNewTarget()
    {
        List<GameObject> enemies = myGameManager.myEnemies;
        float minDistance = 1000000;

        // Skips destroyed or out-of-range entries and keeps the enemy nearest the last point of
        // its walkScript path; the strict comparison keeps the earlier-scanned (higher index)
        // enemy on ties. With no match myTarget is left unchanged, and enemies 1000000 or more
        // from their path end are never picked.
        for (int i = enemies.Count-1; i >= 0; i--)
        {
            GameObject enemy = enemies[i];
            if (enemy != null && Vector2.Distance(enemy.transform.position, transform.position) <= myRange)
            {
                walkScript wScript = enemy.GetComponent<walkScript>();
                if (Vector2.Distance(enemy.transform.position, wScript.myPath[wScript.myPath.Length - 1]) < minDistance)
                {
                    minDistance = Vector2.Distance(enemy.transform.position, wScript.myPath[wScript.myPath.Length - 1]);
                    myTarget = enemy;
                }
            }
        }
    }

	// Update is called once per frame
	void Update () {

        //----- CHECK IF THERE IS TARGET -----
        if (myTarget == null)
        {
            // A target found here is not fired at until the next frame, since firing is only in
            // the else branch.
            findNewTarget();
        }
        //-----
        else
        {
            if(Vector2.Distance(myTarget.transform.position, transform.position) <= myRange)
            {
                fireAnimation();
                fireAtTarget();
                setAngle();
            }
            else
            {
                //----- IF TARGET IS NOT IN RANGE FIND NEW TARGET -----
                myTarget = null;
                // Re-searching at once lets the turret switch targets without an idle frame,
                // though firing still waits a frame.
                findNewTarget();
            }
        }
	}
}
