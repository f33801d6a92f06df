/*
 * Checks level-select unlocking and star display, the mode buttons and the prefs they write before
 * PlayScene loads, and spending and refunding stars on upgrades along with their effect in a
 * level. It also covers the gem shop and both cyclopedias. Each test builds a Session from prefs
 * lines, runs typed commands and matches the printed screen, and SavedPrefs ends the input so the
 * prefs file can be read back.
 */
using System.Linq;
using Xunit;

/// <summary>Level select, star upgrades, the shop and the two cyclopedias.</summary>
public class MenuTests
{
    [Fact]
    public void LevelSelectOpensTheFirstLevelAndStartsItsCampaign()
    {
        // With no prefs, only Level1 is interactable, and it draws five star images tinted opaque
        // black.
        Session session = new Session();
        string select = session.Run("click Play", "frames 20", "click Easy", "show");
        Assert.Contains("loaded scene levelSelectScene", select);
        Assert.Contains("[Level1]\n", select.Replace("\r", ""));
        Assert.Contains("[Level2] (not interactable)", select);
        Assert.Contains("[Level5] (not interactable)", select);
        Assert.Equal(5, select.Split('\n').Count(line => line.StartsWith("Level1/levelStar(Clone): image color (0, 0, 0, 1)")));

        // Level1 has no campaign star yet, so both challenge modes stay locked. Choosing Compaign
        // writes level1, sub level 1 and the mode before PlayScene loads.
        string modes = session.Run("click Level1", "show");
        Assert.Contains("myLevelText: LEVEL : 1", modes);
        Assert.Contains("[GoldenChallange] (not interactable)", modes);
        Assert.Contains("[PlatinumChallange] (not interactable)", modes);
        Assert.Contains("loaded scene PlayScene", session.Run("click Compaign"));
        string saved = session.SavedPrefs();
        Assert.Contains("myCurrentLevel=level1", saved);
        Assert.Contains("mySubLevel=1", saved);
        Assert.Contains("mode=Compaign", saved);
    }

    [Fact]
    public void EachLevelWaitsForTheCampaignStarOfTheOneBefore()
    {
        // Level2 opens because easyCompaign1 is 1. Level3 stays locked because level 2 has only a
        // golden star, not a campaign one. Level4 opens from easyCompaign3=2. Level5 stays locked
        // because mediumCompaign4 belongs to another difficulty.
        Session session = new Session("difficultyLevel=easy", "easyCompaign1=1", "easyGoldenChallange2=1", "easyCompaign3=2", "mediumCompaign4=3");
        string select = session.Run("load levelSelectScene", "show");
        Assert.Contains("[Level2]\n", select.Replace("\r", ""));
        Assert.Contains("[Level3] (not interactable)", select);
        Assert.Contains("[Level4]\n", select.Replace("\r", ""));
        Assert.Contains("[Level5] (not interactable)", select);
        // Level1 and Level2 each show exactly one untinted star, while the locked Level3 draws no
        // stars at all.
        Assert.Equal(1, select.Split('\n').Count(line => line.StartsWith("Level1/levelStar(Clone): image") && !line.Contains("color")));
        Assert.Equal(1, select.Split('\n').Count(line => line.StartsWith("Level2/levelStar(Clone): image") && !line.Contains("color")));
        Assert.Equal(5, select.Split('\n').Count(line => line.StartsWith("Level4/levelStar(Clone): image color (0, 0, 0, 1)")));
        Assert.DoesNotContain("Level3/levelStar", select);

        // Level4's golden challenge stays locked without a campaign star there, but Level1's one
        // campaign star unlocks its golden challenge. Escape leaves level select for homePage.
        string modes = session.Run("click Level4", "show");
        Assert.Contains("[GoldenChallange] (not interactable)", modes);
        Assert.Contains("[GoldenChallange]\n", session.Run("click Close", "click Level1", "show").Replace("\r", ""));
        Assert.Contains("loaded scene homePage", session.Run("click Close", "key Escape"));
    }

