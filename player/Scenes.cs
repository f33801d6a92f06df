/*
 * Connects scene names to the builders that create them and provides the primitives every builder
 * uses. Register fills Engine.Scenes, which is where loading a scene by name looks up its builder.
 * Node creates each object with an optional parent, tag and active state. Label and Press put a
 * Text or a Button on a new node. HomePage lays out the first screen with its difficulty, setting
 * and tutorial panels.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes, built in C# as the editor would lay them out: the objects their scripts look up or
/// the inspector wires, and one button per public handler.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// The keys must equal the names passed to Application.LoadLevel. Registering again overwrites
    /// the same keys rather than adding entries.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["homePage"] = HomePage;
        Engine.Scenes["PlayScene"] = PlayScene;
        Engine.Scenes["levelSelectScene"] = LevelSelectScene;
        Engine.Scenes["starUpgradationScene"] = StarUpgradationScene;
        Engine.Scenes["shopScene"] = ShopScene;
        Engine.Scenes["MonsterCyclopedia"] = MonsterCyclopedia;
        Engine.Scenes["TowerCyclopedia"] = TowerCyclopedia;
        Engine.Scenes["TileWorldDemo"] = TileWorldDemo;
    }

    static GameObject Node(string name, GameObject parent = null, string tag = null, bool active = true)
    {
        GameObject node = new GameObject(name);
        // The parent is set before SetActive, so a node created inactive also hides every child
        // later added under it.
        if (parent != null) node.transform.parent = parent.transform;
        if (tag != null) node.tag = tag;
        node.SetActive(active);
        return node;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Node(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Press(string name, GameObject parent, Action onClick)
    {
        Button button = Node(name, parent).AddComponent<Button>();
        // The listener is the only action on the button; Player.Click invokes onClick on release.
        button.onClick.AddListener(onClick);
        return button;
    }

    static void Camera()
    {
        // A plain camera, without the zoomCamera that the level's camera gets.
        Node("Main Camera", null, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
    }

    static void AdManager()
    {
        Node("AdManager", null, "AdManager").AddComponent<AdManagerScript>();
    }

    static void HomePage()
    {
        Camera();
        AdManager();
        GameObject canvas = Node("Canvas");
        homeEventManagerScript home = Node("homeEventManager").AddComponent<homeEventManagerScript>();
        home.myEasyStar = Label("myEasyStar", canvas).gameObject;
        home.myMediumStar = Label("myMediumStar", canvas).gameObject;
        home.myHardStar = Label("myHardStar", canvas).gameObject;
        Press("Play", canvas, home.onPlayBtnClick);
        Press("Setting", canvas, home.OnSettingBtnClicked);
        Press("Tutorial", canvas, home.OnTutorialBtnClicked);
        Press("Facebook", canvas, home.OnFacebookBtnClicked);
        Press("Twitter", canvas, home.OnTwitterBtnClicked);
        Press("RateMe", canvas, home.OnRateMeBtnClicked);
        // RateMe and Rate are separate buttons wired to different handlers.
        Press("Rate", canvas, home.OnRateMeClicked);

        // The difficulty panel starts active, while the setting and tutorial panels start hidden.
        home.myPanel = Node("DifficultyPanel", canvas);
        Press("Easy", home.myPanel, home.onEasyBtnClick);
        Press("Medium", home.myPanel, home.onMediumBtnClick);
        Press("Hard", home.myPanel, home.onHardBtnClick);
        Press("ClosePanel", home.myPanel, home.onClosePanelBtnClick);

        home.mySettingPanel = Node("SettingPanel", canvas, null, false);
        home.myMusicBtnText = Label("myMusicBtnText", Press("Music", home.mySettingPanel, home.OnMusicBtnClicked).gameObject);
        home.mySoundBtnText = Label("mySoundBtnText", Press("Sound", home.mySettingPanel, home.OnSoundBtnClicked).gameObject);
        Press("SettingClose", home.mySettingPanel, home.OnSettingCloseBtnClicked);

        home.myTutorialpanel = Node("TutorialPanel", canvas, null, false);
        home.myTutorialPoints = new GameObject[3];
        for (int i = 0; i < 3; i++)
            home.myTutorialPoints[i] = Label("TutorialPage" + (i + 1), home.myTutorialpanel, "Tutorial page " + (i + 1) + " of 3").gameObject;
        Press("TutNext", home.myTutorialpanel, home.OnTutNextBtnClicked);
        Press("TutPrev", home.myTutorialpanel, home.OnTutPrevBtnClicked);
        Press("TutClose", home.myTutorialpanel, home.OnTutCloseBtnClicked);
    }
}
