/*
 * Holds one level button's number and its saved star count for each mode.
 */
using UnityEngine;

public class myLevelPanelBtnScript : MonoBehaviour {
public int myCompaignStar;
public int myGoldenChallangeStar;
public int myPlatinumChallangeStar;
public int myLevelNum;

}
