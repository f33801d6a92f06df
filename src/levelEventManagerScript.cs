/*
 * Runs the level select screen. On start it loads the saved star counts for the chosen difficulty
 * into each level button, locks a button when the one before it has no campaign star, and adds
 * five star icons to each open button. Clicking a level opens a second panel, whose mode buttons
 * save the level and mode to PlayerPrefs and load PlayScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class levelEventManagerScript : MonoBehaviour {

public GameObject myLevelPanel;
public GameObject myFinalPanel;
public GameObject[] myLevelPanelBtns;
public GameObject[] myFinalPanelBtns;
public GameObject myStar;

/// <summary>
/// Set only by onLevelPanelBtnClick. The mode handlers read it, so it is still 0 if they run before
/// any level has been clicked.
/// </summary>
int mySelectedLevel;
string myDifficulty;
public Text myLevelText;

public void reloadLevel(){
	Application.LoadLevel("levelSelectScene");
}


void Start () {
	myLevelPanel.SetActive (true);
	myFinalPanel.SetActive (false);
	myDifficulty = PlayerPrefs.GetString ("difficultyLevel");
	for (int i = 0; i < myLevelPanelBtns.Length; i++) {
		int num = i + 1;
		// Each key joins the difficulty string, the mode name and the 1-based level number, so the
		// third button reads a key ending in "Compaign3". A missing key gives 0.
		int cStar = PlayerPrefs.GetInt (myDifficulty + "Compaign" + num);
		int golStar = PlayerPrefs.GetInt (myDifficulty + "GoldenChallange" + num);
		int platiStar = PlayerPrefs.GetInt (myDifficulty + "PlatinumChallange" + num);
		myLevelPanelBtns[i].GetComponent<myLevelPanelBtnScript>().myCompaignStar=cStar;
		myLevelPanelBtns[i].GetComponent<myLevelPanelBtnScript>().myGoldenChallangeStar=golStar;
		myLevelPanelBtns[i].GetComponent<myLevelPanelBtnScript>().myPlatinumChallangeStar=platiStar;
		myLevelPanelBtns[i].GetComponent<myLevelPanelBtnScript>().myLevelNum=num;


		// The first button is never locked here. A later button becomes non-interactable when the
		// button before it has no campaign star, and nothing here turns it back on.
		if (i > 0) {
			if (myLevelPanelBtns[i-1].GetComponent<myLevelPanelBtnScript>().myCompaignStar<=0) {
				myLevelPanelBtns[i].GetComponent<Button>().interactable=false;
			}
		}
		if (myLevelPanelBtns[i].GetComponent<Button>().interactable) {
			// The first three icons go dark from index cStar on, so a cStar of 2 leaves icons 0
			// and 1 lit. The fourth icon goes dark when the golden count is 0, and the fifth when
			// the platinum count is 0.
			for (int j = 0; j < 5; j++) {
				GameObject go = Instantiate(myStar);
				if(j < 3){
					if(j >= cStar){
							go.GetComponent<Image>().color = Color.black;
					}
				}else if(j == 3){
					if(golStar == 0){
						go.GetComponent<Image>().color = Color.black;
					}
				}else if(j == 4){
					if(platiStar == 0){
						go.GetComponent<Image>().color = Color.black;
					}
				}
				go.transform.parent = myLevelPanelBtns[i].transform;
			}
		}
	}
		
}

void Update(){
	if (Input.GetKeyDown (KeyCode.Escape)) {
		Application.LoadLevel("homePage");
	}
}

public void onLevelPanelBtnClick(){
	myLevelPanel.SetActive (false);
	myFinalPanel.SetActive (true);
	// The clicked button is read from the EventSystem's current selection, so it must carry
	// myLevelPanelBtnScript.
	mySelectedLevel = EventSystem.current.currentSelectedGameObject.GetComponent<myLevelPanelBtnScript> ().myLevelNum;
	myLevelText.text = "LEVEL : "+mySelectedLevel;
	// Entries 1 and 2 open only when the level has a campaign star. Both branches set them because
	// the panel is reused between clicks.
	if (EventSystem.current.currentSelectedGameObject.GetComponent<myLevelPanelBtnScript> ().myCompaignStar <= 0) {
		myFinalPanelBtns[1].GetComponent<Button>().interactable=false;
		myFinalPanelBtns[2].GetComponent<Button>().interactable=false;
	}
	else {
		myFinalPanelBtns[1].GetComponent<Button>().interactable=true;
		myFinalPanelBtns[2].GetComponent<Button>().interactable=true;
	}
}

public void onCloseBtnClicked(){
	myLevelPanel.SetActive (true);
	myFinalPanel.SetActive (false);
    
}

public void onBackBtnClicked(){
	Application.LoadLevel ("homePage");
}

public void onCompaignBtnClicked(){
	// Each mode handler stores the level name, a sub-level from 1 to 3, the level number and the
	// mode, saves them, and then loads PlayScene.
	PlayerPrefs.SetString ("myCurrentLevel", "level" + mySelectedLevel);
	PlayerPrefs.SetString ("mySubLevel", "1");
	PlayerPrefs.SetInt ("myLevelNum", mySelectedLevel);
	PlayerPrefs.SetString ("mode", "Compaign");
	PlayerPrefs.Save();
	Application.LoadLevel ("PlayScene");
}
public void onGoldenChallangeBtnClicked(){
	PlayerPrefs.SetString ("myCurrentLevel", "level" + mySelectedLevel);
	PlayerPrefs.SetString ("mySubLevel", "2");
	PlayerPrefs.SetString ("mode", "GoldenChallange");
	PlayerPrefs.SetInt ("myLevelNum", mySelectedLevel);
	PlayerPrefs.Save();
	Application.LoadLevel ("PlayScene");
}
public void onPlatinumChallangeBtnClicked(){
	PlayerPrefs.SetString ("myCurrentLevel", "level" + mySelectedLevel);
	PlayerPrefs.SetString ("mySubLevel", "3");
	PlayerPrefs.SetInt ("myLevelNum", mySelectedLevel);
	PlayerPrefs.SetString ("mode", "PlatinumChallange");
	PlayerPrefs.Save();
	Application.LoadLevel ("PlayScene");
}

//method for starupgradation
public void onStarUpgradeBtnClicked(){
	Application.LoadLevel ("starUpgradationScene");
}
public void onMonsterCyclopediaClicked(){
	Application.LoadLevel ("MonsterCyclopedia");
}
public void onTowerCyclopediaClicked(){
	Application.LoadLevel ("TowerCyclopedia");
}
public void onShopBtnClicked(){
	Application.LoadLevel ("shopScene");
}
}
