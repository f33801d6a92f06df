/*
 * Builds the level scene, together with small helpers for image and audio nodes and two builders
 * shared with the menus. PlayScene creates a zoomable camera, the ad manager, a canvas of HUD
 * texts, buttons and panels wired into EventManagerScript, a sound manager with one AudioSource
 * node per sound, and finally the GameManager. Most panels start inactive. The seven true-mark
 * images are stored in myTrueMarks as their buttons are built, and the click handlers read that
 * array only when a click happens. Overview assigns fields by name through Engine.SetField, so it
 * works for any manager component that has the myEnemyOverView_ fields.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static Image Picture(string name, GameObject parent)
    {
        return Node(name, parent).AddComponent<Image>();
    }

    /// <summary>
    /// Each sound is a child node carrying an AudioSource. The node is returned, not the
    /// AudioSource, because the sound manager's fields hold GameObjects.
    /// </summary>
    static GameObject Sound(string name, GameObject parent)
    {
        GameObject source = Node(name, parent);
        source.AddComponent<AudioSource>();
        return source;
    }

    /// <summary>
    /// A level: the event manager first (its Start clears the wave info that the parser then
    /// fills), the sound manager, then the GameManager with myXmlParser before gameManagerScript,
    /// so that gameManagerScript.Start copies the level's startLife into myMaxLife.
    /// </summary>
    static void PlayScene()
    {
        // Unlike the Camera helper, the level camera also gets zoomCamera on the same object; z =
        // -10 keeps the camera in front of the scene.
        Node("Main Camera", null, "MainCamera").AddComponent<Camera>().gameObject.AddComponent<zoomCamera>().transform.position = new Vector3(0, 0, -10);
        AdManager();
        GameObject canvas = Node("Canvas");
        EventManagerScript events = Node("EventManager", null, "EventManager").AddComponent<EventManagerScript>();

        // The tower prices are set here on the component, as the inspector would set them.
        events.hammerTowerCost = 120;
        events.teslaTowerCost = 100;
        events.radarTowerCost = 90;
        events.barrackTowerCost = 70;
        // Slots 0 to 3 hold the build-panel marks (Hammer, Tesla, Radar, Barrack), 4 the upgrade
        // mark, 5 the sell mark and 6 the rally mark.
        events.myTrueMarks = new GameObject[7];

        events.availableCoinsText = Label("availableCoinsText", canvas);
        events.myLifetext = Label("myLifetext", canvas);
        events.myWaveText = Label("myWaveText", canvas);
        events.myWaveInfoPanel = Node("WaveInfoPanel", canvas);
        events.myWaveInfoText = Label("myWaveInfoText", events.myWaveInfoPanel);
        events.myWaveInfoPanelAlternate = Picture("WaveInfoPanelAlternate", canvas).gameObject;
        events.myMessage = Label("myMessage", canvas).gameObject;

        events.myReadyBtn = Press("Ready", canvas, events.onReadyBtnClicked).gameObject;
        events.myPauseBtn = Press("Pause", canvas, events.onPauseBtnClicked).gameObject;
        events.myWarriorBtn = Press("Warrior", canvas, events.onWarriorBtnClicked).gameObject;
        events.myWarriorBtnMask = Picture("WarriorMask", events.myWarriorBtn).gameObject;
        events.myEarthBtn = Press("EarthQuake", canvas, events.onEarthQuakeGenerateBtnClicked).gameObject;
        events.myEarthMaskBtn = Picture("EarthQuakeMask", events.myEarthBtn).gameObject;
        events.myLifeBagBtn = Press("LifeBag", canvas, events.OnLifeBtnClicked);
        events.myLifeBtnText = Label("myLifeBtnText", events.myLifeBagBtn.gameObject);
        events.myCoinBagBtn = Press("CoinBag", canvas, events.OnCoinBtnClicked);
        events.myCoinBtnText = Label("myCoinBtnText", events.myCoinBagBtn.gameObject);

        events.myTowerGenerationPanel = Node("TowerGenerationPanel", canvas, null, false);
        // Each lambda indexes myTrueMarks when it is clicked, not when it is created. That matters
        // because TowerButton stores the mark in the slot only after this lambda already exists.
        events.myHammerTowerGenerationText = TowerButton("Hammer", 0, events, () => events.onHammerGeneration(events.myTrueMarks[0]));
        events.myTeslaTowerGenerationText = TowerButton("Tesla", 1, events, () => events.onTeslaGeneration(events.myTrueMarks[1]));
        events.myRadarTowerGenerationText = TowerButton("Radar", 2, events, () => events.onRadarGeneration(events.myTrueMarks[2]));
        events.myBarrackTowerGenerationText = TowerButton("Barrack", 3, events, () => events.onBarrackGeneration(events.myTrueMarks[3]));

        events.myInfoWindow = Node("InfoWindow", canvas, null, false);
        events.infoText = Label("infoText", events.myInfoWindow);

        events.myTowerUpgradePanel = Node("TowerUpgradePanel", canvas, null, false);
        // The same deferred read applies here: slot 4 is filled two lines below, after the lambda
        // is built.
        events.myUpgradeBtn = Press("Upgrade", events.myTowerUpgradePanel, () => events.onTowerUpgrade(events.myTrueMarks[4])).gameObject;
        events.myUpgradeBtnText = Label("myUpgradeBtnText", events.myUpgradeBtn);
        events.myTrueMarks[4] = Picture("UpgradeTrueMark", events.myUpgradeBtn).gameObject;
        // The Sell button itself is not stored; only its text and its true mark are.
        GameObject sell = Press("Sell", events.myTowerUpgradePanel, () => events.onTowerSellBtn(events.myTrueMarks[5])).gameObject;
        events.mysellBtnText = Label("mysellBtnText", sell);
        events.myTrueMarks[5] = Picture("SellTrueMark", sell).gameObject;
        events.myRallyBtn = Press("Rally", events.myTowerUpgradePanel, () => events.onRallySet(events.myTrueMarks[6])).gameObject;
        events.myTrueMarks[6] = Picture("RallyTrueMark", events.myRallyBtn).gameObject;

        // The loading panel starts active, unlike the other panels, and holds a percentage label
        // and a Slider node.
        events.loadingpanel = Node("LoadingPanel", canvas);
        events.myLoadingPercentageText = Label("myLoadingPercentageText", events.loadingpanel);
        events.myLoadingSlider = Node("LoadingSlider", events.loadingpanel).AddComponent<Slider>();

        events.myPausePanel = Node("PausePanel", canvas, null, false);
        Press("Resume", events.myPausePanel, events.onResumeBtnClicked);
        events.myMusicBtnText = Label("myMusicBtnText", Press("Music", events.myPausePanel, events.onMusicBtnClicked).gameObject);
        events.mySoundBtnText = Label("mySoundBtnText", Press("Sound", events.myPausePanel, events.onSoundBtnClicked).gameObject);
        events.myGameOverpanel = Node("GameOverPanel", canvas, null, false);
        Label("GameOverTitle", events.myGameOverpanel, "Game Over");
        events.myLevelCompletedPanel = Node("LevelCompletedPanel", canvas, null, false);
        Label("LevelCompletedTitle", events.myLevelCompletedPanel, "Level Completed");
        events.myStar1 = Picture("myStar1", events.myLevelCompletedPanel);
        events.myStar2 = Picture("myStar2", events.myLevelCompletedPanel);
        events.myStar3 = Picture("myStar3", events.myLevelCompletedPanel);
        // Each of the three panels gets its own Home and Retry buttons with the same names.
        // Because the panels start inactive, a click by name reaches only the buttons of whichever
        // panel is showing.
        foreach (GameObject panel in new[] { events.myPausePanel, events.myGameOverpanel, events.myLevelCompletedPanel })
        {
            Press("Home", panel, events.onHomeBtnClicked);
            Press("Retry", panel, events.onRetryBtnClicked);
        }

        events.myEnemyOverViewPanel = Node("EnemyOverViewPanel", canvas, null, false);
        // The overview labels and icon go inside a panel that starts hidden and is closed by
        // GotIt.
        Overview(events, events.myEnemyOverViewPanel);
        Press("GotIt", events.myEnemyOverViewPanel, events.onMyEnemyPanelGotItBtnClicked);

        // The node is tagged soundManager, and every sound node is its child.
        GameObject sounds = Node("soundManager", null, "soundManager");
        soundManagerScript soundManager = sounds.AddComponent<soundManagerScript>();
        soundManager.myBgMusicGo = Sound("bgMusic", sounds);
        soundManager.mySoldierAwakeGo = Sound("soldierAwake", sounds);
        soundManager.myHammerTowerAttackGo = Sound("hammerTowerAttack", sounds);
        soundManager.myWarHornGo = Sound("warHorn", sounds);
        soundManager.myGameWinGo = Sound("gameWin", sounds);
        soundManager.myGameOverSoundGo = Sound("gameOver", sounds);
        // Sounds with variants get a two-element array each.
        soundManager.mySoldierAttackGo = new[] { Sound("soldierAttack1", sounds), Sound("soldierAttack2", sounds) };
        soundManager.myDeathSoundGo = new[] { Sound("death1", sounds), Sound("death2", sounds) };
        soundManager.myTeslaSoundGo = new[] { Sound("tesla1", sounds), Sound("tesla2", sounds) };
        // A separate root node carries eventManagerScript, distinct from the EventManagerScript
        // built above.
        Node("soundEvents").AddComponent<eventManagerScript>();

        GameObject manager = Node("GameManager", null, "GameManager");
        manager.AddComponent<myXmlParser>();
        gameManagerScript game = manager.AddComponent<gameManagerScript>();
        game.myTowerRangeArea = Resources.Load<GameObject>("rangeArea");
        game.myEarthQuake = Resources.Load<GameObject>("earthQuakeCrack");
        // Both warrior slots get the same "warrior" prefab; the myWarriorClone array is indexed
        // here without being created.
        game.myWarriorClone[0] = Resources.Load<GameObject>("warrior");
        game.myWarriorClone[1] = Resources.Load<GameObject>("warrior");
    }

    /// <summary>A monster's overview, as the level and the monster cyclopedia show it: a text for each stat and an icon.</summary>
    static void Overview(Component manager, GameObject parent)
    {
        // Eleven stats, each made as a Label under parent. For "Health", both the field name and
        // the node name are "myEnemyOverView_Health", and the factory lambda receives that name.
        foreach (string stat in new[] { "Name", "Health", "lifeCost", "speed", "coins", "type", "Attack", "Tesla", "Radar", "Hammer", "Special" })
            Engine.SetField(manager, "myEnemyOverView_" + stat, "myEnemyOverView_" + stat, name => Label(name, parent).gameObject);
        // The icon uses the same mechanism, but its factory builds an Image node instead of a
        // Label.
        Engine.SetField(manager, "myEnemyOverView_Icon", "myEnemyOverView_Icon", name => Picture(name, parent).gameObject);
    }

    /// <summary>A tower button in the build panel with its price text and its true mark.</summary>
    static Text TowerButton(string tower, int mark, EventManagerScript events, System.Action onClick)
    {
        // The button goes under the build panel. Its true-mark Image child is stored at the given
        // slot, and the returned label, for example "myHammerTowerGenerationText", shows that
        // tower's text.
        GameObject button = Press(tower, events.myTowerGenerationPanel, onClick).gameObject;
        events.myTrueMarks[mark] = Picture(tower + "TrueMark", button).gameObject;
        return Label("my" + tower + "TowerGenerationText", button);
    }
}
