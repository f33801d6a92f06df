/*
 * Caches the sound manager once in Start and forwards each public call to the matching play method
 * on it, so callers need only this component.
 */
using UnityEngine;

public class eventManagerScript : MonoBehaviour {

    private soundManagerScript mySoundManager;

	// Use this for initialization
	void Start () {

        // Looks up the object tagged soundManager; if none exists the lookup returns null and this
        // line throws, leaving the field null so every forwarder would throw too.
        mySoundManager = GameObject.FindGameObjectWithTag("soundManager").GetComponent<soundManagerScript>();
	}

	void Update () {
	}
	
    public void onSoldierAwakeBtnClicked()
    {
        mySoundManager.PlaySoundonSoldierAwake();
    }

    public void onSoldierFightBtnClicked()
    {
        mySoundManager.PlaySoundOnSoldierFight();
    }

    public void OnHammerTowerAttack()
    {
        mySoundManager.PlaySoundOnHammerTowerAttack();
    }

    public void PlaySoundOnDeath()
    {
        mySoundManager.PlaySoundOnDeath();
    }

    public void OnPlaySoundwarHorn()
    {
        mySoundManager.PlaySoundOnmyWarHorn();
    }

    public void OnPlaySoundmyGameWin()
    {
        mySoundManager.PlaySoundmyGameWin();
    }

    public void OnPlaySoundOnTesla()
    {
        mySoundManager.PlaySoundOnTesla();
    }
    public void OnGameOverSound()
    {
        mySoundManager.PlaySoundOnGameOver();
    }
}
