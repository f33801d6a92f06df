/*
 * Makes the sprite rise 0.25 units and lose 0.01 alpha every frame, forcing its colour to white,
 * and destroys it once alpha falls to 0.03 or less.
 */
using UnityEngine;

public class mySpiritScript : MonoBehaviour {
    SpriteRenderer mySpriteRenderer;
	// Use this for initialization
	void Start () {
        mySpriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
        mySpriteRenderer.color = new Color(1, 1, 1, mySpriteRenderer.color.a - 0.01f);
        transform.position = new Vector2(transform.position.x, transform.position.y + 0.25f);
        if (mySpriteRenderer.color.a <= 0.03f)
        {
            Destroy(gameObject);
        }
    }
}
