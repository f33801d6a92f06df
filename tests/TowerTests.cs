/*
 * Plays campaign levels to check the prices for buying, upgrading and selling towers, tower damage
 * rules, enemy abilities, and the earthquake and warrior powers. Each test starts a campaign,
 * loads PlayScene and waits ten frames, then taps map coordinates and clicks buttons the way a
 * player would. In these tests the build, Upgrade and Sell buttons take two clicks: the first
 * previews, the second acts. Results come from the show text, such as coins and messages, and from
 * component fields. Some tests write fields directly, such as health or armour, to force a state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Building towers, combat, enemy abilities and powers.</summary>
public class TowerTests
{
    /// <summary>
    /// Returns the first tower whose myName matches; throws when none has been built.
    /// </summary>
    static myTowerScript Tower(string name) => Session.Towers().First(t => t.myName == name);

    [Fact]
    public void TowerIsBoughtUpgradedAndSoldWithTwoTaps()
    {
        Session session = Session.Campaign("1");
        session.Run("load PlayScene", "frames 10", "tap -80 0");
        string preview = session.Run("click Radar", "show");
        // The first click only previews the Radar tower: its info is shown and the coins stay at
        // 300.
        Assert.Contains("myMessage: Tap again to build Radar Tower", preview);
        Assert.Contains("infoText: Name : Radar", preview);
        Assert.Contains("$ : 300", preview);
        string built = session.Run("click Radar", "show");
        // The second click builds it, 300 - 90 = 210, and the build menu closes.
        Assert.Contains("$ : 210", built);
        Assert.DoesNotContain("[Radar]", built);

        string panel = session.Run("tap -80 40", "show");
        // The refund is 70% of what was spent, 63 of 90.
        Assert.Contains("mysellBtnText: Sell - $ 63", panel);
        Assert.Contains("myUpgradeBtnText: Upgrade - $ 130", panel);
        Assert.DoesNotContain("[Rally]", panel);
        // The upgrade costs 130, leaving 210 - 130 = 80.
        Assert.Contains("$ : 80", session.Run("click Upgrade", "click Upgrade", "show"));
        // After the upgrade the refund is 70% of 90 + 130 = 220, which is 154.
        Assert.Contains("Sell - $ 154", session.Run("tap -80 40", "show"));

        string sold = session.Run("click Sell", "click Sell", "frames 1", "show", "objects");
        // Selling returns 80 + 154 = 234 coins and puts the empty build spot back at -80 0.
        Assert.Contains("$ : 234", sold);
        Assert.DoesNotContain("RadarTower", sold);
        Assert.Contains("towerGenerationArea3 (-80, 0, 0)\n", sold.Replace("\r", ""));
    }

    [Fact]
    public void ShortOfCoinsTheTowerIsNotBought()
    {
        Session session = Session.Campaign("1");
        // Two Hammer towers at 120 each leave 300 - 240 = 60 coins.
        session.Run("load PlayScene", "frames 10", "tap -80 0", "click Hammer", "click Hammer", "tap -320 40", "click Hammer", "click Hammer");
        string refused = session.Run("tap 150 30", "click Hammer", "click Hammer", "frames 1", "show", "objects");
        // The third attempt is refused with the needed and available amounts. No coins are taken,
        // and the third spot stays empty.
        Assert.Contains("myMessage: Need 120 $ for Hammer but you have only $ 60", refused);
        Assert.Contains("$ : 60", refused);
        Assert.Contains("towerGenerationArea5 (150, 30, 0)\n", refused.Replace("\r", ""));
        Assert.Equal(2, refused.Split('\n').Count(line => line.StartsWith("HammerTower(Clone) ")));
    }

    [Fact]
    public void TowersGoNoHigherThanLevelThree()
    {
        // The myAvailableCoinBag pref gives two coin bags, and both are used before building so
        // that three upgrades can be afforded.
        Session session = Session.Campaign("1", "myAvailableCoinBag=2");
        session.Run("load PlayScene", "frames 10", "click CoinBag", "click CoinBag", "tap -80 0", "click Radar", "click Radar");
        for (int i = 0; i < 3; i++) session.Run("tap -80 40", "click Upgrade", "click Upgrade");
        string top = session.Run("tap -80 40", "show");
        // After three upgrades there is no Upgrade button. A refund of 448 is 70% of 640 if the
        // same refund rate holds.
        Assert.DoesNotContain("[Upgrade]", top);
        Assert.Contains("Sell - $ 448", top);
        Assert.Contains("$ : 360", top);
    }

    [Fact]
    public void BarrackUpgradePreviewShowsTheWarriorsTheUpgradeGives()
    {
        Session session = Session.Campaign("1");
        // The 100 frames give the barrack time to put its warriors out.
        session.Run("load PlayScene", "frames 10", "tap 100 250", "click Barrack", "click Barrack", "frames 100");
        // The first Upgrade click previews the upgraded warrior stats, and the second applies them
        // to each existing warrior.
        Assert.Contains("infoText: Name : Barrack     Summoned Warriors Health: 135     Damage : 14", session.Run("tap 110 270", "click Upgrade", "show"));
        session.Run("click Upgrade");
        Assert.All(Tower("Barrack").myWarriors, w => Assert.Equal(135, w.GetComponent<warriorScript>().myHealth));
        Assert.All(Tower("Barrack").myWarriors, w => Assert.Equal(14, w.GetComponent<warriorScript>().myAttack));
    }

    [Fact]
    public void BarrackRallyPointMovesOnlyToThePathWithinRange()
    {
        Session session = Session.Campaign("1");
        session.Run("load PlayScene", "frames 10", "tap 100 250", "click Barrack", "click Barrack", "frames 100");
        warriorScript[] warriors = Tower("Barrack").myWarriors.Select(w => w.GetComponent<warriorScript>()).ToArray();
        Assert.Equal(3, warriors.Length);
        // Three warriors start with rest position y 150.
        Assert.All(warriors, w => Assert.Equal(150, w.myInitPos.y));

        Assert.Contains("myMessage: Click on path within radius", session.Run("tap 110 270", "click Rally", "show"));
        // Neither the tap at 600 150 nor the one at 0 400 moves the rally point, and the info text
        // keeps asking for a path point.
        session.Run("tap 600 150", "tap 0 400");
        Assert.All(warriors, w => Assert.True(w.myInitPos.x <= 120));
        Assert.Contains("infoText: Click on path", session.Run("show"));
        // The tap at 180 150 is accepted: every warrior's rest x becomes at least 180 and the
        // prompt clears.
        session.Run("tap 180 150");
        Assert.All(warriors, w => Assert.True(w.myInitPos.x >= 180));
        Assert.DoesNotContain("infoText", session.Run("show"));
    }

    [Fact]
    public void TowersKillEveryEnemyAndWinWithThreeStars()
    {
        Session session = Session.Campaign("1");
        // Radar, Tesla and Barrack are built before Ready; 2800 frames let the level play out.
        string played = session.Run("load PlayScene", "frames 10", "tap -80 0", "click Radar", "click Radar", "tap -320 40", "click Tesla", "click Tesla",
            "tap 100 250", "click Barrack", "click Barrack", "click Ready", "frames 2800", "show");
        // Nine enemy deaths, all 20 lives kept, and three stars, which are saved to prefs as
        // easyCompaign1=3.
        Assert.Equal(9, played.Split('\n').Count(line => line.StartsWith("enemy death Sound")));
        Assert.Contains("sound: tesla1", played);
        Assert.Contains("soldier fight Sound", played);
        Assert.Contains("myLifetext: Life : 20", played);
        Assert.Contains("myStar3: image\n", played.Replace("\r", ""));
        Assert.Contains("easyCompaign1=3", session.SavedPrefs());
    }

    [Fact]
    public void ArmourCutsTeslaDamageUnlessTheChanceIgnoresIt()
    {
        Session session = Session.Campaign("2");
        // Campaign 2 enemies start at 250 health.
        session.Run("load PlayScene", "frames 10", "tap -320 40", "click Tesla", "click Tesla", "click Ready");
        Assert.True(session.FramesUntil(() => Session.Enemies().Any(e => e.myHealth < 250), 600));
        // Armour keeps 70% of a 75 Tesla hit, so the most hurt enemy is at 250 - 52.5 = 197.5.
        Assert.Equal(250 - 75 * 0.7f, Session.Enemies().Min(e => e.myHealth), 3);

        // With an ignore chance of 100, the next drop in total enemy health is the full 75.
        Tower("Tesla").armorIgnoreChance = 100;
        float before = Session.Enemies().Sum(e => e.myHealth);
        Assert.True(session.FramesUntil(() => Session.Enemies().Sum(e => e.myHealth) < before, 100));
        Assert.Equal(before - 75, Session.Enemies().Sum(e => e.myHealth), 3);
    }

    [Fact]
    public void HammerStrikesGroundEnemiesInRangeAndSkipsFlyingOnes()
    {
        Session session = Session.Campaign("3");
        string struck = session.Run("load PlayScene", "frames 10", "tap 560 260", "click Hammer", "click Hammer", "click Ready", "frames 900");
        Assert.Contains("hammer Sound", struck);
        bool flyerSeen = false;
        // Flyers are sampled every 20 frames for 1200 frames, and any flyer seen must still have
        // its full 200 health.
        for (int i = 0; i < 60; i++)
        {
            session.Run("frames 20");
            foreach (walkScript flyer in Session.Enemies().Where(e => e.isFlying))
            {
                flyerSeen = true;
                Assert.Equal(200, flyer.myHealth);
            }
        }
        Assert.True(flyerSeen);
    }

    [Fact]
    public void HammerDamageIsCutByTheArmourOfEachEnemyItHits()
    {
        Session session = Session.Campaign("2");
        session.Run("load PlayScene", "frames 10", "tap 560 260", "click Hammer", "click Hammer", "click Ready");
        System.Collections.Generic.Dictionary<walkScript, float> armour = new System.Collections.Generic.Dictionary<walkScript, float>();
        int strikesOnSeveral = 0;
        for (int frame = 0; frame < 1400; frame++)
        {
            foreach (walkScript enemy in Session.Enemies().Where(e => !armour.ContainsKey(e)))
            {
                // Each new enemy gets its own armour in order of appearance, 0, 0.1, 0.2 and so
                // on, recorded for the damage check.
                enemy.myArmorForHammer = armour.Count / 10f;
                armour[enemy] = enemy.myArmorForHammer;
            }
            // Health is snapshotted before each single frame, so any drop belongs to that frame.
            System.Collections.Generic.Dictionary<walkScript, float> before = Session.Enemies().ToDictionary(e => e, e => e.myHealth);
            session.Run("frames 1");
            walkScript[] hit = before.Keys.Where(e => e != null && e.myHealth < before[e]).ToArray();
            // The hammer deals 50 scaled by 1 - armour, so an enemy with armour 0.2 loses 40.
            // Enemies destroyed during the frame are skipped by the null check.
            Assert.All(hit, e => Assert.Equal(before[e] - 50 * (1 - armour[e]), e.myHealth, 3));
            if (hit.Length > 1) strikesOnSeveral++;
        }
        // At least one strike must hit several enemies at once, showing the cut is applied per
        // enemy.
        Assert.True(strikesOnSeveral > 0);
    }

    [Fact]
    public void KoboldSpeedsUpAsItIsHurtAndDragonideFadesAtLowHealth()
    {
        Session session = Session.Campaign("1");
        session.Run("load PlayScene", "frames 10", "click Ready", "frames 60");
        walkScript kobold = Session.Enemies().First();
        kobold.myHealth = 40;
        session.Run("frames 1");
        // A kobold set to 40 health moves at speed 72 on the next frame.
        Assert.Equal(72, kobold.mySpeed);

        Session second = Session.Campaign("2");
        second.Run("load PlayScene", "frames 10", "click Ready", "frames 60");
        walkScript dragonide = Session.Enemies().First();
        dragonide.myHealth = 70;
        second.Run("frames 1");
        // At 70 health the dragonide hides and is drawn at alpha 0.4; within 260 frames it is
        // visible again.
        Assert.False(dragonide.isCharacterVisible);
        Assert.Equal(0.4f, dragonide.myCharacter.GetComponent<SpriteRenderer>().color.a);
        second.Run("frames 260");
        Assert.True(dragonide.isCharacterVisible);
    }

    [Fact]
    public void KilledWereWolfLeavesTwoWolvesOnItsPath()
    {
        Session session = Session.Campaign("3");
        session.Run("load PlayScene", "frames 10", "click Ready");
        // Waits up to 200 frames for a WereWolf to appear, then 60 more before setting its health
        // to 0.
        Assert.True(session.FramesUntil(() => Session.Enemies().Any(e => e.myName == "WereWolf"), 200));
        walkScript wereWolf = Session.Enemies().First(e => e.myName == "WereWolf");
        session.Run("frames 60");
        wereWolf.myHealth = 0;
        string died = session.Run("frames 2");
        Assert.Contains("enemy death Sound", died);
        walkScript[] wolves = Session.Enemies().Where(e => e.myName == "Wolf").ToArray();
        Assert.Equal(2, wolves.Length);
        // Both wolves reuse the WereWolf's path array and are active at x 450.
        Assert.All(wolves, w => Assert.Same(wereWolf.myPath, w.myPath));
        Assert.All(wolves, w => Assert.True(w.gameObject.activeSelf && w.transform.position.x == 450));
    }

    [Fact]
    public void WarriorsHoldAnEnemyWhichWalksOnWhenTheyDie()
    {
        Session session = Session.Campaign("1");
        session.Run("load PlayScene", "frames 10", "click Ready", "click Warrior", "tap -400 -150");
        Assert.True(session.FramesUntil(() => Session.Enemies().Any(e => e.myWarrior != null), 400));
        walkScript held = Session.Enemies().First(e => e.myWarrior != null);
        Vector3 where = held.transform.position;
        string fight = session.Run("frames 40");
        Assert.Contains("soldier fight Sound", fight);
        // While the warriors fight it, the held enemy stays at the same position for 40 frames.
        Assert.Equal(where, held.transform.position);

        // Setting every warrior's health to 0 frees the enemy within three frames: myWarrior
        // clears, speed is at least 60, and it moves again.
        foreach (warriorScript warrior in Session.Warriors()) warrior.myHealth = 0;
        session.Run("frames 3");
        Assert.True(held.myWarrior == null);
        Assert.True(held.mySpeed >= 60);
        Assert.NotEqual(where, held.transform.position);
    }

    [Fact]
    public void VampireHealsWhenItHitsAWarrior()
    {
        Session session = Session.Campaign("4");
        session.Run("load PlayScene", "frames 10", "click Ready", "click Warrior", "tap -450 -150");
        Assert.True(session.FramesUntil(() => Session.Enemies().Any(e => e.myName == "Vampire" && e.myWarrior != null), 600));
        walkScript vampire = Session.Enemies().First(e => e.myName == "Vampire" && e.myWarrior != null);
        vampire.myHealth = 100;
        // A vampire set to 100 health must gain health within 60 frames while fighting a warrior.
        Assert.True(session.FramesUntil(() => vampire.myHealth > 100, 60));
    }

    [Fact]
    public void WarriorPowerSummonsTwoDecayingWarriorsAndCoolsDown()
    {
        Session session = Session.Campaign("1");
        string asked = session.Run("load PlayScene", "frames 10", "click Ready", "click Warrior", "show");
        Assert.Contains("myMessage: Tap on path to summon warrior", asked);
        Assert.Contains("WarriorMask: image\n", asked.Replace("\r", ""));
        session.Run("tap -400 -150");
        warriorScript[] warriors = Session.Warriors();
        Assert.Equal(2, warriors.Length);
        // Both summoned warriors stand within 45 units of the tapped point.
        Assert.All(warriors, w => Assert.True(Vector2.Distance(w.transform.position, new Vector2(-400, -150)) <= 45));
        session.Run("frames 100");
        // The warriors decay to 90 health after 100 frames. While paused with Escape, they keep 90
        // for 300 frames.
        Assert.All(warriors, w => Assert.Equal(90, w.myHealth, 0));
        session.Run("key Escape", "frames 300");
        Assert.All(warriors, w => Assert.Equal(90, w.myHealth, 0));
        session.Run("click Resume");
        // After Resume the cooldown mask is 0.8 filled, and 600 frames later the mask is gone.
        Assert.Contains("WarriorMask: image fill 0.8", session.Run("show"));
        Assert.DoesNotContain("WarriorMask", session.Run("frames 600", "show"));
    }

    [Fact]
    public void EarthquakeHitsGroundEnemiesWithin150AndLeavesAFadingCrack()
    {
        Session session = Session.Campaign("1");
        session.Run("load PlayScene", "frames 10", "click Ready", "frames 140");
        walkScript near = Session.Enemies()[0], far = Session.Enemies()[1];
        // The tap lands 150 units to the right of the near enemy at y -150. The near enemy drops
        // from 100 to 40, the far one keeps 100, and the crack and cooldown mask appear.
        string shaken = session.Run("click EarthQuake", "tap " + (near.transform.position.x + 150) + " -150", "show", "objects");
        Assert.Contains("earthQuakeCrack(Clone)", shaken);
        Assert.Contains("EarthQuakeMask: image", shaken);
        Assert.Equal(40, near.myHealth, 0);
        Assert.Equal(100, far.myHealth);
        // The crack is removed within 260 frames.
        Assert.DoesNotContain("earthQuakeCrack", session.Run("frames 260", "objects"));
    }

    [Fact]
    public void TapOffThePathCancelsAPower()
    {
        Session session = Session.Campaign("1");
        // Taps at 0 0 lie off the path, so both powers are cancelled: no cooldown masks, no crack
        // and no summoned warriors.
        string cancelled = session.Run("load PlayScene", "frames 10", "click Ready", "click EarthQuake", "tap 0 0", "click Warrior", "tap 0 0", "frames 1", "show", "objects");
        Assert.DoesNotContain("EarthQuakeMask", cancelled);
        Assert.DoesNotContain("WarriorMask", cancelled);
        Assert.DoesNotContain("earthQuakeCrack", cancelled);
        Assert.DoesNotContain("warrior(Clone)", cancelled);
    }
}
