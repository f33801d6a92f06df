/*
 * Drives a tower info screen. Each tower button swaps in a fresh instance of that tower prefab and
 * fills one row of labels per upgrade level from it. Rows are indexed up to myLevel.Length, so
 * every label, image and sprite array, and the prefab's myTowerScript price, range and attack
 * arrays, need at least that many entries. Start shows the hammer tower first; Escape or the back
 * button loads levelSelectScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class towerEventManager : MonoBehaviour {

	public Image[] myTowerImages;
	public Text[] myLevel;
	public Text[] mySpeed;
	public Text[] myPrice;
	public Text[] myRange;
	public Text[] myAttack;

	public Sprite[] myHammerSprites;
	public Sprite[] myRadarSprites;
	public Sprite[] myTeslaSprites;
	public Sprite[] myBarrackSprites;

	public GameObject myHammerTower;
	public GameObject myRadarTower;
	public GameObject myTeslaTower;
	public GameObject myBarrackTower;

	/// <summary>
	/// Holds the tower instance whose stats are shown; each selection destroys it before creating
	/// the next, so only one stays in the scene.
	/// </summary>
	public GameObject mySelectedTower;
		
	void Start () {

		OnHammerBtnClicked ();
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("levelSelectScene");
		}
	}

	public void OnHammerBtnClicked()
	{
		if (mySelectedTower != null)
			Destroy (mySelectedTower);
		mySelectedTower = Instantiate (myHammerTower);

		// Level labels are 1-based: row 0 shows "Lv : 1".
		for (int i = 0; i < myLevel.Length; i++)
		{
			myLevel [i].text = "Lv : "+ (i + 1);
			myTowerImages [i].sprite = myHammerSprites [i];
			mySpeed [i].text = "Speed : Slowest" ;
			
			myPrice [i].text = "Price : "+ mySelectedTower.GetComponent <myTowerScript>().myPrice [i];
			myRange [i].text = "Range : " + mySelectedTower.GetComponent <myTowerScript>().myRange [i];
			myAttack [i].text = "Max Attack : " + mySelectedTower.GetComponent <myTowerScript>().myAttack [i];
		}
	}

	public void OnRadarBtnClicked()
	{
		if (mySelectedTower != null)
			Destroy (mySelectedTower);
		mySelectedTower = Instantiate (myRadarTower);

		for (int i = 0; i < myLevel.Length; i++)
		{
			myLevel [i].text = "Lv : "+ (i + 1);
			myTowerImages [i].sprite = myRadarSprites [i];
			mySpeed [i].text = "Speed : Fastest" ;

			myPrice [i].text = "Price : "+ mySelectedTower.GetComponent <myTowerScript>().myPrice [i];
			myRange [i].text = "Range : " + mySelectedTower.GetComponent <myTowerScript>().myRange [i];
			myAttack [i].text = "Max Attack : " + mySelectedTower.GetComponent <myTowerScript>().myAttack [i];
		}
	}

	public void OnTeslaBtnClicked()
	{
		if (mySelectedTower != null)
			Destroy (mySelectedTower);
		mySelectedTower = Instantiate (myTeslaTower);

		for (int i = 0; i < myLevel.Length; i++)
		{
			myLevel [i].text = "Lv : "+ (i + 1);
			myTowerImages [i].sprite = myTeslaSprites [i];
			mySpeed [i].text = "Speed : Medium" ;

			myPrice [i].text = "Price : "+ mySelectedTower.GetComponent <myTowerScript>().myPrice [i];
			myRange [i].text = "Range : " + mySelectedTower.GetComponent <myTowerScript>().myRange [i];
			myAttack [i].text = "Max Attack : " + mySelectedTower.GetComponent <myTowerScript>().myAttack [i];
		}
	}

	public void OnBarrackBtnClicked()
	{
		if (mySelectedTower != null)
			Destroy (mySelectedTower);
		mySelectedTower = Instantiate (myBarrackTower);
		// The barrack instance is kept inactive; only its myTowerScript price array is read.
		mySelectedTower.SetActive(false);

		for (int i = 0; i < myLevel.Length; i++)
		{
			myLevel [i].text = "Lv : "+ (i + 1);
			myTowerImages [i].sprite = myBarrackSprites [i];
			mySpeed[i].text = "Warrior : 3" ;

			myPrice [i].text = "Price : "+ mySelectedTower.GetComponent <myTowerScript>().myPrice [i];

			// Warrior stats grow per level. Row 2 gives health 110+2*25 = 160 and attack 10+2*2 =
			// 14. With upgrades 1, 2 and 4 saved as 1, these become 184 and 14*1.3*1.15, about
			// 20.93. Upgrades stack multiplicatively, and a missing PlayerPrefs key reads as 0,
			// leaving the base value.
			float warriorHealth = 110+i*25;
			float warriorAttack = 10 + i*2;
		
			// If warrior health upgradation is done.
			if (PlayerPrefs.GetInt ("barrackUpgradation1") == 1)
				warriorHealth *= 1.15f;

			// If warrior attack is upgraded.
			if (PlayerPrefs.GetInt ("barrackUpgradation2") == 1)
				warriorAttack *= 1.3f;

			// If the second warrior attack upgradation is done.
			if (PlayerPrefs.GetInt ("barrackUpgradation4") == 1)
				warriorAttack *= 1.15f;

			// For barracks the range and attack labels are reused to show warrior attack and
			// health.
			myRange [i].text = "Warrior Attack : " + warriorAttack;
			myAttack [i].text = "Warrior Health : " + warriorHealth;
		}
	}

	public void OnBackBtnClicked()
	{
		Application.LoadLevel("levelSelectScene");
	}
}
