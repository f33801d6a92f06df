/*
 * Builds the scenes reached from the menus: level select, star upgrades, shop, and the monster and
 * tower cyclopedias. Each builder makes a root Canvas and a separate manager node. It adds the
 * manager's script and fills its public fields with the labels, buttons, panels, sprites and
 * prefabs it creates. Each button is wired to one of that manager's handlers. Tab, UpgradePanel
 * and Sprites build the parts that repeat, and the upgrades table supplies the text of the upgrade
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void LevelSelectScene()
    {
        GameObject canvas = Node("Canvas");
        // The manager is a root object of its own, not a child of the canvas, so hiding canvas
        // panels never deactivates it.
        levelEventManagerScript levels = Node("levelEventManager").AddComponent<levelEventManagerScript>();
        levels.myLevelPanel = Node("LevelPanel", canvas);
        // Exactly five level buttons: i = 0 gives "Level1" and i = 4 gives "Level5". Each button
        // gets a myLevelPanelBtnScript alongside the Button that Press added.
        levels.myLevelPanelBtns = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            levels.myLevelPanelBtns[i] = Press("Level" + (i + 1), levels.myLevelPanel, levels.onLevelPanelBtnClick).gameObject;
            levels.myLevelPanelBtns[i].AddComponent<myLevelPanelBtnScript>();
        }
        // A prefab, not a scene object; it is loaded once here and stored for the manager to use.
        levels.myStar = Resources.Load<GameObject>("levelStar");
        // Created inactive, so this panel and everything built under it stays hidden until code
        // activates it.
        levels.myFinalPanel = Node("FinalPanel", canvas, null, false);
        levels.myLevelText = Label("myLevelText", levels.myFinalPanel);
        // The array order fixes the indices: 0 is Compaign, 1 is GoldenChallange and 2 is
        // PlatinumChallange.
        levels.myFinalPanelBtns = new[]
        {
            Press("Compaign", levels.myFinalPanel, levels.onCompaignBtnClicked).gameObject,
            Press("GoldenChallange", levels.myFinalPanel, levels.onGoldenChallangeBtnClicked).gameObject,
            Press("PlatinumChallange", levels.myFinalPanel, levels.onPlatinumChallangeBtnClicked).gameObject
        };
        // The Close button lives inside the final panel, so it is only clickable while that panel
        // is active; it is wired but kept in no field.
        Press("Close", levels.myFinalPanel, levels.onCloseBtnClicked);
        // These buttons sit directly on the canvas and stay active whichever panel is showing.
        Press("Back", canvas, levels.onBackBtnClicked);
        Press("Reload", canvas, levels.reloadLevel);
        Press("StarUpgrade", canvas, levels.onStarUpgradeBtnClicked);
        Press("MonsterCyclopedia", canvas, levels.onMonsterCyclopediaClicked);
        Press("TowerCyclopedia", canvas, levels.onTowerCyclopediaClicked);
        Press("Shop", canvas, levels.onShopBtnClicked);
    }

    /// <summary>What each of the five star upgrades of a tower does, as myTowerScript and EventManagerScript apply them.</summary>
    static readonly string[][] upgrades =
    {
        new[] { "10% off the price", "10% more attack", "15% chance to ignore armour", "10% more attack", "30% chance to ignore armour" },
        new[] { "10% off the price", "15% more warrior health", "30% more warrior attack", "another 10% off the price", "15% more warrior attack" }
    };

    /// <summary>
    /// Three sprites are loaded for the tab buttons. Then come four tabs and four upgrade panels,
    /// one of each per tower. Hammer, Radar and Tesla share the first row of upgrades; Barrack uses
    /// the second. Each panel's buttons and "Purchased" labels go into the matching manager arrays
    /// through out parameters.
    /// </summary>
    static void StarUpgradationScene()
    {
        GameObject canvas = Node("Canvas");
        starUpgradationEventManagerscript stars = Node("starUpgradationEventManager").AddComponent<starUpgradationEventManagerscript>();
        stars.myTotalStarText = Label("myTotalStarText", canvas);
        stars.activeBtnTexture = Resources.Load<Sprite>("activeBtn");
        stars.inActiveBtntexture = Resources.Load<Sprite>("inActiveBtn");
        stars.activeBtnTexture2 = Resources.Load<Sprite>("selectedBtn");
        stars.myHammerBtn = Tab("Hammer", canvas, stars.onHammerBtnClicked, out stars.myHammerBtnText);
        stars.myRadarBtn = Tab("Radar", canvas, stars.onRadarBtnClicked, out stars.myRadarBtnText);
        stars.myTeslaBtn = Tab("Tesla", canvas, stars.onTeslaBtnClicked, out stars.myTeslaBtnText);
        stars.myBarrackBtn = Tab("Barrack", canvas, stars.onBarrackBtnClicked, out stars.myBarrackBtnText);
        // All four panels are created active; which one is showing afterwards is left to the
        // manager's handlers.
        stars.myHammerPanel = UpgradePanel("Hammer", canvas, stars, upgrades[0], out stars.myHammerPanelBtns, out stars.myHammerPanelBtnPurchasedMessage);
        stars.myRadarPanel = UpgradePanel("Radar", canvas, stars, upgrades[0], out stars.myRadarPanelBtns, out stars.myRadarPanelBtnPurchasedMessage);
        stars.myTeslaPanel = UpgradePanel("Tesla", canvas, stars, upgrades[0], out stars.myTeslaPanelBtns, out stars.myTeslaPanelBtnPurchasedMessage);
        stars.myBarrackPanel = UpgradePanel("Barrack", canvas, stars, upgrades[1], out stars.myBarrackPanelBtns, out stars.myBarrackPanelBtnPurchasedMessage);
        // The label is a child of the FinalUpgrade button, so it shows and hides with the button.
        stars.myFinalUpgradeBtn = Press("FinalUpgrade", canvas, stars.onFinalUpgradeBtnClicked).gameObject;
        stars.myFinalUpgradeBtnText = Label("myFinalUpgradeBtnText", stars.myFinalUpgradeBtn);
        Press("Back", canvas, stars.onBackBtnClicked);
        Press("Reset", canvas, stars.onResetBtnClicked);
    }

    /// <summary>
    /// Makes a tab button that also carries an Image, and hands back its caption label. For tower
    /// "Radar" the label is named "myRadarBtnText" and reads "Radar".
    /// </summary>
    static Button Tab(string tower, GameObject canvas, System.Action onClick, out Text text)
    {
        Button tab = Press(tower, canvas, onClick);
        tab.gameObject.AddComponent<Image>();
        text = Label("my" + tower + "BtnText", tab.gameObject, tower);
        return tab;
    }

    /// <summary>A tower's panel: upgrade buttons costing 1 to 5 stars, each with its purchased message.</summary>
    static GameObject UpgradePanel(string tower, GameObject canvas, starUpgradationEventManagerscript stars, string[] descriptions, out GameObject[] buttons, out GameObject[] purchased)
    {
        // Both arrays hold five entries, and index i matches description i and a cost of i + 1
        // stars.
        GameObject panel = Node(tower + "Panel", canvas);
        buttons = new GameObject[5];
        purchased = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // The cost is copied into a variable scoped to this iteration. Each lambda therefore
            // captures its own value, whereas a captured i would be the shared loop variable,
            // equal to 5 once the loop ends. For example, i = 2 makes "Upgrade3", whose click
            // passes 3.
            int cost = i + 1;
            buttons[i] = Press("Upgrade" + cost, panel, () => stars.onPanelUpgradeBtnClicked(cost)).gameObject;
            buttons[i].AddComponent<Image>();
            // For cost 1 the caption is "10% off the price - 1 star"; for cost 2 or more the word
            // becomes "stars".
            Label("Description", buttons[i], descriptions[i] + " - " + cost + " star" + (cost > 1 ? "s" : ""));
            // The purchased label is a child of its upgrade button and starts active with the
            // fixed text "Purchased".
            purchased[i] = Label("Purchased", buttons[i], "Purchased").gameObject;
        }
        return panel;
    }

    /// <summary>
    /// Builds the shop: a gem count label, two purchase buttons with fixed captions, a warning
    /// label, two availability labels and a Back button, all wired to the shop manager.
    /// </summary>
    static void ShopScene()
    {
        GameObject canvas = Node("Canvas");
        shopEventManager shop = Node("shopEventManager").AddComponent<shopEventManager>();
        shop.myAvailableGemsText = Label("myAvailableGemsText", canvas);
        shop.myCoinBagBtn = Press("CoinBag", canvas, shop.OnCoinBagBtnClicked);
        Label("Description", shop.myCoinBagBtn.gameObject, "Coin bag: 350 coins in a level - 75 gems");
        shop.myLifeBagBtn = Press("LifeBag", canvas, shop.OnLifebagBtnClicked);
        Label("Description", shop.myLifeBagBtn.gameObject, "Life bag: 4 lives in a level - 75 gems");
        // The warning is created active with its text already set; the manager receives it as a
        // GameObject.
        shop.myWarningMsg = Label("myWarningMsg", canvas, "Not enough gems").gameObject;
        shop.myCoinBagAvilableText = Label("myCoinBagAvilableText", canvas).gameObject;
        shop.myLifeBagAvilableText = Label("myLifeBagAvilableText", canvas).gameObject;
        Press("Back", canvas, shop.OnBackBtnClicked);
    }

    /// <summary>
    /// Builds the monster cyclopedia. The manager gets a fixed list of six monster names, an unlock
    /// hint, the stat labels and icon made by Overview directly on the canvas, and Next, Prev and
    /// Back buttons.
    /// </summary>
    static void MonsterCyclopedia()
    {
        GameObject canvas = Node("Canvas");
        monsterEventManager monsters = Node("monsterEventManager").AddComponent<monsterEventManager>();
        monsters.myMonsters = new[] { "Kobold", "Dragonide", "Vampire", "WereWolf", "Wolf", "Fire Demon" };
        monsters.myUnlockCharacterText = Label("myUnlockCharacterText", canvas, "Meet this monster in a level to unlock it").gameObject;
        // Overview is shared with the level scene; here the labels go straight onto the canvas
        // rather than into a panel.
        Overview(monsters, canvas);
        Press("Next", canvas, monsters.onNextBtnClicked);
        Press("Prev", canvas, monsters.onPrevBtnClicked);
        Press("Back", canvas, monsters.onBackBtnClicked);
    }

    /// <summary>The towers' Awake looks up the soundManager object; the scene has one, without a sound manager on it.</summary>
    static void TowerCyclopedia()
    {
        // This node is created before anything else in the scene.
        Node("soundManager", null, "soundManager");
        GameObject canvas = Node("Canvas");
        towerEventManager towers = Node("towerEventManager").AddComponent<towerEventManager>();
        // Four rows; index i in every one of these arrays refers to the children of "Row" + (i +
        // 1), so row 0 holds the first image and its five labels.
        towers.myTowerImages = new Image[4];
        towers.myLevel = new Text[4];
        towers.mySpeed = new Text[4];
        towers.myPrice = new Text[4];
        towers.myRange = new Text[4];
        towers.myAttack = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject row = Node("Row" + (i + 1), canvas);
            towers.myTowerImages[i] = Picture("myTowerImage", row);
            towers.myLevel[i] = Label("myLevel", row);
            towers.mySpeed[i] = Label("mySpeed", row);
            towers.myPrice[i] = Label("myPrice", row);
            towers.myRange[i] = Label("myRange", row);
            towers.myAttack[i] = Label("myAttack", row);
        }
        // Each tower gets four sprites, for example hammer0 to hammer3, through Sprites.
        towers.myHammerSprites = Sprites("hammer");
        towers.myRadarSprites = Sprites("radar");
        towers.myTeslaSprites = Sprites("tesla");
        towers.myBarrackSprites = Sprites("barrack");
        // Tower prefabs are loaded from Resources paths and stored on the manager; nothing is
        // instantiated here.
        towers.myHammerTower = Resources.Load<GameObject>("TowerPrefabs/HammerTower");
        towers.myRadarTower = Resources.Load<GameObject>("TowerPrefabs/RadarTower");
        towers.myTeslaTower = Resources.Load<GameObject>("TowerPrefabs/TeslaTower");
        towers.myBarrackTower = Resources.Load<GameObject>("TowerPrefabs/barrackTower");
        Press("Hammer", canvas, towers.OnHammerBtnClicked);
        Press("Radar", canvas, towers.OnRadarBtnClicked);
        Press("Tesla", canvas, towers.OnTeslaBtnClicked);
        Press("Barrack", canvas, towers.OnBarrackBtnClicked);
        Press("Back", canvas, towers.OnBackBtnClicked);
    }

    /// <summary>
    /// Resources.Load returns null for a name it cannot find, so a missing sprite leaves a null at
    /// that index rather than a shorter array.
    /// </summary>
    static Sprite[] Sprites(string tower) => new[] { Resources.Load<Sprite>(tower + "0"), Resources.Load<Sprite>(tower + "1"), Resources.Load<Sprite>(tower + "2"), Resources.Load<Sprite>(tower + "3") };
}
