/*
 * Moves this object through the points in myPosArr, scaling it toward the matching myScaleArr
 * entry, and destroys it once myTower is gone.
 */
using UnityEngine;

public class RadarParticleScript : MonoBehaviour {

	public int myTrackNum;
	public Vector3[] myPosArr;
	public Vector2[] myScaleArr;
	public float mySpeed;
	public GameObject myTower;

	// Use this for initialization
	void Start () {
		myTrackNum = 0;
		mySpeed = 11f;
	}
	
	// Update is called once per frame
	void Update () {
		
		transform.position = Vector3.MoveTowards(transform.position, myPosArr[myTrackNum], mySpeed * Time.deltaTime);
		transform.localScale = Vector2.MoveTowards (transform.localScale, myScaleArr [myTrackNum], 251 * Time.deltaTime);

		if (Vector3.Distance (transform.position, myPosArr [myTrackNum]) < 2f) {
			myTrackNum++;
			// Each point reached multiplies speed by 2.8, e.g. 11, 30.8, 86.24; passing the last
			// point restores 11 and snaps position and scale back to entry 0, so myScaleArr must
			// be at least as long as myPosArr.
			mySpeed *= 2.8f;
			if (myTrackNum >= myPosArr.Length) {
				myTrackNum = 0;
				mySpeed = 11f;
				transform.position = myPosArr [0];
				transform.localScale = myScaleArr [0];
			}
		}

		if (myTower == null) {
			Destroy (gameObject);
		}
	}
}
