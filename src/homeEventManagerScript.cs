/*
 * Drives the home menu: on start it shows ads and totals each difficulty's saved stars, and in
 * Update it eases the play panel's scale open or shut. Button handlers toggle the music and sound
 * flags, page through tutorial points, open external links and save the chosen difficulty before
 * loading the level-select scene. State is kept in PlayerPrefs keys that other scenes read.
 */
using UnityEngine;
using UnityEngine.UI;

public class homeEventManagerScript : MonoBehaviour {
	public GameObject myPanel;
	/// <summary>
	/// Current panel scale, from 0 (hidden) to 1 (full size), eased by Update.
	/// </summary>
	float myPanelScale;
	bool canShowPanel;
	public GameObject myEasyStar;
	public GameObject myMediumStar;
	public GameObject myHardStar;
	int myTotalStar;
	public GameObject myTutorialpanel;
	public GameObject[] myTutorialPoints;
	int myTutorialNumber;
	public GameObject mySettingPanel;
	public Text myMusicBtnText,mySoundBtnText;
	AdManagerScript myAdManager;
	
	void Start () 
	{
		myAdManager=GameObject.FindGameObjectWithTag("AdManager").GetComponent<AdManagerScript>();
		myAdManager.showBannerAd();
		myAdManager.showInterstitialAd();
		myPanelScale=0;
		canShowPanel=false;
		
		myTotalStar=0; 
		
		// Sums the three star keys for each of the five levels. Missing keys read as 0, so a
		// difficulty never played totals 0 and its label is hidden.
		for(int i=1;i<=5;i++)
		{
			string difficulty="easy";
			
			int compaignStar=PlayerPrefs.GetInt(difficulty+"Compaign"+i);
			int goldenChallangeStar=PlayerPrefs.GetInt(difficulty+"GoldenChallange"+i);
			int platinumChallangeStar=PlayerPrefs.GetInt(difficulty+"PlatinumChallange"+i);
			
			myTotalStar+=compaignStar+goldenChallangeStar+platinumChallangeStar;
		}
		myEasyStar.GetComponent<Text>().text=myTotalStar+""+"/25 Star";
		
		if(myTotalStar==0)
		{
			myEasyStar.SetActive(false);
		}
		
		//medium
		
		string difficulty1="medium";
		
		myTotalStar=0; 
		
		for(int i=1;i<=5;i++)
		{
			int compaignStar=PlayerPrefs.GetInt(difficulty1+"Compaign"+i);
			int goldenChallangeStar=PlayerPrefs.GetInt(difficulty1+"GoldenChallange"+i);
			int platinumChallangeStar=PlayerPrefs.GetInt(difficulty1+"PlatinumChallange"+i);
			
			myTotalStar+=compaignStar+goldenChallangeStar+platinumChallangeStar;
		}
		myMediumStar.GetComponent<Text>().text=myTotalStar+""+"/25 Star";
		
		if(myTotalStar==0)
		{
			myMediumStar.SetActive(false);
		}
		
		//hard
		
		string difficulty2="hard";
		
		myTotalStar=0; 
		
		for(int i=1;i<=5;i++)
		{
			int compaignStar=PlayerPrefs.GetInt(difficulty2+"Compaign"+i);
			int goldenChallangeStar=PlayerPrefs.GetInt(difficulty2+"GoldenChallange"+i);
			int platinumChallangeStar=PlayerPrefs.GetInt(difficulty2+"PlatinumChallange"+i);
			
			myTotalStar+=compaignStar+goldenChallangeStar+platinumChallangeStar;
		}
		myHardStar.GetComponent<Text>().text=myTotalStar+""+"/25 Star";
		
		if(myTotalStar==0)
		{
			myHardStar.SetActive(false);
		}
	}
	
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		// Each frame eases the scale toward 1 or 0 with the Mathfx helpers, using 0.2 for opening
		// and 0.6 for closing, and applies it to the panel.
		if(canShowPanel==true)
		{
			if(myPanelScale<1)
			{
				myPanelScale=Mathfx.Sinerp(myPanelScale,1,0.2f);
			}
		}
		else
		{
			if(myPanelScale>0)
			{
				myPanelScale=Mathfx.Coserp(myPanelScale,0,0.6f);
			}
		}
		
