using UnityEngine;

public class zoomCamera : MonoBehaviour {

	private float zoomSpeed = 0.4f;
	private float minZoom;
	private float maxZoom ;
	gameManagerScript myGameManager;

	// Use this for initialization
	void Start () {
		// This is half the screen height in pixels. Heights of 768, 1536 and 2048 map to size 384,
		// and every other height maps to 310.
		float myCurrentSize = Screen.height * 0.5f;
		if(myCurrentSize == 384 || myCurrentSize == 768|| myCurrentSize == 1024)
			myCurrentSize = 384;
		else
			myCurrentSize = 310;
		minZoom = myCurrentSize;
		// maxZoom is the smaller orthographic size (384 × 0.7 = 268.8), so it is the lower bound
		// passed to Clamp.
		maxZoom = myCurrentSize * 0.7f;

	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.touchCount == 2)
		{


			// The lookup is deferred to the first pinch and cached. It needs an object tagged
			// "GameManager".
			if (myGameManager == null) {
				myGameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<gameManagerScript>();
			}
			// Get both touches
			Touch touchZero = Input.GetTouch (0);
			Touch touchOne = Input.GetTouch (1);

			// find the position in the previous frame of each touch
			
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

			// find the magnitude of the vector (distance) between the touches in each frame.

			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

			// find the difference in the distances between each frame  .
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

			// Doing zoom on the basis of the distance in both iteration and zoomspeed.
			Camera.main.orthographicSize += deltaMagnitudeDiff * zoomSpeed;
			Camera.main.orthographicSize = Mathf.Clamp (Camera.main.orthographicSize, maxZoom, minZoom);

			// Get half of the screen size in world space.
			float camHeight=Camera.main.GetComponent<Camera>().orthographicSize;
			float camWidth=camHeight*Screen.width/Screen.height;

			// Pan limits are recomputed to keep the view inside the background. A map 20 wide with
			// camWidth 6 gives x from -4 to 4.
			myGameManager.mapX = myGameManager.bg.GetComponent <SpriteRenderer> ().bounds.size.x;
			myGameManager.mapY = myGameManager.bg.GetComponent <SpriteRenderer> ().bounds.size.y;
			myGameManager.minX=camWidth-(myGameManager.mapX/2);
			myGameManager.maxX=(myGameManager.mapX/2)-camWidth;
			myGameManager.minY=camHeight-(myGameManager.mapY/2.0f);
			myGameManager.maxY=(myGameManager.mapY/2.0f)-camHeight;

		
		}
	
	}
}
