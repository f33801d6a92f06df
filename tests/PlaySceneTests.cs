/*
 * Plays PlayScene from prefs set by Session.Level and Session.Campaign, stepping frames and
 * issuing clicks, taps, keys, drags and pinches. Each test then reads the printed screen, the
 * object list or the saved prefs. The local helpers fix level 1, and Campaign marks every monster
 * as seen so no overview pause interrupts a run. Tests cover loading, waves, wins and losses, star
 * and gem rewards, the enemy pool, bags, pausing, sound and the camera.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A level played from its files, its controls, camera and sounds.</summary>
public class PlaySceneTests
{
    static Session Level(string subLevel, string mode, params string[] more) => Session.Level("1", subLevel, mode, more);

    static Session Campaign(params string[] more) => Session.Campaign("1", more);

    [Fact]
    public void LevelLoadsItsFilesWalksItsWavesAndIsWon()
    {
        // Loading starts at 0 %, and after 10 frames the first wave's texts appear with 300 coins
        // and 20 lives. Lives fall to 16 after 1000 more frames, and the level is won with 9 left,
        // which shows one star, saves 1 and brings the gems to 200.
        Session session = Campaign();
        Assert.Contains("myLoadingPercentageText: 0 %", session.Run("load PlayScene", "show"));
        string ready = session.Run("frames 10", "show");
        Assert.Contains("myWaveText: Wave : 1/2", ready);
        Assert.Contains("availableCoinsText: $ : 300", ready);
        Assert.Contains("myLifetext: Life : 20", ready);
        Assert.Contains("myWaveInfoText: Wave 1: 4 Kobold in 6 Secs", ready);
        Assert.DoesNotContain("myLoadingPercentageText", ready);

        string walking = session.Run("click Ready", "frames 100", "objects");
        Assert.Contains("sound: warHorn", walking);
        Assert.Contains("0  1/myCharacter", walking);
        Assert.Contains("myLifetext: Life : 16", session.Run("frames 1000", "show"));

        string won = session.Run("frames 1500", "show");
        Assert.Contains("LevelCompletedTitle: Level Completed", won);
        Assert.Contains("myLifetext: Life : 9", won);
        Assert.Contains("myStar1: image\n", won.Replace("\r", ""));
        Assert.Contains("myStar2: image color (0, 0, 0, 1)", won);
        string saved = session.SavedPrefs();
        Assert.Contains("easyCompaign1=1", saved);
        Assert.Contains("myAvailableGems=200", saved);
    }

    [Fact]
    public void CampaignStarsFollowLivesLeftAndNeverLowerABetterResult()
    {
        // A life bag adds 4 lives, so this run ends with 13 instead of 9 and shows two stars. The
        // saved value stays 3 because a lower result never replaces a better one. The win still
        // adds 200 gems, taking 50 to 250.
        Session twoStars = Campaign("easyCompaign1=3", "myAvailableGems=50", "myAvailableLifeBag=1");
        string won = twoStars.Run("load PlayScene", "frames 10", "click LifeBag", "click Ready", "frames 2600", "show");
        Assert.Contains("myLifetext: Life : 13", won);
        Assert.Contains("myStar2: image\n", won.Replace("\r", ""));
        Assert.Contains("myStar3: image color (0, 0, 0, 1)", won);
        string saved = twoStars.SavedPrefs();
        Assert.Contains("easyCompaign1=3", saved);
        Assert.Contains("myAvailableGems=250", saved);

        // Three bags start the level at 32 lives. Ending with 21 shows three stars and raises the
        // saved value from 1 to 3.
        Session threeStars = Campaign("easyCompaign1=1", "myAvailableLifeBag=3");
        won = threeStars.Run("load PlayScene", "frames 10", "click LifeBag", "click LifeBag", "click LifeBag", "click Ready", "frames 2600", "show");
        Assert.Contains("myLifetext: Life : 21", won);
        Assert.Contains("myStar3: image\n", won.Replace("\r", ""));
        Assert.Contains("easyCompaign1=3", threeStars.SavedPrefs());
    }

    [Fact]
    public void ChallengeWinSavesOneStarUnderItsMode()
    {
        // Level 1's golden challenge starts with 15 lives. Its win saves 1 under
        // easyGoldenChallange1 and writes no campaign key.
        Session session = Level("2", "GoldenChallange", "Kobold=1", "Dragonide=1", "myAvailableLifeBag=1");
        Assert.Contains("myLifetext: Life : 15", session.Run("load PlayScene", "frames 10", "show"));
        string won = session.Run("click LifeBag", "click Ready", "frames 2800", "show");
        Assert.Contains("Level Completed", won);
        Assert.Contains("myStar1: image color (0, 0, 0, 0)", won);
        Assert.Contains("myStar2: image\n", won.Replace("\r", ""));
        string saved = session.SavedPrefs();
        Assert.Contains("easyGoldenChallange1=1", saved);
        Assert.DoesNotContain("easyCompaign1", saved);
    }

    [Fact]
    public void LosingEveryLifeIsGameOverAndRetryStartsAgain()
    {
        // The platinum challenge starts with 10 lives, as seen after Retry. The loss stops time,
        // and Retry reloads the scene, restores time scale 1 and saves nothing for the mode.
        Session session = Level("3", "PlatinumChallange", "Kobold=1", "Dragonide=1");
        string lost = session.Run("load PlayScene", "frames 10", "click Ready", "frames 2800", "show");
        Assert.Contains("GameOverTitle: Game Over", lost);
        Assert.Contains("Game over Sound", lost);
        Assert.Contains("time scale: 0", lost);
        Assert.DoesNotContain("Level Completed", lost);

        string retried = session.Run("click Retry", "frames 10", "show");
        Assert.Contains("loaded scene PlayScene", retried);
        Assert.Contains("myLifetext: Life : 10", retried);
        Assert.Contains("time scale: 1", retried);
        Assert.DoesNotContain("easyPlatinumChallange1", session.SavedPrefs());
    }

    [Fact]
    public void EachWereWolfTakesTwoMorePoolSlotsForItsWolves()
    {
        // For level 3 the expected pool size is written as the sum 3 + 1 + 2 + 2. Two of the
        // pooled objects are Wolf, and every object waits inactive at x = -100000.
        Session session = Session.Level("3", "1", "Compaign");
        session.Run("load PlayScene", "frames 10");
        GameObject[] pool = GameObject.Find("GameManager").GetComponent<myXmlParser>().myGos.Where(o => o != null).ToArray();
        Assert.Equal(3 + 1 + 2 + 2, pool.Length);
        Assert.Equal(2, pool.Count(o => o.GetComponent<walkScript>().myName == "Wolf"));
        Assert.Equal(pool.Length, pool.Count(o => !o.activeSelf && o.transform.position.x == -100000));
    }

    [Fact]
    public void FirstSightOfAMonsterPausesOnceWithItsOverview()
    {
        // Without Campaign's seen flags, the first Kobold pauses the game and shows its overview.
        // GotIt resumes and saves Kobold=1, so the overview is not shown again.
        Session session = Level("1", "Compaign");
        string seen = session.Run("load PlayScene", "frames 10", "click Ready", "frames 50", "show");
        Assert.Contains("myEnemyOverView_Name: Name : Kobold", seen);
        Assert.Contains("myEnemyOverView_Special: Special Ability : Runs faster as it is hurt", seen);
        Assert.Contains("time scale: 0", seen);
        string after = session.Run("click GotIt", "frames 200", "show");
        Assert.DoesNotContain("myEnemyOverView_Name", after);
        Assert.Contains("time scale: 1", after);
        Assert.Contains("Kobold=1", session.SavedPrefs());
    }

    [Fact]
    public void BagsAddLivesAndCoinsAndAreUsedUp()
    {
        // One life bag takes 20 lives to 24, and one coin bag takes 300 coins to 650. The life
        // button disables at zero. The coin bag, with one left, stays usable and shows its count.
        Session session = Campaign("myAvailableLifeBag=1", "myAvailableCoinBag=2");
        string used = session.Run("load PlayScene", "frames 10", "click LifeBag", "click CoinBag", "frames 1", "show");
        Assert.Contains("myLifetext: Life : 24", used);
        Assert.Contains("availableCoinsText: $ : 650", used);
        Assert.Contains("[LifeBag] (not interactable)", used);
        Assert.Contains("[CoinBag]\n", used.Replace("\r", ""));
        Assert.Contains("myCoinBtnText: 1", used);
        Assert.Contains("button LifeBag is not interactable", session.Run("click LifeBag"));
        string saved = session.SavedPrefs();
        Assert.Contains("myAvailableLifeBag=0", saved);
        Assert.Contains("myAvailableCoinBag=1", saved);
    }

    [Fact]
    public void PauseResumeEscapeAndHome()
    {
        Session session = Campaign();
        // Escape pauses with time scale 0 and shows an interstitial ad. The wave countdown line is
        // unchanged after 30 more frames, since time is stopped.
        string paused = session.Run("load PlayScene", "frames 10", "click Ready", "key Escape", "show");
        Assert.Contains("ad: interstitial shown", paused);
        Assert.Contains("[Resume]", paused);
        Assert.Contains("time scale: 0", paused);
        string countdown = paused.Split('\n').First(line => line.StartsWith("myWaveInfoText"));
        Assert.Contains(countdown, session.Run("frames 30", "show"));
        string resumed = session.Run("click Resume", "show");
        Assert.Contains("ad: banner hidden", resumed);
        Assert.DoesNotContain("[Resume]", resumed);
        Assert.Contains("time scale: 1", resumed);
        // Leaving for home from the pause menu returns Time.timeScale to 1.
        string home = session.Run("click Pause", "click Home");
        Assert.Contains("loaded scene homePage", home);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SoundTogglesSilenceEffectsAndMusicPlaysAfterASecondUnlessOff()
    {
        Session session = Campaign();
        // Background music plays within 40 frames. Toggling music pauses it, and toggling sound
        // stops the war horn and the tesla event from printing any sound.
        string first = session.Run("load PlayScene", "frames 40", "key Escape", "show");
        Assert.Contains("sound: bgMusic", first);
        Assert.DoesNotContain("sound paused", first);
        Assert.Contains("myMusicBtnText: Music On", first);
        Assert.Contains("mySoundBtnText: Sound On", first);
        string toggled = session.Run("click Music", "click Sound", "show");
        Assert.Contains("sound paused: bgMusic", toggled);
        Assert.Contains("myMusicBtnText: Music Off", toggled);
        Assert.Contains("mySoundBtnText: Sound Off", toggled);
        Assert.DoesNotContain("sound: warHorn", session.Run("click Resume", "click Ready", "frames 5"));
        Assert.DoesNotContain("sound:", session.Run("call soundEvents OnPlaySoundOnTesla"));

        // With myMusicFlag=0 saved, the music is paused when the level loads.
        Session musicOff = Campaign("isFirstTimeLaunched=No", "myMusicFlag=0", "mySoundFlag=1");
        Assert.Contains("sound paused: bgMusic", musicOff.Run("load PlayScene", "frames 40"));
    }

    [Fact]
    public void SoundEventsPlayOnTwoSourcesWhileTheFirstIsBusy()
    {
        // Three quick tesla calls print only two sounds, tesla1 and tesla2, while the first source
        // is busy. After 31 frames tesla1 plays again.
        Session session = Campaign();
        session.Run("load PlayScene", "frames 10");
        string played = session.Run("call soundEvents OnPlaySoundOnTesla", "call soundEvents OnPlaySoundOnTesla", "call soundEvents OnPlaySoundOnTesla");
        Assert.Contains("sound: tesla1", played);
        Assert.Contains("sound: tesla2", played);
        Assert.Equal(2, played.Split('\n').Count(line => line.StartsWith("sound: tesla")));
        Assert.Contains("sound: tesla1", session.Run("frames 31", "call soundEvents OnPlaySoundOnTesla"));
    }

    [Fact]
    public void CameraDragsInsideTheMapAndPinchZoomsWithinLimits()
    {
        Session session = Campaign();
        session.Run("load PlayScene", "frames 10");
        // Dragging the finger by (-100, -50) moves the camera by (100, 50). A far larger drag
        // stops at (188, 116).
        Assert.Contains("camera: (100, 50, -10) size 384", session.Run("drag 512 384 412 334", "show"));
        Assert.Contains("camera: (188, 116, -10) size 384", session.Run("drag 512 384 112 84", "show"));
        // Pinching 100 takes size 384 to 344. A pinch of 1000 stops at 268.8, which is 0.7 × 384,
        // and a pinch of -1000 stops at 384.
        Assert.Contains("camera: (188, 116, -10) size 344", session.Run("pinch 100", "show"));
        Assert.Contains("size 268.8", session.Run("pinch 1000", "show"));
        Assert.Contains("size 384", session.Run("pinch -1000", "show"));
    }
}