		myPanel.transform.localScale=new Vector2(myPanelScale,myPanelScale);
	}
	
	public void OnSettingBtnClicked()
	{
		mySettingPanel.SetActive(true);
		int tempMusic=PlayerPrefs.GetInt("myMusicFlag");
		int tempSound=PlayerPrefs.GetInt("mySoundFlag");
		
		// A flag of 1 reads as on; any other value, including a missing key, reads as off.
		if(tempMusic==1)
		{
			myMusicBtnText.text="Music On";
		}
		else
		{
			myMusicBtnText.text="Music Off";
		}
		
		if(tempSound==1)
		{
			mySoundBtnText.text="Sound Effect On";
		}
		else
		{
			mySoundBtnText.text="Sound Effect Off";
		}
	}
	
	public void OnSettingCloseBtnClicked()
	{
		mySettingPanel.SetActive(false);
	}
	
	public void OnRateMeClicked()
	{
		Application.OpenURL("market://details?q=pname:com.lorvafen.towerdefense");
	}
	
	public void OnMusicBtnClicked()
	{
		int tempMusic=PlayerPrefs.GetInt("myMusicFlag");
		
		//music is on, turn off, music is off, turn on
		
		tempMusic=1-tempMusic;
		PlayerPrefs.SetInt("myMusicFlag",tempMusic);
		
		if(tempMusic==1)
		{
			myMusicBtnText.text="Music On";
		}
		else
		{
			myMusicBtnText.text="Music Off";
		}
		
	}
	
	public void OnSoundBtnClicked()
	{
		int tempSound=PlayerPrefs.GetInt("mySoundFlag");
		
		// Same flip as the music flag, stored under its own key.
		tempSound=1-tempSound;
		PlayerPrefs.SetInt("mySoundFlag",tempSound);
		
		if(tempSound==1)
		{
			mySoundBtnText.text="Sound Effect On";
		}
		else
		{
			mySoundBtnText.text="Sound Effect Off";
		}
	}
	
	public void OnTutorialBtnClicked()
	{
		// Reopening always starts at the first point. The array must not be empty.
		myTutorialNumber=0; // point to first tutorial
		myTutorialpanel.SetActive(true);
		
		for(int i=0;i<=myTutorialPoints.Length-1;i++)
		{
			myTutorialPoints[i].SetActive(false);
		}
		//to avoid multipletutorial poits opeing together
		
		myTutorialPoints[myTutorialNumber].SetActive(true);
	}
	
	public void OnTutNextBtnClicked()
	{
		myTutorialNumber++;
		
		// Wraps forward: with four points, next from index 3 goes to 0.
		if(myTutorialNumber> myTutorialPoints.Length-1)
		{
			myTutorialNumber=0;
		}
		
		for(int i=0;i<myTutorialPoints.Length;i++)
		{
			myTutorialPoints[i].SetActive(false);
		}
		//to avoid multipletutorial poits opeing together
		
		myTutorialPoints[myTutorialNumber].SetActive(true);
	}
	
	public void OnTutPrevBtnClicked()
	{
		myTutorialNumber--;
		
		// Wraps backward: with four points, previous from index 0 goes to 3.
		if(myTutorialNumber< 0)
		{
			myTutorialNumber=myTutorialPoints.Length-1;
		}
		
		for(int i=0;i<myTutorialPoints.Length;i++)
		{
			myTutorialPoints[i].SetActive(false);
		}
		//to avoid multipletutorial poits opeing together
		
		myTutorialPoints[myTutorialNumber].SetActive(true);
	}
	
	public void OnTutCloseBtnClicked()
	{
		myTutorialpanel.SetActive(false);
	}
	
	public void OnFacebookBtnClicked()
	{
		Application.OpenURL("https://www.facebook.com/lorvafen");
	}
	
	public void OnTwitterBtnClicked()
	{
		Application.OpenURL("https://twitter.com/lorvafen");
	}
	
	public void OnRateMeBtnClicked()
	{
		Application.OpenURL("market://details?q=pname:com.lorvafen.towerdefense");
	}
	
	public void onPlayBtnClick()
	{
		// The play button toggles the difficulty panel; Update animates the change.
		canShowPanel=!canShowPanel;
	}
	
	public void onClosePanelBtnClick()
	{
		canShowPanel=false;
	}
	
	public void onEasyBtnClick()
	{
		// Saves the difficulty right away, then loads the level-select scene by name; the other
		// difficulty buttons do the same.
		PlayerPrefs.SetString("difficultyLevel","easy");
		PlayerPrefs.Save();
		Application.LoadLevel("levelSelectScene");
	}
	
	public void onMediumBtnClick()
	{
		PlayerPrefs.SetString("difficultyLevel","medium");
		PlayerPrefs.Save();
		Application.LoadLevel("levelSelectScene");
	}
	
	public void onHardBtnClick()
	{
		PlayerPrefs.SetString("difficultyLevel","hard");
		PlayerPrefs.Save();
		Application.LoadLevel("levelSelectScene");
	}
}