    [Fact]
    public void ChallengesWriteTheirSubLevelAndMode()
    {
        Session session = new Session("difficultyLevel=hard", "hardCompaign1=1", "hardCompaign2=1");
        session.Run("load levelSelectScene", "click Level2", "click PlatinumChallange");
        string saved = session.SavedPrefs();
        Assert.Contains("myCurrentLevel=level2", saved);
        // Choosing PlatinumChallange on level 2 writes sub level 3.
        Assert.Contains("mySubLevel=3", saved);
        Assert.Contains("myLevelNum=2", saved);
        Assert.Contains("mode=PlatinumChallange", saved);
    }

    [Fact]
    public void StarsAreSpentOnUpgradesWhenEnoughRemainAndResetRefundsThem()
    {
        // Available stars are earned minus used: 3 campaign plus 1 golden minus 0 gives 4.
        Session session = new Session("difficultyLevel=easy", "easyCompaign1=3", "easyGoldenChallange1=1", "myUsedStar=0");
        string opened = session.Run("load starUpgradationScene", "show");
        Assert.Contains("myTotalStarText: Available Stars : 4", opened);
        Assert.Contains("[Upgrade1]", opened);

        // Radar's Upgrade2 costs 2 stars. The first FinalUpgrade buys it and leaves 2, then hides
        // the button, so the repeated click charges nothing more.
        string chosen = session.Run("click Radar", "click Upgrade2", "show");
        Assert.Contains("myFinalUpgradeBtnText: Upgrade Me For 2 Star", chosen);
        Assert.Contains("[FinalUpgrade]\n", chosen.Replace("\r", ""));
        string bought = session.Run("click FinalUpgrade", "click FinalUpgrade", "show");
        Assert.Contains("myTotalStarText: Available Stars : 2", bought);
        Assert.DoesNotContain("[FinalUpgrade]", bought);
        Assert.Contains("[Upgrade2] (not interactable)", bought);
        Assert.Contains("Purchased: Purchased", bought);
        // With 2 stars left, Upgrade3 shows its FinalUpgrade disabled.
        Assert.Contains("[FinalUpgrade] (not interactable)", session.Run("click Upgrade3", "show"));

        // Reset returns the spent stars, back to 4, writes radarUpgradation1=0 and reopens
        // Upgrade2.
        string reset = session.Run("click Reset", "click Radar", "show");
        Assert.Contains("myTotalStarText: Available Stars : 4", reset);
        Assert.Contains("[Upgrade2]\n", reset.Replace("\r", ""));
        string saved = session.SavedPrefs();
        Assert.Contains("radarUpgradation1=0", saved);
        Assert.Contains("myUsedStar=0", saved);
    }

    [Fact]
    public void BoughtUpgradesChangeTowersInALevel()
    {
        // radarUpgradation0 shows the radar build price as 81 at the tapped spot.
        // barrackUpgradation1 makes every warrior's maximum health 110 × 1.15, checked to two
        // decimals.
        Session session = Session.Campaign("1", "radarUpgradation0=1", "barrackUpgradation1=1");
        string level = session.Run("load PlayScene", "frames 10", "tap -80 0", "show");
        Assert.Contains("myRadarTowerGenerationText: Radar - 81 $", level);
        string built = session.Run("click Radar", "click Radar", "tap 100 250", "click Barrack", "click Barrack", "frames 60", "show");
        Assert.Contains("$ : 149", built);
        Assert.All(Session.Warriors(), w => Assert.Equal(110 * 1.15f, w.myMaxHealth, 2));
    }

