/*
 * On a click inside the ground collider, chooses a target for each of three cubes: the click
 * itself plus the first two of eight neighbouring points, offset by displacement, that also fall
 * in that collider. Every frame each cube glides toward its target at 140 units per second.
 * Vector2.zero marks an unfilled slot in myCubePos, so myCubes needs at least three entries and
 * myCubePos at least as many entries as myCubes.
 */
using UnityEngine;

public class detectTouchOnPolyGonCollider2D : MonoBehaviour {

    public GameObject groundPolygon;
    public GameObject[] myCubes;
    public Vector2[] myCubePos = new Vector2[3];
    public float displacement;
    public Vector2[] myOtherPos = new Vector2[8];
    public GameObject mySphere;

    // Use this for initialization
    void Start()
    {
        myCubePos[0] = myCubes[0].transform.position;
        myCubePos[1] = myCubes[1].transform.position;
        myCubePos[2] = myCubes[2].transform.position;
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            print(mousePosition);

            if (groundPolygon == null)
            {
                groundPolygon = GameObject.FindGameObjectWithTag("bg");
            }

            // Proceeds only when the collider that OverlapPoint returns at the click is the
            // ground's own; a click where another collider is found fails this test.
            if (groundPolygon.GetComponent<Collider2D>() == Physics2D.OverlapPoint(mousePosition))
            {
                myCubePos[0] = new Vector2(0, 0);
                myCubePos[1] = new Vector2(0, 0);
                myCubePos[2] = new Vector2(0, 0);

                print("yes");
                myCubePos[0] = mousePosition;

                myOtherPos[0] = new Vector2(mousePosition.x + displacement, mousePosition.y);
                myOtherPos[1] = new Vector2(mousePosition.x - displacement, mousePosition.y);
                myOtherPos[2] = new Vector2(mousePosition.x, mousePosition.y + displacement);
                myOtherPos[3] = new Vector2(mousePosition.x, mousePosition.y - displacement);
                myOtherPos[4] = new Vector2(mousePosition.x + displacement, mousePosition.y + displacement);
                myOtherPos[5] = new Vector2(mousePosition.x + displacement, mousePosition.y - displacement);
                myOtherPos[6] = new Vector2(mousePosition.x - displacement, mousePosition.y + displacement);
                myOtherPos[7] = new Vector2(mousePosition.x - displacement, mousePosition.y - displacement);

                // Walks the neighbours from index 7 down, so diagonals are tried first; e.g. if
                // all eight lie inside the ground, slot 1 gets offset 7 (-d,-d) and slot 2 gets
                // offset 6 (-d,+d), and the rest are ignored.
                for (int i = myOtherPos.Length - 1; i >= 0; i--)
                {
                    if (groundPolygon.GetComponent<Collider2D>() == Physics2D.OverlapPoint(myOtherPos[i]))
                    {
                        if (myCubePos[1] == Vector2.zero)
                        {
                            myCubePos[1] = myOtherPos[i];
                        }
                        else if(myCubePos[2] == Vector2.zero)
                        {
                            myCubePos[2] = myOtherPos[i];
                        }
                    }
                }

                // Slots no neighbour filled are still zero here, so those cubes stack on the click
                // point instead.
                if(myCubePos[1] == Vector2.zero)
                {
                    myCubePos[1] = myCubePos[0];
                }
                if(myCubePos[2] == Vector2.zero)
                {
                    myCubePos[2] = myCubePos[0];
                }

            }


        }

        for(int i = 0; i < myCubes.Length; i++)
        {
            myCubes[i].transform.position = Vector2.MoveTowards(myCubes[i].transform.position, myCubePos[i], 140f * Time.deltaTime);
        }

    }
}
