// The MainMenu scene: an orthographic camera at (0, 0, -100) looking along +z at the menu buttons, the options,
// and the level map around (10000, 10001, 10000).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void MainMenu()
    {
        Camera cam = Make.Camera("Main Camera", new Vector3(0, 0, -100f), true, 11f);
        mainMenuNew menu = Make.Add<mainMenuNew>(cam.gameObject);
        mapMover mover = Make.Add<mapMover>(cam.gameObject);
        menu.targetCamera = cam;

        GameObject buttons = Make.Obj("buttonContainer", new Vector3(-1.02f, 0, 0));
        string[] menuNames = { "CAMPAIGN", "SETTINGS", "LEADERBOARDS", "ControlsButton", "CreditsButton", "ACHIEVMENTS", "STORE" };
        menu.menuButtonsRender = menuNames.Select((n, i) => Make.Button(n, new Vector3(-1.02f + (i % 2 == 0 ? -4f : 4f), 6f - i * 2.2f, 0), new Vector3(6f, 1.8f, 1f), buttons.transform).renderer).ToArray();
        menu.storeButton = menu.menuButtonsRender[6].gameObject;
        menu.m_ArmouryButtonObject = menu.storeButton;
        menu.storeTex = Make.Texs("store", 2);
        menu.menuButtonActive = Make.Tex("menuButtonActive");
        menu.menuButtonNormal = Make.Tex("menuButtonNormal");

        GameObject coins = Make.Obj("TotalCoinsIcon", new Vector3(-14.82935f, 8.87138f, 0));
        coins.AddComponent<BoxCollider>().size = new Vector3(4f, 2f, 1f);
        menu.coinText = Make.Text("coinText", new Vector3(-12.5f, 8.87138f, 0), "", coins.transform);
        menu.totalCoins = coins;

        GameObject mapScaler = Make.Obj("mapScaler", new Vector3(-16.5087f, 10.86f, 138.5142f));
        GameObject finish = Make.Obj("menuBackground", new Vector3(0, 0, 50f));
        finish.tag = "Finish";
        finish.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

        GameObject options = Make.Obj("OptionsContainer", new Vector3(-70, 3.59f, -24.41279f));
        GameObject optionContainer = Make.Obj("optionContainer", new Vector3(-70, 3.59f, -24.41279f), options.transform);
        optionContainer.transform.localScale = Vector3.zero;
        menu.optionContainer = optionContainer;
        menu.optionScreen = options;
        menu.musicText = Make.Text("musicText", Vector3.zero, "", Make.Button("Music", new Vector3(-70, 5f, -24.41279f), new Vector3(4f, 2f, 1f), optionContainer.transform).transform);
        menu.soundText = Make.Text("soundText", Vector3.zero, "", Make.Button("Sound", new Vector3(-70, 2f, -24.41279f), new Vector3(4f, 2f, 1f), optionContainer.transform).transform);
        menu.musicText.transform.localPosition = Vector3.zero;
        menu.soundText.transform.localPosition = Vector3.zero;
        menu.musicTex = Make.Texs("music", 2);
        menu.soundTex = Make.Texs("sound", 2);
        menu.FshareActive = Make.Texs("Fshare", 2);
        menu.backTex = Make.Texs("back", 2);
        menu.backMat = new Material();

        GameObject back = Make.Obj("backButtons", Vector3.zero);
        string[] backNames = { "Back_Controls", "Back_Credits", "backButton", "Back_Settings", "achievementbackButton" };
        menu.backButtonsRender = backNames.Select(n => Make.Obj(n + "Art", Vector3.zero, back.transform).AddComponent<MeshRenderer>()).ToArray();
        menu.backObject = back;

        GameObject map = Make.Obj("mapMover", Vector3.zero);
        mover.mapObject = map.transform;
        mover.xLimit = new[] { -8.39f, 8.39f };
        mover.yLimit = new[] { 0f, 18.4f };
        mover.movementSpeed = 1f;
        menu.level1 = Make.Obj("level1", new Vector3(10000f, 10001f, 10100f), map.transform);
        menu.level2 = Make.Obj("level2", new Vector3(10000f, 10001f, 10100f), map.transform);
        menu.level1Buttons = Make.Obj("level1Buttons", new Vector3(10000f, 10001f, 10100f), map.transform);
        menu.level2Buttons = Make.Obj("level2Buttons", new Vector3(10000f, 10001f, 10100f), map.transform);
        menu.level1Buttons.SetActive(false);
        menu.level2Buttons.SetActive(false);
        menu.level1Render = new Renderer[0];
        menu.level2Render = new Renderer[0];
        menu.level1normal = Make.Texs("level1normal", 6);
        menu.level1active = Make.Texs("level1active", 6);
        menu.level2normal = Make.Texs("level2normal", 5);
        menu.level2active = Make.Texs("level2active", 5);
        menu.LevelStatDetails = new List<GameObject>();
        menu.lockObjects = new GameObject[0];
    }
}
