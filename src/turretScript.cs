/*
 * Aims a turret sprite at a target by splitting the direction to it into eight 45-degree sectors.
 * Each sector picks a sprite and whether to mirror the object around Y. While a target is set,
 * Update re-aims every frame and nudges the turret child up and down around its start position.
 * When the target is cleared, the turret snaps back to that position.
 */
using UnityEngine;

public class turretScript : MonoBehaviour {
	
	private Animator myAnimator;
	public Transform myTargetPos;
	public float myFireSpeed;
	/// <summary>
	/// Holds the last sector chosen, so the sprite and rotation are set only when the sector
	/// changes, not every frame.
	/// </summary>
	public string myCurrentTrigger;

	public GameObject myBase;
	public GameObject myTurret;

	private Vector2 myTurretOriginPos;
	/// <summary>
	/// Needs at least five sprites. The sectors on the two sides reuse indices 1 to 3, with
	/// mirroring telling them apart.
	/// </summary>
	public Sprite[] atLevel1;

	private int fireAnimTurretCount;

	public GameObject myBullet;

	void Start()
	{
		// The origin is captured once here. Both bob targets and the snap-back in Update are
		// measured from it.
		myTurretOriginPos = myTurret.transform.position;
		fireAnimTurretCount = 0;

	}

	void setAngle()
	{
		// Atan2 measures from the +x axis; subtracting 90 makes 0 mean a target straight above.
		// Negative results get 360 added. Target to the right: 0 becomes -90, then 270, sector
		// "7", sprite 2, not mirrored. Target to the left: 180 becomes 90, sector "3", sprite 2,
		// mirrored. Target below: -90 becomes -180, then 180, sector "5", sprite 4.
		float angleSub = (Mathf.Atan2 (myTargetPos.position.y - transform.position.y, myTargetPos.position.x - transform.position.x) * 180 / Mathf.PI) - 90;
		if (angleSub < 0) {
			angleSub = 360 - (-angleSub);
		}

		if (angleSub > -22.5 && angleSub < 22.5) {
			if (myCurrentTrigger != "1") {
				myCurrentTrigger = "1";
				transform.rotation = Quaternion.Euler (new Vector3(0,0,0)) ; 
				myTurret.GetComponent<SpriteRenderer> ().sprite = atLevel1 [0];
			}
		}

		else if (angleSub < 67.5) {
			if (myCurrentTrigger != "2") {
				myCurrentTrigger = "2";
				myTurret.GetComponent<SpriteRenderer> ().sprite = atLevel1 [1];
				transform.rotation = Quaternion.Euler (new Vector3(0,180,0)) ; 
			}

		}

		else if (angleSub < 112.5) {
			if (myCurrentTrigger != "3") {
				myCurrentTrigger = "3";
				myTurret.GetComponent<SpriteRenderer> ().sprite = atLevel1 [2];
				transform.rotation = Quaternion.Euler (new Vector3(0,180,0)) ; 
			}
		}

		else if (angleSub < 157.5) {
			if (myCurrentTrigger != "4") {
				myCurrentTrigger = "4";
				myTurret.GetComponent<SpriteRenderer> ().sprite = atLevel1 [3];
				transform.rotation = Quaternion.Euler (new Vector3(0,180,0)) ; 
			}
		}

		else if (angleSub < 202.5) {
			if (myCurrentTrigger != "5") {
				myCurrentTrigger = "5"; 
				myTurret.GetComponent<SpriteRenderer> ().sprite = atLevel1 [4];
				transform.rotation = Quaternion.Euler (new Vector3(0,0,0)) ; 
			}
		}

		else if (angleSub < 247.5) {
			if (myCurrentTrigger != "6") {
				myCurrentTrigger = "6";
				myTurret.GetComponent<SpriteRenderer> ().sprite = atLevel1 [3];
				transform.rotation = Quaternion.Euler (new Vector3(0,0,0)) ; 
			}
		}

		else if (angleSub < 292.5) {
			if (myCurrentTrigger != "7") {
				myCurrentTrigger = "7";
				myTurret.GetComponent<SpriteRenderer> ().sprite = atLevel1 [2];
				transform.rotation = Quaternion.Euler (new Vector3(0,0,0)) ; 
			}
		}

		else if (angleSub < 337.5) {
			if (myCurrentTrigger != "9") {
				myCurrentTrigger = "9"; 
				myTurret.GetComponent<SpriteRenderer> ().sprite = atLevel1 [1];
				transform.rotation = Quaternion.Euler (new Vector3(0,0,0)) ; 
			}
		} else {
			if (myCurrentTrigger != "8") {
				myCurrentTrigger = "8"; 
				myTurret.GetComponent<SpriteRenderer> ().sprite = atLevel1 [0];
				transform.rotation = Quaternion.Euler (new Vector3(0,0,0)) ; 
			}
		}


	}
	
	// Update is called once per frame
	void Update () {

		// Unity's overloaded null check also treats a destroyed target as missing, which sends the
		// turret back to its origin.
		if (myTargetPos != null) {

			setAngle ();


			// Frame counter cycling 0..5: three frames pull toward a point far below the origin,
			// three toward one far above, with a small per-frame Lerp factor so each step is
			// slight and the turret stays on its base.
			if (fireAnimTurretCount < 3) {
				// At 60 frames per second the Lerp factor is about 0.0008. Aimed at a point 500
				// units away, that moves the turret roughly 0.4 units per frame.
				myTurret.transform.position = Vector2.Lerp (myTurret.transform.position, new Vector2(myTurretOriginPos.x,myTurretOriginPos.y-500), 0.05f*Time.deltaTime);
			} else {
				myTurret.transform.position = Vector2.Lerp (myTurret.transform.position, new Vector2(myTurretOriginPos.x,myTurretOriginPos.y+500), 0.05f*Time.deltaTime);
			}
				
			print (fireAnimTurretCount);
			fireAnimTurretCount++;
			if (fireAnimTurretCount > 5) {
				fireAnimTurretCount = 0;
			}

		} else {
			myTurret.transform.position = myTurretOriginPos; 
			fireAnimTurretCount = 0;
		}
	}

}
