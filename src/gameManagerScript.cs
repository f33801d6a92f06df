/*
 * Runs one level of a tower-defence map: it loads the level background, fits the orthographic
 * camera to the screen, clamps camera drags to the map, keeps enemies depth-sorted and turns each
 * tap into one game action. Each unpaused frame, Update resets clickHandled and LateUpdate reads
 * the tap. A tap is tried in turn as an earthquake spell, a warrior summon or a rally-point move,
 * then as a tap on a tower slot or a built tower; the first handler to claim it sets clickHandled,
 * which blocks the later ones. Panels, prices and the selected tower are shared through the
 * EventManagerScript found in Start. Shake and handleCameraMove share originalCamPos, so a drag
 * during a shake is not undone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class gameManagerScript : MonoBehaviour
{
	/// <summary>
	/// Filled once in Start from the "towerGenerationArea" tag, so areas made later are never
	/// tapped.
	/// </summary>
	public GameObject[] myTowerGenerationArea;
	public GameObject myTowerRangeArea;
	
	/// <summary>
	/// Counts unpaused frames only, to space out depth sorting.
	/// </summary>
	int count;
	public float totalCoinsAvailable;
	public float myLife;
	public float myMaxLife;
	public float myTotalWaves;
	Vector2 myMouseMovementPos;
	bool clickHandled;
	/// <summary>
	/// Destroyed enemies stay in the list until sortGameObjects removes them.
	/// </summary>
	public List<GameObject> myEnemies=new List<GameObject>();
	public float mapX, mapY, minX, maxX, minY, maxY;
	
	Vector3 mouseLastPos;
	bool isCamReadyToMove;
	
	float duration;
	float magnitude;
	
	Vector3 originalCamPos;
	
	public GameObject bg;
	
	EventManagerScript eventManager;
	public List<GameObject> myBullets=new List<GameObject>();
	public bool canSoldierMove;
	public List<GameObject> myTowers=new List<GameObject>();
	public GameObject myEarthQuake;
	public Vector2[] mySummonPoints=new Vector2[8];
	public Vector2[] myFinalPoints=new Vector2[3];
	/// <summary>
	/// Summoned warriors lose health every unpaused frame in Update and are dropped once destroyed.
	/// </summary>
	List<GameObject> myWarriorsWithoutTower=new List<GameObject>();
	List<GameObject> myCracks=new List<GameObject>();
	public GameObject[] myWarriorClone=new GameObject[4];
	
	public GameObject myPath1Sign;
	public GameObject myPath2Sign;
	public GameObject myPath3Sign;
	
	/// <summary>
	/// Shakes the camera around its resting position (a drag moves it). The full magnitude holds for the
	/// first 75% of the duration, then fades linearly to zero. With duration 0.6 and magnitude 4:
	/// at 0.525s (87.5%) damper = 1 - (3.5 - 3) = 0.5, so the offset is at most ±2.
	/// </summary>
	IEnumerator Shake() {
		
		float elapsed = 0.0f;
		
		originalCamPos=Camera.main.transform.position;
		// handleCameraMove stores the shaken position as originalCamPos, so the offset last
		// applied is taken off each frame before the next is added.
		Vector3 offset=Vector3.zero;
		
		while (elapsed < duration) {
			
			originalCamPos=Camera.main.transform.position-offset;
			elapsed += Time.deltaTime;          
			
			float percentComplete = elapsed / duration;         
			float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
			
			// map value to [-1, 1]
			float x = Random.value * 2.0f - 1.0f;
			float y = Random.value * 2.0f - 1.0f;
			x *= magnitude * damper;
			y *= magnitude * damper;
			
			offset=new Vector3(x,y,0);
			Camera.main.transform.position=originalCamPos+offset;
			
			yield return null;
		}
		
		// Takes the last offset off, so the random offsets never build up and a drag is kept.
		Camera.main.transform.position=Camera.main.transform.position-offset;

	}
	
	void Start () 
	{
		Application.targetFrameRate=30;
		// The life set in the Inspector becomes the maximum.
		myMaxLife=myLife;
		count=0;
		duration = 0.6f;
		magnitude = 4f;
		canSoldierMove=false;
		eventManager=GameObject.FindGameObjectWithTag("EventManager").GetComponent<EventManagerScript>();
		// The level prefab path comes from the level name saved in PlayerPrefs, so that key must
		// be set before this scene loads.
		bg=Instantiate(Resources.Load<GameObject>("myFinalLevels/"+PlayerPrefs.GetString("myCurrentLevel")));
		
		// FindGameObjectWithTag only finds active objects, so the signs must start active and are
		// hidden only after they are found.
		myPath1Sign=GameObject.FindGameObjectWithTag("path1Sign");
		myPath2Sign=GameObject.FindGameObjectWithTag("path2Sign");
		myPath3Sign=GameObject.FindGameObjectWithTag("path3Sign");
		myPath1Sign.SetActive(false);
		myPath2Sign.SetActive(false);
		myPath3Sign.SetActive(false);
		
		// The field then holds the scene clone, not the prefab; zero scale keeps it hidden until a
		// tower is tapped.
		myTowerRangeArea=Instantiate(myTowerRangeArea);
		myTowerRangeArea.transform.position=Vector3.zero;
		myTowerRangeArea.transform.localScale=Vector3.zero;
		
		// Half the screen height sets the orthographic size: a 1536-pixel-tall screen gives 768,
		// which becomes 384, and a 720-pixel one gives 360, which becomes 310.
		float screenHeight=Screen.height*0.5f;
		
		if(screenHeight==384 || screenHeight==768 || screenHeight==1024)
		{
			screenHeight=384;
		}
		else
		{
			screenHeight=310;
		}
		
		Camera.main.orthographicSize=screenHeight;
		float height = Camera.main.GetComponent<Camera>().orthographicSize;
		// World half-width from the aspect ratio: a 1024x768 screen gives 384 * 1024 / 768 = 512.
		float width=height *Screen.width/Screen.height;

		mapX=bg.GetComponent<SpriteRenderer>().bounds.size.x;
		mapY=bg.GetComponent<SpriteRenderer>().bounds.size.y;
		
		// Bounds for the camera centre that keep the view inside a background centred on the
		// origin: a map 2048 wide with half-width 512 allows x from -512 to 512.
		minX=width- mapX/2;
		maxX=mapX/2-width;
		
		minY=height - mapY/2;
		maxY=mapY/2 - height;
		
		myTowerGenerationArea=GameObject.FindGameObjectsWithTag("towerGenerationArea");
	}
	
	
	public void shakeTheScreen()
	{	
		StartCoroutine("Shake");
	}
	
	/// <summary>
	/// Sets sprite order from screen height, so lower units draw in front: y = 12.7 gives (int)12.7
	/// * -10 = -120. Flying units sort by their ground point (y minus flyHeight), and each shadow
	/// sits one step behind its character. The loop runs backwards so that RemoveAt does not skip
	/// the next enemy.
	/// </summary>
	void sortGameObjects()
	{
		for(int i=myEnemies.Count-1;i>=0;i--)
		{
			GameObject enemy=myEnemies[i];
			
			if(enemy!=null)
			{
				if(enemy.GetComponent<walkScript>().isFlying)
				{
					int sortOrder=(int)(enemy.transform.position.y-enemy.GetComponent<walkScript>().flyHeight)*-10;
					enemy.GetComponent<walkScript>().myCharacter.GetComponent<SpriteRenderer>().sortingOrder=sortOrder;
					enemy.GetComponent<walkScript>().myShadow.GetComponent<SpriteRenderer>().sortingOrder=sortOrder-1;
				}
				else
				{
					int sortOrder=((int)enemy.transform.position.y)*-10;
					enemy.GetComponent<walkScript>().myCharacter.GetComponent<SpriteRenderer>().sortingOrder=sortOrder;
					enemy.GetComponent<walkScript>().myShadow.GetComponent<SpriteRenderer>().sortingOrder=sortOrder-1;
				}
			}
			
			else
			{
				myEnemies.RemoveAt(i);
			}
		}
	}
	void Update () 
	{
		if(Time.timeScale!=0)
		{
			count++;
			clickHandled=false;
			
			// At the 30 fps set in Start this sorts about six times a second.
			if(count%5==0)
			{
				sortGameObjects();
			}
		}
		
		// This loop sits outside the pause check, so destroyed warriors are pruned while paused.
		// Each tracked summoned warrior loses 0.1 health per unpaused frame, so at 30 fps one
		// starting at 100 lasts about 33 seconds.
		for(int i=myWarriorsWithoutTower.Count-1;i>=0;i--)
		{
			
			GameObject myWarrior=myWarriorsWithoutTower[i];
			
			if(myWarrior!=null)
			{
				if(Time.timeScale!=0)
				{
					myWarrior.GetComponent<warriorScript>().myHealth-=0.1f;
				}
			}
			
			else
			{
				myWarriorsWithoutTower.RemoveAt(i); // remove warriors that have been destroyed
			}
		}
		
		// Only removes destroyed cracks, so the list holds live ones.
		for(int i=myCracks.Count-1;i>=0;i--)
		{
			GameObject myCrack=myCracks[i];
			
			if(myCrack!=null)
			{
				continue;
			}
			
			else
			{
				myCracks.RemoveAt(i);
			}
		}
		
	}
	
	/// <summary>
	/// Drags the camera by the pointer's screen movement since the last frame, moving it opposite
	/// to the finger so the map follows the finger. Screen pixels are applied as world units, which
	/// matches one-to-one when the orthographic size is half the screen height. It does nothing
	/// while clickHandled is set, but a release always ends the drag.
	/// </summary>
	void handleCameraMove()
	{
		if(clickHandled==false)
		{
			if(Input.GetMouseButtonDown(0))
			{
				mouseLastPos=Input.mousePosition;
				isCamReadyToMove=true;
			}
			
			else if(Input.GetMouseButton(0) && isCamReadyToMove==true)
			{
				
				Vector3 currMousePos=new Vector3(Input.mousePosition.x,Input.mousePosition.y,Input.mousePosition.z);
				float differenceX=mouseLastPos.x-currMousePos.x;
				float differenceY=mouseLastPos.y-currMousePos.y;
				mouseLastPos=currMousePos;
				Camera.main.transform.position=new Vector3(Camera.main.transform.position.x+differenceX,Camera.main.transform.position.y+differenceY,Camera.main.transform.position.z);
			}
			
			Vector3 pos=Camera.main.transform.position;
			pos.x=Mathf.Clamp(pos.x,minX,maxX);
			pos.y=Mathf.Clamp(pos.y,minY,maxY);
			
			Camera.main.transform.position=pos;
			// Stores the clamped drag position so a running Shake centres on it.
			originalCamPos=Camera.main.transform.position;
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			mouseLastPos=Vector3.zero;
			isCamReadyToMove=false;
		}
	}
	/// <summary>
	/// Input runs here rather than in Update, so clickHandled has already been reset for this
	/// frame.
	/// </summary>
	void LateUpdate () 
	{
		if(Time.timeScale!=0)
		{
			if(Input.GetMouseButtonDown(0))
			{
				Vector2 boxWorldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				
				if(eventManager.canSummonEarthQuake==true)
				{
					// Lets a press in spell mode still start a camera drag.
					handleCameraMove();
					
					// The spell lands only when the collider found at the tap is the background's.
					// A tap elsewhere cancels the spell.
					if(bg.GetComponent<Collider2D>() == Physics2D.OverlapPoint(boxWorldPosition))
					{
						clickHandled=true;
						eventManager.canSummonEarthQuake=false;
						GameObject myCrack=Instantiate(myEarthQuake);
						myCrack.transform.position=boxWorldPosition;
						myCrack.transform.localScale=new Vector2(110,110);
						myCracks.Add(myCrack);
						shakeTheScreen();
						
						// Ground enemies within 150 units of the tap lose 60 health; flying
						// enemies are spared.
						for(int i=myEnemies.Count-1;i>=0;i--)
						{
							GameObject myEnemy=myEnemies[i];
							
							if(myEnemy!=null)
							{
								if(Vector2.Distance(myEnemy.transform.position,boxWorldPosition)<=150)
								{
									if(myEnemy.GetComponent<walkScript>().isFlying==false)
									{
										myEnemy.GetComponent<walkScript>().myHealth-=60;
									}
								}
							}
						}
					}
					
					else
					{
						eventManager.canSummonEarthQuake=false;
						// A tap off the map also resets the button's enabled time.
						eventManager.earthBtnEnabledTime=0;
					}
				}
				
				if(eventManager.canSummonWarrior==true)
				{
					handleCameraMove();
					
					if(bg.GetComponent<Collider2D>() == Physics2D.OverlapPoint(boxWorldPosition))
					{
						clickHandled=true;
						eventManager.canSummonWarrior=false;
						// Eight candidate points 20 units from the tap: four straight and four
						// diagonal.
						float displacement=20;
						mySummonPoints[0]=new Vector2(boxWorldPosition.x + displacement,boxWorldPosition.y);
						mySummonPoints[1]=new Vector2(boxWorldPosition.x - displacement,boxWorldPosition.y);
						mySummonPoints[2]=new Vector2(boxWorldPosition.x,boxWorldPosition.y + displacement);
						mySummonPoints[3]=new Vector2(boxWorldPosition.x,boxWorldPosition.y - displacement);
						mySummonPoints[4]=new Vector2(boxWorldPosition.x + displacement,boxWorldPosition.y + displacement);
						mySummonPoints[5]=new Vector2(boxWorldPosition.x + displacement,boxWorldPosition.y - displacement);
						mySummonPoints[6]=new Vector2(boxWorldPosition.x - displacement,boxWorldPosition.y + displacement);
						mySummonPoints[7]=new Vector2(boxWorldPosition.x - displacement,boxWorldPosition.y - displacement);
						
						// Vector2.zero marks "not found yet", so once a start point is chosen the
						// remaining outer iterations do nothing.
						Vector2 startPoint=Vector2.zero;
		
						myFinalPoints[0]=boxWorldPosition;
						myFinalPoints[1]=Vector2.zero;
						myFinalPoints[2]=Vector2.zero;
						
						for(int i=0;i<mySummonPoints.Length;i++)
						{
							if(startPoint==Vector2.zero)
							{
								// The first candidate on the map becomes the start point, and a
								// new ring of eight is built around it; the first two points of
								// that ring on the map fill myFinalPoints[1] and [2].
								if(bg.GetComponent<Collider2D>() == Physics2D.OverlapPoint(mySummonPoints[i]))
								{
									startPoint=mySummonPoints[i];
									displacement=20;
									boxWorldPosition=startPoint;
									mySummonPoints[0]=new Vector2(boxWorldPosition.x + displacement,boxWorldPosition.y);
									mySummonPoints[1]=new Vector2(boxWorldPosition.x - displacement,boxWorldPosition.y);
									mySummonPoints[2]=new Vector2(boxWorldPosition.x,boxWorldPosition.y + displacement);
									mySummonPoints[3]=new Vector2(boxWorldPosition.x,boxWorldPosition.y - displacement);
									mySummonPoints[4]=new Vector2(boxWorldPosition.x + displacement,boxWorldPosition.y + displacement);
									mySummonPoints[5]=new Vector2(boxWorldPosition.x + displacement,boxWorldPosition.y - displacement);
									mySummonPoints[6]=new Vector2(boxWorldPosition.x - displacement,boxWorldPosition.y + displacement);
									mySummonPoints[7]=new Vector2(boxWorldPosition.x - displacement,boxWorldPosition.y - displacement);
									
									myFinalPoints[0]=boxWorldPosition;
									
									for(int j=0;j<mySummonPoints.Length;j++)
									{
										if(myFinalPoints[1]==Vector2.zero)
										{
											if(bg.GetComponent<Collider2D>() == Physics2D.OverlapPoint(mySummonPoints[j]))
											{
												myFinalPoints[1]=mySummonPoints[j];
											}
										}
										
										else if(myFinalPoints[2]==Vector2.zero)
										{
											if(bg.GetComponent<Collider2D>() == Physics2D.OverlapPoint(mySummonPoints[j]))
											{
												myFinalPoints[2]=mySummonPoints[j];
											}
										}
									}
								}
							}
						}
						
						// Two warriors with 100 health and 10 attack stand at the first two final
						// points.
						GameObject myWarrior1=Instantiate(myWarriorClone[0]);
						myWarrior1.GetComponent<warriorScript>().myHealth=100;
						myWarrior1.GetComponent<warriorScript>().myAttack=10;
						myWarrior1.transform.position=myFinalPoints[0];
						myWarriorsWithoutTower.Add(myWarrior1); //keep track of this soldier to make him disappear if his tower is not found
						
						GameObject myWarrior2=Instantiate(myWarriorClone[1]);
						myWarrior2.GetComponent<warriorScript>().myHealth=100;
						myWarrior2.GetComponent<warriorScript>().myAttack=10;
						myWarrior2.transform.position=myFinalPoints[1];
						myWarriorsWithoutTower.Add(myWarrior2); //keep track of this soldier to make him disappear if his tower is not found
						
					}
					
					else
					{
						eventManager.canSummonWarrior=false;
						eventManager.myWarriorBtnEnabledTime=0;
					}
				}
				
				// Rally mode for the tower saved in mySelectedTower when it was tapped. The click
				// is always claimed, but the summon position only moves when the tap is on the map
				// and within the tower's range at its current level; otherwise the mode stays on.
				if(canSoldierMove==true)
				{
					handleCameraMove();
					clickHandled=true;
					myTowerScript tower=eventManager.mySelectedTower.GetComponent<myTowerScript>();
					
					if(bg.GetComponent<Collider2D>() == Physics2D.OverlapPoint(boxWorldPosition))
					{
						if(Vector2.Distance(tower.myBase.transform.position,boxWorldPosition)<=tower.myRange[tower.myLevel])					
						{
							tower.mySummonPosition=boxWorldPosition;
							
							eventManager.myInfoWindow.SetActive(false);
							eventManager.myTowerUpgradePanel.SetActive(false);
							tower.changeAllWarriorPosition();
							canSoldierMove=false;
						}
					}
					
				}
				
				else
				{
					//tapped somewhere in game
					if(EventSystem.current.IsPointerOverGameObject())
					{
						return;
					}
					
					foreach (Touch touch in Input.touches) {
						if (EventSystem.current.IsPointerOverGameObject(touch.fingerId)) {
							return;
						}
					}
					
					// A tap on open ground closes every panel and destroys eventManager.myTower.
					eventManager.myTowerGenerationArea=null;
					eventManager.myTowerGenerationPanel.SetActive(false);
					eventManager.myInfoWindow.SetActive(false);
					eventManager.myTowerUpgradePanel.SetActive(false);
					Destroy(eventManager.myTower);
					myTowerRangeArea.transform.localScale=Vector3.zero;
				}
				
				// Repeats the UI check for taps that went through the rally branch, which skips
				// the check above.
				if (EventSystem.current.IsPointerOverGameObject()) // if mouse is over UI we dont want anything else to be interactable
				{
					return;
				}
				
				foreach (Touch touch in Input.touches) {
					if (EventSystem.current.IsPointerOverGameObject(touch.fingerId)) 
					{
						return;
					}
				}
				
				
				if(clickHandled==false)
				{
					// for tower generation area 
					
					for(int i=0;i<myTowerGenerationArea.Length;i++)
					{
						// Only visible slots can be tapped; the slot is saved in the event manager
						// so the build panel knows where to build.
						if(myTowerGenerationArea[i].GetComponent<SpriteRenderer>().enabled==true)
						{
							if(myTowerGenerationArea[i].GetComponent<Renderer>().bounds.Contains(boxWorldPosition)) 
							{
								
								clickHandled=true;
								eventManager.lastTowerClicked="none";
								eventManager.myTowerGenerationArea=myTowerGenerationArea[i];
								eventManager.myTowerGenerationPanel.SetActive(true);
							}
						}
					}
					
				}
				
				//for tower info
				
				if(clickHandled==false)
				{
					// Destroyed towers are removed first so the next loop can call GetComponent on
					// every entry.
					for(int i=myTowers.Count-1;i >=0;i--)
					{
						if(myTowers[i]==null)
						{
							myTowers.RemoveAt(i); // clear the disappeared towers from the list
						}
					}

					for(int i=0;i<myTowers.Count;i++)
					{
						if(myTowers[i].GetComponent<PolygonCollider2D>().bounds.Contains(boxWorldPosition))
						{
							myTowerRangeArea.transform.position=myTowers[i].GetComponent<myTowerScript>().myBase.transform.position;
							// The range marker's diameter is twice the range, stretched 20 wider
							// and 40 shorter: range 150 gives a scale of (320, 260).
							float myRange=2*myTowers[i].GetComponent<myTowerScript>().myRange[myTowers[i].GetComponent<myTowerScript>().myLevel];
							myTowerRangeArea.transform.localScale=new Vector2(myRange+20,myRange-40);
							
							eventManager.mySellPrice=0;
							
							// The sell price is 70% of everything paid for levels 0 to myLevel,
							// rounded down: prices 70 and 110 at level 1 give 180 * 0.7 = 126.
							for(int j=0;j<=myTowers[i].GetComponent<myTowerScript>().myLevel;j++)
							{
								eventManager.mySellPrice+=myTowers[i].GetComponent<myTowerScript>().myPrice[j];
							}
							
							eventManager.mySellPrice=eventManager.mySellPrice*0.7f; // 70% of price is returned on sell
							
							eventManager.mySellPrice=Mathf.FloorToInt(eventManager.mySellPrice);
							
							eventManager.mysellBtnText.text="Sell - $ "+eventManager.mySellPrice;
														
							eventManager.myTowerUpgradePanel.SetActive(true);
							eventManager.mySelectedTower=myTowers[i];
							
							if(myTowers[i].GetComponent<myTowerScript>().myName=="Barrack")
							{
								eventManager.myRallyBtn.SetActive(true);
							}
							else
							{
								eventManager.myRallyBtn.SetActive(false);
							}
							
							
							// Below level 3, the upgrade price is the next level's entry in
							// myPrice.
							if(myTowers[i].GetComponent<myTowerScript>().myLevel>=3) // tower has been upgraded upto 3, cant be upgraded anymore
							{
								eventManager.myUpgradeBtn.SetActive(false);
							}
							else
							{
								eventManager.myUpgradePrice=myTowers[i].GetComponent<myTowerScript>().myPrice[myTowers[i].GetComponent<myTowerScript>().myLevel+1];
								eventManager.myUpgradeBtnText.text="Upgrade - $ "+eventManager.myUpgradePrice;
								eventManager.myUpgradeBtn.SetActive(true);
							}
						}
					}
				}
				
			}
			// Runs every unpaused frame so that holding and releasing a drag work without a new
			// press.
			handleCameraMove();
		}
	}
}
