/*
 * Runs a screen where stars earned in play are spent on upgrades for four tower types. Start adds
 * up earned stars from PlayerPrefs, subtracts the saved used-star count and opens the hammer tab.
 * Each tab handler first resets every tab and panel, then highlights its own tab and sets
 * mySelectedTowerBtnString. That shared string chooses which slot and purchased-message arrays are
 * used, and forms the prefix of each slot's PlayerPrefs flag key. Picking a slot remembers its
 * cost and shows a confirm button; confirming saves the flag and the new used-star total, then
 * refreshes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;



public class starUpgradationEventManagerscript : MonoBehaviour {

	public int myTotalStar;
	public int myUsedStar;
	public Text myTotalStarText;

	public Button myHammerBtn;
	public Button myRadarBtn;
	public Button myTeslaBtn;
	public Button myBarrackBtn;

	public Text myHammerBtnText;
	public Text myRadarBtnText;
	public Text myTeslaBtnText;
	public Text myBarrackBtnText;

	public Sprite activeBtnTexture;
	public Sprite inActiveBtntexture;
	public Sprite activeBtnTexture2;

	public GameObject myHammerPanel;
	public GameObject myRadarPanel;
	public GameObject myTeslaPanel;
	public GameObject myBarrackPanel;

	public GameObject myFinalUpgradeBtn;
	public Text myFinalUpgradeBtnText;
	private string mySelectedTowerBtnString;
	public GameObject[] myHammerPanelBtns;
	public GameObject[] myHammerPanelBtnPurchasedMessage;
	public GameObject[] myRadarPanelBtns;
	public GameObject[] myRadarPanelBtnPurchasedMessage;
	public GameObject[] myTeslaPanelBtns;
	public GameObject[] myTeslaPanelBtnPurchasedMessage;
	public GameObject[] myBarrackPanelBtns;
	public GameObject[] myBarrackPanelBtnPurchasedMessage;
	private int myStarCostFinal;

	void Start () {

		calculateTotalStars ();

		myUsedStar = PlayerPrefs.GetInt ("myUsedStar");


		int availableStars = myTotalStar - myUsedStar;
		myTotalStarText.text = "Available Stars : " + availableStars;
		mySelectedTowerBtnString = "hammerUpgradation";
		changeAllToInActiveBtn ();

		myHammerBtn.GetComponent<Image>().sprite = activeBtnTexture;
		myHammerBtnText.color = new Color(93f/255f,204f/255f,206f/255f);
		myHammerPanel.SetActive (true);


		checkUpgradationStatus ();
	}


	/// <summary>
	/// For each of levels 1 to 5 it reads three keys built from the saved difficulty string:
	/// campaign, golden and platinum stars. A key that was never written reads as 0, so levels not
	/// yet played add nothing. The total is rebuilt from scratch on each call, so earned stars are
	/// never stored as one value.
	/// </summary>
	void calculateTotalStars(){

		myTotalStar = 0;
		string difficulty = PlayerPrefs.GetString ("difficultyLevel");
		for (int i = 1; i <= 5; i++) {


			int compaignStar = PlayerPrefs.GetInt (difficulty+"Compaign" + i);
			int goldenChallangeStar = PlayerPrefs.GetInt (difficulty+"GoldenChallange" + i);
			int platinumChallangeStar = PlayerPrefs.GetInt (difficulty+"PlatinumChallange" + i);
			myTotalStar += compaignStar + goldenChallangeStar + platinumChallangeStar;


		}
	}


	
	/// <summary>
	/// Pressing Escape does the same as the back button.
	/// </summary>
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel("levelSelectScene");
		}
	}

	public void onBackBtnClicked(){
		Application.LoadLevel("levelSelectScene");
	}


	/// <summary>
	/// Also hides the confirm button, so a slot picked on one tab is dropped on a tab switch and
	/// has to be picked again.
	/// </summary>
	void changeAllToInActiveBtn(){

		myHammerBtn.GetComponent<Image>().sprite = inActiveBtntexture;
		myHammerBtnText.color = new Color(226f/255f,222f/255f,35f/255f);

		myRadarBtn.GetComponent<Image>().sprite = inActiveBtntexture;
		myRadarBtnText.color = new Color(226f/255f,222f/255f,35f/255f);

		myTeslaBtn.GetComponent<Image>().sprite = inActiveBtntexture;
		myTeslaBtnText.color = new Color(226f/255f,222f/255f,35f/255f);


		myBarrackBtn.GetComponent<Image>().sprite = inActiveBtntexture;
		myBarrackBtnText.color = new Color(226f/255f,222f/255f,35f/255f);


		myHammerPanel.SetActive (false);
		myRadarPanel.SetActive (false);
		myTeslaPanel.SetActive (false);
		myBarrackPanel.SetActive (false);

		myFinalUpgradeBtn.SetActive (false);




	} 

	public void onBarrackBtnClicked(){

		changeAllToInActiveBtn ();

		myBarrackBtn.GetComponent<Image>().sprite = activeBtnTexture;
		myBarrackBtnText.color = new Color(93f/255f,204f/255f,206f/255f);
		myBarrackPanel.SetActive (true);

		mySelectedTowerBtnString = "barrackUpgradation";
		resetAllSpritesOfInnerPanel ();

		checkUpgradationStatus ();
	}

	public void onTeslaBtnClicked(){
		
		changeAllToInActiveBtn ();

		myTeslaBtn.GetComponent<Image>().sprite = activeBtnTexture;
		myTeslaBtnText.color = new Color(93f/255f,204f/255f,206f/255f);
		myTeslaPanel.SetActive (true);

		mySelectedTowerBtnString = "teslaUpgradation";
		resetAllSpritesOfInnerPanel ();
		checkUpgradationStatus ();
	}	


	public void onRadarBtnClicked(){
		
		changeAllToInActiveBtn ();

		myRadarBtn.GetComponent<Image>().sprite = activeBtnTexture;
		myRadarBtnText.color = new Color(93f/255f,204f/255f,206f/255f);
		myRadarPanel.SetActive (true);

		mySelectedTowerBtnString = "radarUpgradation";
		resetAllSpritesOfInnerPanel ();
		checkUpgradationStatus ();

	}	


	public void onHammerBtnClicked(){

		changeAllToInActiveBtn ();

		myHammerBtn.GetComponent<Image>().sprite = activeBtnTexture;
		myHammerBtnText.color = new Color(93f/255f,204f/255f,206f/255f);
		myHammerPanel.SetActive (true);

		mySelectedTowerBtnString  = "hammerUpgradation";

		resetAllSpritesOfInnerPanel ();

		checkUpgradationStatus ();
	}


	/// <summary>
	/// An unrecognised selection string falls through to the barrack arrays. The loop always reads
	/// five slots, so each button and message array needs at least five entries. A saved flag of 1
	/// disables the slot and shows its purchased message; any other value, including a missing key,
	/// leaves the slot buyable.
	/// </summary>
	void checkUpgradationStatus(){

		GameObject[] innerPanleBtnArray;
		GameObject[] purchasedMessageArray;

		if (mySelectedTowerBtnString == "hammerUpgradation") {
			innerPanleBtnArray = myHammerPanelBtns;
			purchasedMessageArray = myHammerPanelBtnPurchasedMessage;
		} else if (mySelectedTowerBtnString == "radarUpgradation") {
			innerPanleBtnArray = myRadarPanelBtns;
			purchasedMessageArray = myRadarPanelBtnPurchasedMessage;
		} else if (mySelectedTowerBtnString == "teslaUpgradation") {
			innerPanleBtnArray = myTeslaPanelBtns;
			purchasedMessageArray = myTeslaPanelBtnPurchasedMessage;
		} else {
			innerPanleBtnArray = myBarrackPanelBtns;
			purchasedMessageArray = myBarrackPanelBtnPurchasedMessage;
		}



		for (int i = 0; i < 5; i++) {
			int upgradationStatus = PlayerPrefs.GetInt (mySelectedTowerBtnString + i);
			if (upgradationStatus == 1) {
				innerPanleBtnArray[i].GetComponent<Button>().interactable = false;
				purchasedMessageArray [i].SetActive (true);
			} else {
				innerPanleBtnArray[i].GetComponent<Button>().interactable = true;
				purchasedMessageArray [i].SetActive (false);
			}
		}

	}


	/// <summary>
	/// The button arrays of all four tower panels are walked, whichever panel is open.
	/// </summary>
	void resetAllSpritesOfInnerPanel(){

		foreach (GameObject[] innerPanleBtnArray in new GameObject[][] {myHammerPanelBtns, myRadarPanelBtns, myTeslaPanelBtns, myBarrackPanelBtns}) {
			for (int i = 0; i < innerPanleBtnArray.Length; i++) {
				innerPanleBtnArray [i].GetComponent<Image> ().sprite = activeBtnTexture;
			}
		}

	}


	/// <summary>
	/// The slot index is taken as cost minus one, so slot i must cost i+1 stars. For example, cost
	/// 3 on the tesla tab later writes key "teslaUpgradation2". The confirm button stays visible
	/// but is enabled only when enough stars remain: with 10 earned and 8 used, a cost of 3 leaves
	/// it disabled.
	/// </summary>
	public void onPanelUpgradeBtnClicked(int starCost){

		myStarCostFinal = starCost-1;
		myFinalUpgradeBtnText.text = "Upgrade Me For " + starCost + " Star";
		myFinalUpgradeBtn.SetActive (true);
		int availableStars = myTotalStar - myUsedStar;
		if (availableStars >= starCost) {
			myFinalUpgradeBtn.GetComponent<Button> ().interactable = true;
		} else {
			myFinalUpgradeBtn.GetComponent<Button> ().interactable = false;
		}


		// The reset must come before the highlight below. Otherwise the highlight would be
		// overwritten.
		resetAllSpritesOfInnerPanel ();

		// The clicked slot is the object the EventSystem currently has selected, so this handler
		// has to run from that button's click.
		EventSystem.current.currentSelectedGameObject.GetComponent<Image> ().sprite = activeBtnTexture2;



	}


	public void onFinalUpgradeBtnClicked(){

		print ("upgraded for mySelectedTowerBtnString+myStarCostFinal is " + mySelectedTowerBtnString + myStarCostFinal);

		// The key is the tower prefix plus the slot index, the same key checkUpgradationStatus
		// reads.
		PlayerPrefs.SetInt (mySelectedTowerBtnString + myStarCostFinal, 1); 
		// Adding one back to the slot index gives the full cost. With slot index 2, used stars
		// rise by 3.
		myUsedStar = myUsedStar + myStarCostFinal + 1;

		PlayerPrefs.SetInt ("myUsedStar", myUsedStar);
		int availableStars = myTotalStar - myUsedStar;
		myTotalStarText.text = "Available Stars : " +availableStars;
		// The slot is bought, so its confirm button goes until another slot is picked.
		myFinalUpgradeBtn.SetActive (false);
		PlayerPrefs.Save ();
		resetAllSpritesOfInnerPanel ();
		// Refreshing after the save disables the slot just bought and shows its purchased message.
		checkUpgradationStatus ();

	}


	/// <summary>
	/// Returns the view to the hammer tab. It then clears every purchase flag on all four towers
	/// and zeroes the saved used-star count.
	/// </summary>
	public void onResetBtnClicked(){

		changeAllToInActiveBtn ();

		mySelectedTowerBtnString = "hammerUpgradation";
		myHammerBtn.GetComponent<Image>().sprite = activeBtnTexture;
		myHammerBtnText.color = new Color(93f/255f,204f/255f,206f/255f);
		myHammerPanel.SetActive (true);

		mySelectedTowerBtnString  = "hammerUpgradation";

		resetAllSpritesOfInnerPanel ();

		checkUpgradationStatus ();

		// The loop below overwrites the shared selection string to reach each tower's keys, so the
		// hammer selection is kept here and restored at the end.
		string fixTowerString = mySelectedTowerBtnString;

		string[] upgradationArray = new string[] {"hammerUpgradation","radarUpgradation","teslaUpgradation",
													"barrackUpgradation"};

		for (int i2 = 0; i2 < upgradationArray.Length; i2++) {

			mySelectedTowerBtnString = upgradationArray [i2];

			GameObject[] innerPanleBtnArray;
			GameObject[] purchasedMessageArray;

			if (mySelectedTowerBtnString == "hammerUpgradation") {
				innerPanleBtnArray = myHammerPanelBtns;
				purchasedMessageArray = myHammerPanelBtnPurchasedMessage;
			} else if (mySelectedTowerBtnString == "radarUpgradation") {
				innerPanleBtnArray = myRadarPanelBtns;
				purchasedMessageArray = myRadarPanelBtnPurchasedMessage;
			} else if (mySelectedTowerBtnString == "teslaUpgradation") {
				innerPanleBtnArray = myTeslaPanelBtns;
				purchasedMessageArray = myTeslaPanelBtnPurchasedMessage;
			} else {
				innerPanleBtnArray = myBarrackPanelBtns;
				purchasedMessageArray = myBarrackPanelBtnPurchasedMessage;
			}

			for (int i = 0; i < 5; i++) {
				PlayerPrefs.SetInt (mySelectedTowerBtnString + i, 0); 
				innerPanleBtnArray[i].GetComponent<Button>().interactable = true;

				purchasedMessageArray [i].SetActive (false);

				print ("status changed for mySelectedTowerBtnString+myStarCostFinal is " + mySelectedTowerBtnString + i  + " "+ PlayerPrefs.GetInt (mySelectedTowerBtnString + i));
			}

			myUsedStar = 0;


			PlayerPrefs.SetInt ("myUsedStar", 0);
			PlayerPrefs.Save ();

		}

		// With nothing used, the available count shown equals the earned total.
		myTotalStarText.text = "Available Stars : " + myTotalStar;

		mySelectedTowerBtnString = fixTowerString;


	}


}
