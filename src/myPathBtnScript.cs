/*
 * Pulses the object's scale between the min and max values: each frame it lerps toward the current
 * target and switches target once within 0.05 of it.
 */
using UnityEngine;

public class myPathBtnScript : MonoBehaviour {

    public float myCureentScale;
    public float myMaxScale = 0.8f;
    public float myMinScale = 0.6f;
    public bool canIncrease;
    public GameObject mySkull;
    public GameObject myFlyingSkull;

	// Use this for initialization
	void Start () {
        myCureentScale = myMaxScale;
        canIncrease = false;

    }
    void OnClick()
    {
        
    }
    void OnMouseDown()
    {
        
        
    }
	// Update is called once per frame
	void Update () {
	   if(!canIncrease)
        {
            // A factor of 2 * deltaTime closes a fixed share of the remaining gap each frame, so
            // the change slows near the target; the 0.05 threshold keeps it from stalling there.
            myCureentScale = Mathf.Lerp(myCureentScale, myMinScale ,2*Time.deltaTime);
            if(Mathf.Abs(myCureentScale - myMinScale) < 0.05)
            {
                canIncrease = true;
            }
            transform.localScale = new Vector2(myCureentScale, myCureentScale);
        } 
        else
        {
            myCureentScale = Mathf.Lerp(myCureentScale, myMaxScale, 2*Time.deltaTime);
            if (Mathf.Abs(myCureentScale - myMaxScale) < 0.05)
            {
                canIncrease = false;
            }
            transform.localScale = new Vector2(myCureentScale, myCureentScale);
        }
	}
}
