using UnityEngine;

/// <summary>
/// Flies at its target each frame, deals damage on contact, and pays out the enemy's coins when it
/// dies.
/// </summary>
public class myBulletScript : MonoBehaviour {
public Transform myTarget;
public float mySpeedInSec;
public float myDamage;
float myWidth;
gameManagerScript myGameManager;
walkScript myTargetEnemyScript;
	// Use this for initialization
	void Start () {
		myGameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<gameManagerScript> ();
		if (myTarget != null) {
						myTargetEnemyScript = myTarget.gameObject.GetComponent<walkScript>();
		}
		myWidth = gameObject.GetComponent<Renderer> ().bounds.size.x;
	}
	
	// Update is called once per frame
	void Update () {
		if (myTarget != null) {
			// Alpha rises by 0.1 per frame, so the sprite fades in over about ten frames.
			GetComponent<SpriteRenderer>().color=new Color(1, 1, 1, GetComponent<SpriteRenderer>().color.a + 0.1f);
						transform.position = Vector2.MoveTowards (transform.position, myTarget.position, mySpeedInSec * Time.deltaTime);
						// Contact counts once the gap is under the bullet's own width, so it never
						// has to land exactly on the target.
						if (Vector2.Distance (transform.position, myTarget.position) < myWidth) {
								// Only the hit that takes the enemy to zero pays; an enemy already dead
								// is paid for by the bullet or walkScript that killed it.
								bool wasAlive = myTargetEnemyScript.myHealth > 0;
								myTargetEnemyScript.myHealth -= myDamage;
								if (wasAlive && myTargetEnemyScript.myHealth <= 0) {
										myGameManager.totalCoinsAvailable += myTargetEnemyScript.myCoinsToGive;
										Destroy (myTarget.gameObject);
								}
								Destroy (gameObject);
						}
				} else {
						// A bullet whose target is already gone is removed instead of flying on.
						Destroy (gameObject);
				}
	}
}
