/*
 * Spawns radar particles over time. Start fixes three positions relative to the tower, and Update
 * adds one particle every myGenerationNum frames until maxParticle have been spawned. Each
 * particle gets the shared position and scale arrays.
 */
using UnityEngine;

public class myRadarTowerAnimation : MonoBehaviour {
public GameObject myParticleObj;
int myCount;
int myLimit;
public int maxParticle;
public int myGenerationNum;
public Vector3[] myPosArr;
public Vector2[] myScaleArr;
	
	void Start () {
		myPosArr [0] = new Vector3 (transform.position.x, transform.position.y-9.2f, 1f);
		myPosArr [1] = new Vector3 (transform.position.x, transform.position.y+2.8f, 1f);
		myPosArr [2] = new Vector3 (transform.position.x, transform.position.y+46.8f, 1f);
		
	}
	
	
	void Update () {
		if(myLimit < maxParticle){
		myCount++;
		// With myGenerationNum at 10 and maxParticle at 3, particles spawn on frames 10, 20 and
		// 30, and then spawning stops.
		if (myCount % myGenerationNum == 0) {
			myLimit++;
						GameObject particle = Instantiate (myParticleObj);
		                particle.GetComponent<SpriteRenderer> ().sortingOrder = GetComponent<SpriteRenderer> ().sortingOrder + 1;
						particle.transform.position = myPosArr [0];
						particle.transform.localScale = myScaleArr [0];
		                particle.GetComponent<RadarParticleScript> ().myPosArr = myPosArr;
		                particle.GetComponent<RadarParticleScript> ().myTower = gameObject;
		                particle.GetComponent<RadarParticleScript> ().myScaleArr = myScaleArr;
				}
		    }
	}
}
