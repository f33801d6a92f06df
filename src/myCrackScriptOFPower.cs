/*
 * Gives the crack sprite a random z rotation, keeps it opaque for its first 50 frames, then lowers
 * alpha by 0.01 per frame and destroys the object once alpha reaches 0.01 or less.
 */
using UnityEngine;

public class myCrackScriptOFPower : MonoBehaviour {

    int visibleTime = 150;
    // Use this for initialization
    void Start () {
        visibleTime = 150;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(-360, 360)));
	}
	
	// Update is called once per frame
	void Update () {
        visibleTime--;
        if(visibleTime < 100)
        {
            if (GetComponent<SpriteRenderer>().color.a > 0.01f)
            {
                GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, GetComponent<SpriteRenderer>().color.a - 0.01f);
            }
            else
            {
                Destroy(gameObject);
            }
        }
	}
}
