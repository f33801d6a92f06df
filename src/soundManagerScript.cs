/*
 * Plays the background music and sound effects, gated by flags read from the scene's
 * EventManagerScript. Start resolves each configured GameObject to its AudioSource, so the Play
 * methods must not run before Start. Music follows myMusicFlag, where 0 pauses it. Every effect
 * plays only when mySoundFlag is 1 and never restarts a clip that is already playing. Attack,
 * death and tesla effects use two AudioSources as alternate slots, so overlapping triggers can
 * sound together.
 */
using UnityEngine;
using System.Collections;

public class soundManagerScript : MonoBehaviour {

	public GameObject myBgMusicGo;
	public GameObject mySoldierAwakeGo;
	public GameObject myHammerTowerAttackGo;
	public GameObject myWarHornGo;
	public GameObject myGameWinGo;
	public GameObject myGameOverSoundGo;
	public GameObject [] mySoldierAttackGo;
	public GameObject [] myDeathSoundGo;
	public GameObject [] myTeslaSoundGo;
	
	AudioSource myBgMusic;
	AudioSource mySoldierAwake;
	AudioSource myWarHorn;
	AudioSource myGameWin;
	AudioSource myGameOverSound;
	AudioSource [] mySoldierAttack;
	AudioSource [] myDeathSound;
	AudioSource [] myTeslaSound;
	AudioSource myHammerTowerAttack;
	
	EventManagerScript myEventManager;
	
	/// <summary>
	/// Requires an object tagged EventManager carrying EventManagerScript; a configured GameObject
	/// without an AudioSource leaves a null entry.
	/// </summary>
	void Start () {
	
		myEventManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<EventManagerScript>();
		
		myBgMusic = myBgMusicGo.GetComponent<AudioSource>();
		mySoldierAwake = mySoldierAwakeGo.GetComponent<AudioSource>();
		myHammerTowerAttack = myHammerTowerAttackGo.GetComponent<AudioSource>();
		myWarHorn = myWarHornGo.GetComponent<AudioSource>();
		myGameWin = myGameWinGo.GetComponent<AudioSource>();
		myGameOverSound = myGameOverSoundGo.GetComponent<AudioSource>();
		
		mySoldierAttack = new AudioSource[mySoldierAttackGo.Length];
		    
    		for(int i = 0; i < mySoldierAttack.Length; i++)
    			mySoldierAttack[i] = mySoldierAttackGo[i].GetComponent<AudioSource>();
		
		myDeathSound = new AudioSource[myDeathSoundGo.Length];
		
			for(int i = 0; i < myDeathSound.Length; i++)
				myDeathSound[i] = myDeathSoundGo[i].GetComponent<AudioSource>();
				
		myTeslaSound =  new AudioSource[myTeslaSoundGo.Length];
		    
			for(int i = 0; i < myTeslaSoundGo.Length; i++ )
				myTeslaSound[i] = myTeslaSoundGo[i].GetComponent<AudioSource>();

		// Start checking bg music conditions;	
		StartCoroutine("checkBgMusicStatus");		
	}
	
	/// <summary>
	/// Waits one second, starts the music, then pauses it at once when myMusicFlag is 0. Start
	/// launches it by name, so renaming it breaks the StartCoroutine string.
	/// </summary>
	IEnumerator checkBgMusicStatus()
	{
		yield return new WaitForSeconds(1.0f);
	    myBgMusic.Play();
		if (myEventManager.myMusicFlag == 0)
			myBgMusic.Pause();
			
	}

	/// <summary>
	/// Call after the music flag changes: 0 pauses the music, and any other value plays it.
	/// </summary>
	public void OnBgMusicSelectionChange()
	{
		if (myEventManager.myMusicFlag == 0)
			myBgMusic.Pause();
		else
			myBgMusic.Play();
	}
	public void PlaySoundonSoldierAwake()
	{
	   // Only a flag of exactly 1 enables effects; the isPlaying check stops repeated triggers
	   // from restarting the clip.
	   if (myEventManager.mySoundFlag == 1)
	   {
		if (!mySoldierAwake.isPlaying)
	       {
	    	 print("soldier awake Sound " );
		mySoldierAwake.Play();
		   }
	   }
	 }
	
		
	/// <summary>
	/// Tries slot 0 first and falls back to slot 1 when slot 0 is busy; with both playing, the
	/// trigger is dropped. Needs at least two entries in mySoldierAttackGo.
	/// </summary>
	public void PlaySoundOnSoldierFight()
	{
	               
	       if (myEventManager.mySoundFlag == 1)
	       {
		       if (!mySoldierAttack[0].isPlaying)
		       {
			   print("soldier fight Sound " );
	    	   mySoldierAttack[0].Play();
		       }
			
		       else
		       {
			    print("soldier fight Sound " );
			    if (!mySoldierAttack[1].isPlaying)
			        mySoldierAttack[1].Play();  
		       }
			
	    }
	
	}
	
	public void PlaySoundmyGameWin()
	{
		if (myEventManager.mySoundFlag == 1)
		{
			if (!myGameWin.isPlaying)
			{
				print("Game win Sound " );
		    	myGameWin.Play();
			}
		}
		
	}
	
	
	
	/// <summary>
	/// Same two-slot scheme: a second death during the first clip uses myDeathSound[1], and a third
	/// overlapping one is silent.
	/// </summary>
	public void PlaySoundOnDeath()
	{
	
	    if (myEventManager.mySoundFlag == 1)
	    { 
		   print("enemy death Sound " );
	       if (!myDeathSound[0].isPlaying)
		   {
	    	 myDeathSound[0].Play();
		   }
    	
		   else
		   {
			
			 if (!myDeathSound[1].isPlaying)
			  {
			    myDeathSound[1].Play();
			   }
		    }
			
		}
	
	
	
	}
    
	/// <summary>
	/// Two-slot scheme again, so myTeslaSoundGo needs at least two entries.
	/// </summary>
	public void PlaySoundOnTesla()
	{
	    if (myEventManager.mySoundFlag == 1)
		{
		   print("tesla Sound " );
	       if (!myTeslaSound[0].isPlaying)
		   {
	    	myTeslaSound[0].Play();
		   }
    	
		   else
		   {
			 if (!myTeslaSound[1].isPlaying)
			  {
			   myTeslaSound[1].Play();
			   }
		    }
		}
	
	
	}
	
	public void PlaySoundOnHammerTowerAttack()
	{
	
	if (myEventManager.mySoundFlag == 1)
	{
	    print("hammer Sound " );
		if (!myHammerTowerAttack.isPlaying)
		{  
			myHammerTowerAttack.Play();
		}
		
	}
	}
	
	
	public void PlaySoundOnmyWarHorn()
	{
	   if (myEventManager.mySoundFlag == 1)
	   {
	       print("war horn Sound " );
		   if (!myWarHorn.isPlaying)
		   {
	    	   myWarHorn.Play();
		   }
    	
		}
	
	
	}
	
	
    public void PlaySoundOnGameOver()
    {
		if (myEventManager.mySoundFlag == 1)
		{
		    print("Game over Sound " );
			if (!myGameOverSound.isPlaying)
			{
				myGameOverSound.Play();
			}
				
		}
    }

	// Update is called once per frame
	void Update () {
	
	}
}
