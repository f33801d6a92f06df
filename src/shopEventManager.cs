/*
 * Gem shop screen: Start loads the gem, coin-bag and life-bag counts from PlayerPrefs, and the two
 * buy handlers spend 75 gems each and save at once. Update refreshes the labels every frame and
 * shows a warning while a frame countdown runs, which a failed purchase starts.
 */
using UnityEngine;
using UnityEngine.UI;
public class shopEventManager : MonoBehaviour {
	public Text myAvailableGemsText;
	public int myAvailableGems;
	public Button myCoinBagBtn;
	public Button myLifeBagBtn;
	public GameObject myWarningMsg;
	/// <summary>
	/// Frames left to show the warning; each failed purchase resets it to 60.
	/// </summary>
	public int warningCountDown;
	public GameObject myCoinBagAvilableText;
	public GameObject myLifeBagAvilableText;
	public int myAvailableCoinBag;
	public int myAvailableLifeBag;

	void Start()
	{
		warningCountDown = 0;
		myWarningMsg.SetActive(false);
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first visit starts with no gems and
		// no bags.
		myAvailableGems = PlayerPrefs.GetInt("myAvailableGems");
		myAvailableCoinBag = PlayerPrefs.GetInt("myAvailableCoinBag");
		myAvailableLifeBag = PlayerPrefs.GetInt("myAvailableLifeBag");
		myAvailableGemsText.text = "Available Gems : " + myAvailableGems;
	}
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("levelSelectScene");
		}
		if(warningCountDown > 0)
		{
			warningCountDown--;
			myWarningMsg.SetActive(true);
		}
		else
		{
			myWarningMsg.SetActive(false);
		}
		myAvailableGemsText.text = "Available Gems : " + myAvailableGems;
		// The bag labels appear only when at least one bag is owned, and update the frame after a
		// purchase.
		if(myAvailableCoinBag > 0)
		{
			myCoinBagAvilableText.SetActive(true);
			myCoinBagAvilableText.GetComponent<Text>().text = "You already have " + myAvailableCoinBag + " of this type";
		}
		else
		{
			myCoinBagAvilableText.SetActive(false);
		}
		if(myAvailableLifeBag > 0)
		{
			myLifeBagAvilableText.SetActive(true);
			myLifeBagAvilableText.GetComponent<Text>().text = "You already have " + myAvailableLifeBag + " of this type";
		}
		else
		{
			myLifeBagAvilableText.SetActive(false);
		}
	}
	public void OnCoinBagBtnClicked()
	{
		// Spends 75 gems, adds one coin bag and writes both values at once, so a later scene reads
		// the new counts; with fewer gems nothing is spent and the warning shows for 60 frames.
		if(myAvailableGems >= 75)
		{
			myAvailableGems -= 75;
			PlayerPrefs.SetInt("myAvailableGems",myAvailableGems);
			myAvailableCoinBag ++;
			PlayerPrefs.SetInt("myAvailableCoinBag",myAvailableCoinBag);
			PlayerPrefs.Save();
		}
		else
		{
			warningCountDown = 60;
		}
	}
	public void OnLifebagBtnClicked()
	{
		// Same 75-gem price and save order as the coin bag, for a life bag.
		if(myAvailableGems >= 75)
		{
			myAvailableGems -= 75;
			PlayerPrefs.SetInt("myAvailableGems",myAvailableGems);
			myAvailableLifeBag ++;
			PlayerPrefs.SetInt("myAvailableLifeBag",myAvailableLifeBag);
			PlayerPrefs.Save();
		}
		else
		{
			warningCountDown = 60;
		}
	}
	public void OnBackBtnClicked()
	{
		Application.LoadLevel("levelSelectScene");
	}
}