    [Fact]
    public void ShopSellsBagsForSeventyFiveGemsAndWarnsWhenShort()
    {
        // Each bag costs 75 gems, so buying one coin bag and one life bag takes 160 down to 10. A
        // third purchase only shows the warning and changes nothing, and the warning is gone 60
        // frames later.
        Session session = new Session("myAvailableGems=160", "myAvailableLifeBag=1");
        string shop = session.Run("load shopScene", "show");
        Assert.Contains("myAvailableGemsText: Available Gems : 160", shop);
        Assert.Contains("myLifeBagAvilableText: You already have 1 of this type", shop);
        Assert.DoesNotContain("myCoinBagAvilableText", shop);
        Assert.DoesNotContain("myWarningMsg", shop);

        string bought = session.Run("click CoinBag", "click LifeBag", "show");
        Assert.Contains("Available Gems : 10", bought);
        Assert.Contains("myCoinBagAvilableText: You already have 1 of this type", bought);
        Assert.Contains("myLifeBagAvilableText: You already have 2 of this type", bought);
        string warned = session.Run("click CoinBag", "show");
        Assert.Contains("myWarningMsg: Not enough gems", warned);
        Assert.Contains("Available Gems : 10", warned);
        Assert.DoesNotContain("myWarningMsg", session.Run("frames 60", "show"));
        string saved = session.SavedPrefs();
        Assert.Contains("myAvailableGems=10", saved);
        Assert.Contains("myAvailableCoinBag=1", saved);
        Assert.Contains("myAvailableLifeBag=2", saved);
    }

    [Fact]
    public void MonsterCyclopediaHidesUnseenMonstersAndBandsArmour()
    {
        // Only Kobold and Fire Demon are marked seen. Next from Kobold reaches the unseen
        // Dragonide, whose stats read ??? beside the unlock text. Two Prev clicks wrap past Kobold
        // to Fire Demon, and Next from there wraps back to Kobold.
        Session session = new Session("Kobold=1", "Fire Demon=1");
        string kobold = session.Run("load MonsterCyclopedia", "show");
        Assert.Contains("myEnemyOverView_Health: Health : 100", kobold);
        Assert.Contains("myEnemyOverView_Tesla: Tesla Armor : None", kobold);
        Assert.DoesNotContain("myUnlockCharacterText", kobold);

        string unseen = session.Run("click Next", "show");
        Assert.Contains("myEnemyOverView_Name: Name : Dragonide", unseen);
        Assert.Contains("myEnemyOverView_Health: Health : ???", unseen);
        Assert.Contains("myUnlockCharacterText", unseen);

        string demon = session.Run("click Prev", "click Prev", "show");
        Assert.Contains("myEnemyOverView_Name: Name : Fire Demon", demon);
        Assert.Contains("myEnemyOverView_type: Type : Flying", demon);
        Assert.Contains("myEnemyOverView_Tesla: Tesla Armor : Medium", demon);
        Assert.Contains("myEnemyOverView_Radar: Radar Armor : low", demon);
        Assert.Contains("myEnemyOverView_Hammer: Hammer Armor : Immune against Hammer", demon);
        Assert.Contains("Name : Kobold", session.Run("click Next", "show"));
    }

    [Fact]
    public void TowerCyclopediaShowsEachLevelAndTheBarrackWarriorsWithUpgrades()
    {
        // Barrack warrior health 126.5 is 110 × 1.15 from barrackUpgradation1, the same figure the
        // in-level warrior test checks.
        Session session = new Session("barrackUpgradation1=1", "barrackUpgradation2=1");
        string hammer = session.Run("load TowerCyclopedia", "show");
        Assert.Contains("Row1/myPrice: Price : 120", hammer);
        Assert.Contains("Row4/myRange: Range : 180", hammer);
        Assert.Contains("Row2/myAttack: Max Attack : 70", hammer);
        Assert.Contains("Row1/myAttack: Max Attack : 2", session.Run("click Radar", "show"));
        string barrack = session.Run("click Barrack", "show");
        Assert.Contains("Row1/mySpeed: Warrior : 3", barrack);
        Assert.Contains("Row3/myPrice: Price : 160", barrack);
        Assert.Contains("Row1/myAttack: Warrior Health : 126.5", barrack);
        Assert.Contains("Row2/myRange: Warrior Attack : 15.59", barrack);
    }
}
