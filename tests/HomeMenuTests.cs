/*
 * Drives the home scene through a Session, which starts the player from key=value PlayerPrefs
 * lines, feeds it typed commands and returns only what that Run printed. Each test then checks the
 * printed screen or the prefs file read back by SavedPrefs. The tests cover star totals per
 * difficulty, the difficulty panel's animation, tutorial paging, the music and sound toggles, the
 * link button and Escape.
 */
using Xunit;

/// <summary>The home menu.</summary>
public class HomeMenuTests
{
    [Fact]
    public void HomeMenuShowsStarsOpensPanelAndChoosesDifficulty()
    {
        // Three easy campaign stars and one medium golden-challenge star give totals of 3/25 and
        // 1/25. Hard has no prefs, so its line is not printed at all, and the difficulty buttons
        // stay hidden until Play is clicked.
        Session session = new Session("easyCompaign1=3", "mediumGoldenChallange2=1");
        string screen = session.Run("show");
        Assert.Contains("myEasyStar: 3/25 Star", screen);
        Assert.Contains("myMediumStar: 1/25 Star", screen);
        Assert.DoesNotContain("myHardStar", screen);
        Assert.DoesNotContain("[Easy]", screen);

        // Twenty frames let the panel finish opening before Easy is clicked, and the chosen
        // difficulty is written to the prefs.
        Assert.Contains("[Easy]", session.Run("click Play", "frames 20", "show"));
        string chosen = session.Run("click Easy");
        Assert.Contains("levelSelectScene", chosen);
        Assert.Contains("difficultyLevel=easy", session.SavedPrefs());
    }

    [Fact]
    public void StarTotalsAddEveryModeOfLevelsOneToFivePerDifficulty()
    {
        // The expected hard total is 3 from level 1's campaign, 1 from golden 5 and 1 from
        // platinum 2, which makes 5. hardCompaign6 lies outside levels one to five and adds
        // nothing. easyCompaign2=0 counts as zero, so no easy line appears.
        Session session = new Session("hardCompaign1=3", "hardGoldenChallange5=1", "hardPlatinumChallange2=1", "hardCompaign6=3", "easyCompaign2=0");
        string screen = session.Run("show");
        Assert.Contains("myHardStar: 5/25 Star", screen);
        Assert.DoesNotContain("myEasyStar", screen);
        Assert.DoesNotContain("myMediumStar", screen);
    }

    [Fact]
    public void DifficultyPanelEasesOpenAndShut()
    {
        Session session = new Session();
        // Right after the click the panel is mid-animation, shown by its scale suffix. Thirty
        // frames later the suffix is gone, and once the panel is closed its buttons report being
        // out of sight.
        Assert.Contains("[Medium] (scale 0.31)", session.Run("click Play", "show"));
        Assert.Contains("[Medium]\n", session.Run("frames 30", "show").Replace("\r", ""));
        Assert.Contains("button Medium is out of sight", session.Run("click ClosePanel", "frames 30", "click Medium"));
    }

    [Fact]
    public void TutorialPagesWrapBothWays()
    {
        Session session = new Session();
        Assert.Contains("TutorialPage1: Tutorial page 1 of 3", session.Run("click Tutorial", "show"));
        string wrappedBack = session.Run("click TutPrev", "show");
        Assert.Contains("TutorialPage3:", wrappedBack);
        Assert.DoesNotContain("TutorialPage1:", wrappedBack);
        Assert.Contains("TutorialPage1:", session.Run("click TutNext", "show"));
        Assert.DoesNotContain("TutorialPage", session.Run("click TutClose", "show"));
    }

    [Fact]
    public void MusicAndSoundTogglesFlipAndAreSaved()
    {
        Session session = new Session("mySoundFlag=1");
        string settings = session.Run("click Setting", "show");
        Assert.Contains("myMusicBtnText: Music Off", settings);
        Assert.Contains("mySoundBtnText: Sound Effect On", settings);
        string toggled = session.Run("click Music", "click Sound", "show");
        Assert.Contains("myMusicBtnText: Music On", toggled);
        Assert.Contains("mySoundBtnText: Sound Effect Off", toggled);
        string saved = session.SavedPrefs();
        Assert.Contains("myMusicFlag=1", saved);
        Assert.Contains("mySoundFlag=0", saved);
    }

    [Fact]
    public void LinksOpenAndEscapeQuits()
    {
        Session session = new Session();
        Assert.Contains("open url: https://twitter.com/", session.Run("click Twitter"));
        Assert.Contains("application quit", session.Run("key Escape"));
        Assert.True(UnityEngine.Engine.QuitRequested);
    }
}
