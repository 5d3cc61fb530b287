// The MainMenu scene: an orthographic camera at (0, 0, -100) looking along +z at the menu buttons, the options,
// and the level map around (10000, 10001, 10000).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void MainMenu()
    {
        // Orthographic size 11 makes the view 22 world units tall. Make.Camera also tags this
        // camera MainCamera and gives it the AudioListener.
        Camera cam = Make.Camera("Main Camera", new Vector3(0, 0, -100f), true, 11f);
        // Both menu scripts go on the camera's own GameObject.
        mainMenuNew menu = Make.Add<mainMenuNew>(cam.gameObject);
        mapMover mover = Make.Add<mapMover>(cam.gameObject);
        menu.targetCamera = cam;
        menu.LeaderBoardScreenPrefab = Engine.Prefab(LeaderBoardScreen);

        GameObject buttons = Make.Obj("buttonContainer", new Vector3(-1.02f, 0, 0));
        GameObject options = Make.Obj("OptionsContainer", new Vector3(-70, 3.59f, -24.41279f));
        GameObject optionContainer = Make.Obj("optionContainer", options.transform.position, options.transform);
        string[] menuNames = { "CAMPAIGN", "SETTINGS", "LEADERBOARDS", "ControlsButton", "CreditsButton", "ACHIEVMENTS", "STORE" };
        // Indices 3 and 4 (ControlsButton, CreditsButton) go into optionContainer at options.x +
        // 22, so they show and hide with the options. The rest alternate left and right of
        // buttonContainer by the parity of their index. Each index drops y by 2.2: CAMPAIGN (0)
        // lands at (-5.02, 6), SETTINGS (1) at (2.98, 3.8) and STORE (6) at (-5.02, -7.2). The
        // array keeps the order of menuNames, so index 6 is the STORE renderer.
        menu.menuButtonsRender = menuNames.Select((n, i) => i == 3 || i == 4
            ? Make.Button(n, options.transform.position + new Vector3(22f, 6f - i * 2.2f, 0), new Vector3(6f, 1.8f, 1f), optionContainer.transform).renderer
            : Make.Button(n, new Vector3(-1.02f + (i % 2 == 0 ? -4f : 4f), 6f - i * 2.2f, 0), new Vector3(6f, 1.8f, 1f), buttons.transform).renderer).ToArray();
        // The store button also serves as the armoury button, so both fields point at one
        // GameObject.
        menu.storeButton = menu.menuButtonsRender[6].gameObject;
        menu.m_ArmouryButtonObject = menu.storeButton;
        menu.storeTex = Make.Texs("store", 2);
        menu.menuButtonActive = Make.Tex("menuButtonActive");
        menu.menuButtonNormal = Make.Tex("menuButtonNormal");

        GameObject coins = Make.Obj("TotalCoinsIcon", new Vector3(-14.82935f, 8.87138f, 0));
        // The collider gives the coin icon a 4 by 2 hit area. Make.Obj adds no renderer, so the
        // icon has none of its own.
        coins.AddComponent<BoxCollider>().size = new Vector3(4f, 2f, 1f);
        menu.coinText = Make.Text("coinText", new Vector3(-12.5f, 8.87138f, 0), "", coins.transform);
        menu.totalCoins = coins;

        Make.Obj("mapScaler", new Vector3(-16.5087f, 10.86f, 138.5142f));
        Make.Obj("Title", new Vector3(8.4f, 9f, 0));
        // At z = 50 the background lies 150 units in front of the camera, behind the buttons at z
        // = 0.
        GameObject finish = Make.Obj("menuBackground", new Vector3(0, 0, 50f));
        finish.tag = "Finish";
        finish.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

        // Options: music and sound toggles, controls, credits and back, in a container that SETTINGS scales up.
        menu.optionContainer = optionContainer;
        menu.optionScreen = options;
        // The Music button lands at options + (14, 3, 0), which is (-56, 6.59, -24.41), and the
        // Sound button 3 below it.
        menu.musicText = Make.Text("musicText", Vector3.zero, "", Make.Button("Music", options.transform.position + new Vector3(14f, 3f, 0), new Vector3(4f, 2f, 1f), optionContainer.transform).transform);
        menu.soundText = Make.Text("soundText", Vector3.zero, "", Make.Button("Sound", options.transform.position + new Vector3(14f, 0f, 0), new Vector3(4f, 2f, 1f), optionContainer.transform).transform);
        // Make.Text places each label at world zero even under a parent, so these resets move each
        // label onto its button's centre.
        menu.musicText.transform.localPosition = Vector3.zero;
        menu.soundText.transform.localPosition = Vector3.zero;
        GameObject backSettings = Make.Button("Back_Settings", options.transform.position + new Vector3(30f, -3f, 0), new Vector3(4f, 2f, 1f), optionContainer.transform);
        // The container collapses only after its children are placed. Their local offsets are
        // therefore the ones computed at scale 1, and they come back when the container is scaled
        // up again.
        optionContainer.transform.localScale = Vector3.zero;
        menu.musicTex = Make.Texs("music", 2);
        menu.soundTex = Make.Texs("sound", 2);
        menu.backTex = Make.Texs("back", 2);
        menu.backMat = new Material();

        GameObject controlScreen = Make.Obj("ControlScreen", new Vector3(0, 0, -40f));
        controlScreen.AddComponent<MeshRenderer>();
        // At zero scale the control screen stays active but out of sight.
        controlScreen.transform.localScale = Vector3.zero;
        GameObject creditsScreen = Make.Obj("CreditsScreen", new Vector3(-50, -20, 0));
        Credits credits = creditsScreen.AddComponent<Credits>();
        credits.m_CreditsDisplay = Make.Text("Credits", creditsScreen.transform.position, "", creditsScreen.transform);
        // Credits.txt is read from the program's base directory while the scene is built, and
        // File.ReadAllText throws if the file is missing.
        credits.m_CreditsTextFile = new TextAsset(System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Credits.txt")));
        credits.enabled = false;
        // The two back buttons share one spot and have no parent, so they neither move nor scale
        // with the screens.
        GameObject backControls = Make.Button("Back_Controls", new Vector3(-120.97f, -7.33f, 25.027f), new Vector3(4f, 2f, 1f));
        GameObject backCredits = Make.Button("Back_Credits", new Vector3(-120.97f, -7.33f, 25.027f), new Vector3(4f, 2f, 1f));

        // Achievements: the creator prefab with its block prefab, and the back button it shows.
        GameObject achieveBack = Make.Button("achievementbackButton", new Vector3(-16f, -9f, -10f), new Vector3(4f, 2f, 1f));
        // The button starts inactive, and the host's tap and show commands pass over inactive
        // objects.
        achieveBack.SetActive(false);
        menu.achieveBackButton = achieveBack;
        // The creator and its block are built by nested Engine.Prefab builders. The creator gets
        // 12 icon textures, achievement0 to achievement11.
        menu.achiveCreator = Engine.Prefab(() =>
        {
            GameObject creator = Make.Obj("achiveCreator", new Vector3(-4f, 0f, -5f));
            achivementBlockCreator c = creator.AddComponent<achivementBlockCreator>();
            c.achiveIcons = Make.Texs("achievement", 12);
            c.achivementBlockObj = Engine.Prefab(() =>
            {
                GameObject block = Make.Obj("achivementBlock", Vector3.zero);
                achivementBlock b = block.AddComponent<achivementBlock>();
                b.iconRender = Make.Obj("icon", new Vector3(-6f, 0, 0), block.transform).AddComponent<MeshRenderer>();
                b.titleText = Make.Text("title", new Vector3(-4f, 0.8f, 0), "", block.transform);
                b.descriptionText = Make.Text("description", new Vector3(-4f, -0.6f, 0), "", block.transform);
                b.valueText = Make.Text("value", new Vector3(6f, 0, 0), "", block.transform);
                // The list starts high enough that its 27-unit scroll brings the last block onto the screen.
                block.transform.position = new Vector3(0, 5f, 0);
                return block;
            });
            return creator;
        });
        Make.Obj("achievementTester", Vector3.zero).AddComponent<testAchievement>();

        // Share buttons.
        menu.FshareActive = Make.Texs("Fshare", 2);
        // The share buttons have no parent and sit along the bottom right at y = -9.
        Make.Button("Fshare", new Vector3(12f, -9f, 0), new Vector3(2.5f, 2f, 1f));
        Make.Button("Finvite", new Vector3(15f, -9f, 0), new Vector3(2.5f, 2f, 1f));

        GameObject back = Make.Obj("backButtons", Vector3.zero);
        // Five renderers in a fixed order: controls back, credits back, the art under backButtons,
        // settings back, achievements back.
        menu.backButtonsRender = new[] { backControls.renderer, backCredits.renderer, Make.Obj("backButtonArt", Vector3.zero, back.transform).AddComponent<MeshRenderer>(), backSettings.renderer, achieveBack.renderer };
        menu.backObject = back;

        GameObject music = Make.Obj("MenuMusic", Vector3.zero);
        // The clip is an empty placeholder named menuMusic.
        music.AddComponent<AudioSource>().clip = new AudioClip { name = "menuMusic" };
        music.AddComponent<MenuBGMusicHandler>();
        // The map and the coin shop are built last, around (10000, 10001, 10100) and (20000,
        // 20000, 20100), far from the menu at the origin. Both reuse this scene's camera and menu
        // script.
        Map(menu, mover);
        CoinShop(cam, new Vector3(20000f, 20000f, 20100f));
    }
}
