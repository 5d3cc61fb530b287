// The armoury ("store") scene, the coin shop ("inAppScene") and the coin-shop screen of MainMenu at x = 20000.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// PowerUps and CountKeys are parallel: CountKeys[i] names the count text under the button of
    /// PowerUps[i].
    /// </summary>
    static readonly string[] PowerUps = { "catapult", "explosiveTip", "healthpotion", "rapidFire", "reginoffire", "splitShot" };
    static readonly string[] CountKeys = { "catapultCount", "explosiveTipCount", "healthpotionCount", "rapidFireCount", "reginofFireCount", "splitShotCount" };

    /// <summary>The armoury, seen from z = -33: the hero models and buttons in front with the weapons panel
    /// 34 degrees to the left and the upgrades panel 34 degrees to the right.</summary>
    static void Store()
    {
        // The camera is perspective with a 60-degree field of view, 33 units behind the origin
        // where the heroes stand.
        Camera cam = Make.Camera("Main Camera", new Vector3(0, 0, -33f), false, 60f);
        menuControl menu = cam.gameObject.AddComponent<menuControl>();
        menu.targetCamera = cam;
        // The back button and the coins are seen by a camera of their own that does not turn, so they stay on the screen.
        menu.coinsCamera = Make.Obj("coinsCamera", new Vector3(0, 1000f, 0)).AddComponent<Camera>();
        menu.coinsCamera.orthographic = true;
        menu.coinsCamera.orthographicSize = 11f;
        // Depth 1 draws this camera after cameras of lower depth, so the overlay lies on top of
        // the main view.
        menu.coinsCamera.depth = 1f;
        // overlay is the point 10 in front of the coins camera, (0, 1000, 10), and the overlay
        // items are placed around it.
        Vector3 overlay = menu.coinsCamera.transform.position + new Vector3(0, 0, 10f);

        GameObject characters = Make.Obj("characters", Vector3.zero);
        characterSelection select = characters.AddComponent<characterSelection>();
        select.targetCamera = cam;
        select.ranaTex = Make.Texs("rana", 2);
        select.kochadianTex = Make.Texs("kochadian", 2);
        select.charButmat = new Material();
        select.charButmat2 = new Material();
        select.comingSoonTextMesh = Make.Text("comingSoonText", new Vector3(0, 5f, 0), "", characters.transform);
        // Both character buttons share one spot, and the second starts inactive.
        select.characterButton = Make.Button("characterRana", new Vector3(-5f, -2f, -5f), new Vector3(1.5f, 1.5f, 1f), characters.transform);
        select.characterButton2 = Make.Button("characterRajni", new Vector3(-5f, -2f, -5f), new Vector3(1.5f, 1.5f, 1f), characters.transform);
        select.characterButton2.SetActive(false);
        select.ranaModel = Hero("ranaModel", characters.transform);
        select.rajniModel = Hero("rajniModel", characters.transform);
        // Rajni's model starts active and Rana's starts hidden.
        select.ranaModel.SetActive(false);
        characters.AddComponent<switchCharacters>();
        menu.characterParent = characters;

        // The store animations run on Rajni's model, using the Animation that Hero added.
        storeAnimations anims = select.rajniModel.AddComponent<storeAnimations>();
        anims.storeAnimation = select.rajniModel.GetComponent<Animation>();
        // Each upgrade piece is an empty child placed at the model's origin.
        anims.bodyArmourUpgradeObjects = new[] { "bracer", "legGuard", "bodyArmour" }.Select(n => Make.Obj(n, Vector3.zero, select.rajniModel.transform)).ToArray();
        anims.bowObjects = new[] { "bow1", "bow2", "bow3" }.Select(n => Make.Obj(n, Vector3.zero, select.rajniModel.transform)).ToArray();
        anims.quiverObjects = new[] { "quiver1", "quiver2", "quiver3" }.Select(n => Make.Obj(n, Vector3.zero, select.rajniModel.transform)).ToArray();

        Make.Button("weaponsButton", new Vector3(-10f, -8f, 0), new Vector3(6f, 3f, 1f));
        Make.Button("upgradeButton", new Vector3(10f, -8f, 0), new Vector3(6f, 3f, 1f));
        // (-15.5, 991, 10) is the bottom left of the coins camera's 22-unit-high view.
        Make.Button("backToArmour", overlay + new Vector3(-15.5f, -9f, 0), new Vector3(4f, 3f, 1f));
        menu.weaponsButton = Make.Texs("weapons", 2);
        menu.updradebutton = Make.Texs("upgrade", 2);
        menu.buyButton = Make.Texs("buy", 2);
        menu.coinsText = Make.Text("coinsText", overlay + new Vector3(15f, 9f, 0), "");
        menu.coinIcon = Make.Button("coinIcon", overlay + new Vector3(12.5f, 9f, 0), new Vector3(0.5f, 0.5f, 0.5f));
        // The negative scale of magnitude 4 turns the 0.5 collider into a 2 by 2 hit area.
        menu.coinIcon.transform.localScale = new Vector3(-4f, -4f, 4f);
        gotoInappScene shop = menu.coinIcon.AddComponent<gotoInappScene>();
        // gotoInappScene gets the coins camera, the one that shows the icon.
        shop.targetCamera = menu.coinsCamera;
        shop.back = Make.Texs("back", 2);
        shop.backMat = new Material();
        // The message has no parent and sits 10 above the origin.
        GameObject noCoins = Make.Obj("NoCoinsMsg", new Vector3(0, 10f, 0));
        noCoins.AddComponent<MeshRenderer>();
        noCoins.AddComponent<TextMesh>().text = "Not enough coins";
        menu.NoCoinsMsg = noCoins;

        // The weapons panel turns -34 degrees and the upgrades panel 34.
        menu.arrowPowerUps = Panel("arrowPowerUps", -34f);
        menu.upgradesPowerUps = Panel("upgradesPowerUps", 34f);
        for (int i = 0; i < PowerUps.Length; i++)
        {
            // Only healthpotion goes to the upgrades panel; the other five fill the weapons panel.
            GameObject panel = PowerUps[i] == "healthpotion" ? menu.upgradesPowerUps : menu.arrowPowerUps;
            // slot is the panel's child count before this button is added. In the weapons panel
            // that gives catapult 0, explosiveTip 1, rapidFire 2, reginoffire 3 and splitShot 4;
            // healthpotion gets 0 in the upgrades panel.
            int slot = panel.transform.childCount;
            GameObject b = Make.Obj(PowerUps[i] + "Button", Vector3.zero, panel.transform);
            // Buttons form three columns 8 apart and two rows at y = ±4, so slot 3 lands at (-8,
            // -4).
            b.transform.localPosition = new Vector3(-8f + (slot % 3) * 8f, slot < 3 ? 4f : -4f, 0);
            b.transform.localRotation = Quaternion.identity;
            // Scale 25 turns the 0.2 collider into a 5 by 5 hit area, and the tiny z scale
            // flattens the button.
            b.transform.localScale = new Vector3(25f, 25f, 0.0001f);
            b.AddComponent<MeshRenderer>();
            b.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 1f);
            TextMesh count = Make.Text(CountKeys[i], Vector3.zero, "", b.transform);
            // This local offset is scaled by the parent's 25, putting the count 2.5 units below
            // the button's centre.
            count.transform.localPosition = new Vector3(0, -0.1f, 0);
            // Fields are found by name, so menuControl needs public fields named like
            // catapultButton, catapultButtonTextMesh and catapultButtonTex. GetField returns null
            // for a missing name, and calling SetValue on that null then throws.
            typeof(menuControl).GetField(PowerUps[i] + "Button").SetValue(menu, b);
            typeof(menuControl).GetField(PowerUps[i] + "ButtonTextMesh").SetValue(menu, count);
            typeof(menuControl).GetField(PowerUps[i] + "ButtonTex").SetValue(menu, Make.Texs(PowerUps[i], 2));
        }
        // Panels collapse only after their buttons are placed, so their local layout returns when
        // they are scaled up.
        menu.arrowPowerUps.transform.localScale = Vector3.zero;
        menu.upgradesPowerUps.transform.localScale = Vector3.zero;
    }

    /// <summary>A power-up panel 30 units from the store camera, turned by the yaw the camera turns to face it.</summary>
    static GameObject Panel(string name, float yaw)
    {
        // The panel sits 30 units out along the camera's turned view. For 34 degrees, x = 30 sin
        // 34 ≈ 16.78 and z = -33 + 30 cos 34 ≈ -8.13. Its rotation matches the yaw, so it faces
        // back toward the camera.
        Quaternion turn = Quaternion.Euler(0, yaw, 0);
        GameObject panel = Make.Obj(name, new Vector3(0, 0, -33f) + turn * new Vector3(0, 0, 30f));
        panel.transform.rotation = turn;
        return panel;
    }

    /// <summary>A hero model of the armoury: tagged Player, with its store clips and the bow that moves between its hands.</summary>
    static GameObject Hero(string name, Transform parent)
    {
        GameObject g = Make.Obj(name, Vector3.zero, parent);
        // The hero is tagged Player and has a 2 by 4 by 2 collider.
        g.tag = "Player";
        g.AddComponent<SkinnedMeshRenderer>();
        g.AddComponent<BoxCollider>().size = new Vector3(2f, 4f, 2f);
        Animation a = g.AddComponent<Animation>();
        foreach (string clip in new[] { "Custum_Idle", "Arm_Bracer", "Leg_Guard", "Custum_Body", "Custum_Lookaround" })
            a.AddClip(new AnimationClip { name = clip, length = 2f }, clip);
        AnimationClip bowClip = new AnimationClip { name = "Bow_Upgrade", length = 2f };
        // The two events call the methods named GoToLeftHand, half a second in, and GoToRightHand,
        // at 1.5 s, on the model's scripts.
        bowClip.AddEvent(new AnimationEvent { time = 0.5f, functionName = "GoToLeftHand" });
        bowClip.AddEvent(new AnimationEvent { time = 1.5f, functionName = "GoToRightHand" });
        a.AddClip(bowClip, "Bow_Upgrade");
        BowAnimationCodeForArmory bow = g.AddComponent<BowAnimationCodeForArmory>();
        bow.m_LeftHand = Make.Obj("leftHand", new Vector3(-0.5f, 1.5f, 0), g.transform).transform;
        bow.m_RightHand = Make.Obj("rightHand", new Vector3(0.5f, 1.5f, 0), g.transform).transform;
        // The bow starts in the right hand, at the hand's own position.
        bow.m_Bow = Make.Obj("bow", new Vector3(0.5f, 1.5f, 0), bow.m_RightHand);
        return g;
    }

    /// <summary>The coin shop: the coin packs (screen1) and the free coins (screen2), seen by cam from origin - 100 z.</summary>
    static inappPurchases CoinShop(Camera cam, Vector3 origin)
    {
        // The root sits at origin, and every part is placed at origin plus an offset in world
        // coordinates.
        GameObject root = Make.Obj("inappPurchases", origin);
        inappPurchases shop = root.AddComponent<inappPurchases>();
        shop.targetCamera = cam;
        shop.buyButtonTex = Make.Texs("buy", 2);
        shop.pouchOfcoinsTex = Make.Texs("pouch", 2);
        shop.chestOfCoinsTex = Make.Texs("chest", 2);
        shop.potOfcoinsTex = Make.Texs("pot", 2);
        shop.backButtonTex = Make.Texs("back", 2);
        shop.fbTexture = Make.Texs("fb", 2);
        // The coin count goes top right, the back button bottom left and the free-coins button
        // bottom right, the last two one unit nearer the camera than the screens.
        shop.coinText = Make.Text("coinText", origin + new Vector3(14f, 9f, 0), "", root.transform);
        shop.backButton = Make.Button("backButton", origin + new Vector3(-15f, -9f, -1f), new Vector3(3f, 2f, 1f), root.transform);
        GameObject freeCoins = Make.Button("freecoins", origin + new Vector3(15f, -9f, -1f), new Vector3(3f, 2f, 1f), root.transform);
        // Both screens share origin. screen2 starts inactive, so screen1 shows first.
        shop.screen1 = Make.Obj("screen1", origin, root.transform);
        shop.pouchOfcoins = Make.Button("pouchOfCoins", origin + new Vector3(-8f, 0, 0), new Vector3(5f, 5f, 1f), shop.screen1.transform);
        shop.potOfcoins = Make.Button("potOfCoins", origin, new Vector3(5f, 5f, 1f), shop.screen1.transform);
        shop.chestOfCoins = Make.Button("chestOfCoins", origin + new Vector3(8f, 0, 0), new Vector3(5f, 5f, 1f), shop.screen1.transform);
        shop.screen2 = Make.Obj("screen2", origin, root.transform);
        Make.Button("Textbox", origin + new Vector3(-4f, 4f, 0), new Vector3(10f, 2f, 1f), shop.screen2.transform);
        shop.emailText = Make.Text("emailText", origin + new Vector3(-8f, 4f, -0.5f), "", shop.screen2.transform);
        GameObject submit = Make.Button("submit", origin + new Vector3(5f, 4f, 0), new Vector3(4f, 2f, 1f), shop.screen2.transform);
        shop.fbshareObj = Make.Button("FBSHARE", origin + new Vector3(-6f, -3f, 0), new Vector3(4f, 2f, 1f), shop.screen2.transform);
        Make.Button("download", origin + new Vector3(6f, -3f, 0), new Vector3(4f, 2f, 1f), shop.screen2.transform);
        shop.status = Make.Text("status", origin + new Vector3(0, -6f, 0), "", shop.screen2.transform);
        shop.screen2.SetActive(false);
        // Three renderers in this order: back, free coins, submit.
        shop.bloodRender = new[] { shop.backButton.renderer, freeCoins.renderer, submit.renderer };
        return shop;
    }

    static void InAppScene()
    {
        // The camera sits 100 behind the shop's origin with orthographic half-height 11.
        Camera cam = Make.Camera("Main Camera", new Vector3(0, 0, -100f), true, 11f);
        CoinShop(cam, Vector3.zero);
    }
}
