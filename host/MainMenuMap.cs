// The MainMenu's level map, seen by the camera at (10000, 10001, 10000): the chapter overviews with their buttons,
// the level tiles (chapter 2 sits 18.4 below chapter 1), their locks and medal/time details, and the map's back button.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// MapCentre lies 100 units along +z from the map camera position. This matches the menu
    /// camera's 100-unit distance to its buttons.
    /// </summary>
    static readonly Vector3 MapCentre = new Vector3(10000f, 10001f, 10100f);

    static void Map(mainMenuNew menu, mapMover mover)
    {
        // The root stays at the origin, and its children get world positions, so moving the root
        // moves the whole map.
        GameObject map = Make.Obj("mapMover", Vector3.zero);
        mover.mapObject = map.transform;
        // The limits match the layout below: 8.39 is the sideways shift of the tiles, and 18.4 is
        // the drop from chapter 1 to chapter 2.
        mover.xLimit = new[] { 0f, 8.39f };
        mover.yLimit = new[] { 0f, 18.4f };
        mover.movementSpeed = 1f;
        // This back button is not under the map root, so it stays put while the map moves.
        Make.Button("backButton", MapCentre + new Vector3(-15f, -9f, -50f), new Vector3(3f, 2f, 1f));

        menu.level1 = Make.Button("level1Button", MapCentre + new Vector3(-6f, 0, 0), new Vector3(8f, 8f, 1f), map.transform);
        menu.level2 = Make.Button("level2Button", MapCentre + new Vector3(6f, 0, 0), new Vector3(8f, 8f, 1f), map.transform);
        // The lock is one unit nearer the camera than the chapter-2 button, so it lies over it.
        GameObject level2Lock = Make.Obj("level2Lock", MapCentre + new Vector3(6f, 0, -1f), map.transform);
        level2Lock.AddComponent<MeshRenderer>();

        // Tiles: chapter 1 is Tutorial and CourtRoom 1-5, chapter 2 PalaceGrounds 1-5; each shifted left by the 8.39
        // that the map moves right when a chapter opens.
        menu.level1Buttons = Make.Obj("level1Buttons", MapCentre, map.transform);
        menu.level2Buttons = Make.Obj("level2Buttons", MapCentre + new Vector3(0, -18.4f, 0), map.transform);
        menu.level2Buttons.AddComponent<ReturnInstanceOfGameobject>();
        string[] names = { "LevelSelection_Courtroom_Level1", "LevelSelection_Courtroom_Level2", "LevelSelection_Courtroom_Level3", "LevelSelection_Courtroom_Level4", "LevelSelection_Courtroom_Level5", "LevelSelection_Courtroom_Level6_A",
            "LevelSelection_PalaceGrounds_Level1", "LevelSelection_PalaceGrounds_Level2", "LevelSelection_PalaceGrounds_Level3", "LevelSelection_PalaceGrounds_Level4", "LevelSelection_PalaceGrounds_Level5" };
        List<GameObject> stats = new List<GameObject>();
        List<GameObject> locks = new List<GameObject>();
        List<Renderer> tiles = new List<Renderer>();
        for (int i = 0; i < names.Length; i++)
        {
            // slot counts positions within a chapter: 0 to 5 for chapter 1 and 0 to 4 for chapter
            // 2.
            int slot = i < 6 ? i : i - 6;
            Transform parent = (i < 6 ? menu.level1Buttons : menu.level2Buttons).transform;
            // Tiles form three columns 10 apart, starting at x = -18.39, and two rows at y = ±4
            // around the chapter's container. Example: chapter 1, slot 4 gives x = -18.39 + 10 =
            // -8.39 and y = -4, plus MapCentre. Chapter-2 slots use the container that sits 18.4
            // lower.
            Vector3 at = parent.position + new Vector3(-8.39f - 10f + (slot % 3) * 10f, slot < 3 ? 4f : -4f, 0);
            GameObject tile = Make.Button(names[i], at, new Vector3(0.5f, 0.5f, 1f), parent);
            // The collider's 0.5 size times the scale's magnitude of 8 gives a 4 by 4 hit area.
            tile.transform.localScale = new Vector3(-8f, -8f, 1f);
            tiles.Add(tile.renderer);
            // Each medal-and-time detail sits 3 below its tile and one unit nearer the camera, and
            // starts hidden.
            GameObject detail = Make.Obj("LevelStatDetails" + i, at + new Vector3(0, -3f, -1f), parent);
            Make.Obj("Medal", detail.transform.position, detail.transform).AddComponent<MeshRenderer>();
            Make.Text("Time", detail.transform.position + new Vector3(1.5f, 0, 0), "", detail.transform);
            detail.SetActive(false);
            stats.Add(detail);
            // The first tile gets no lock, so locks holds 10 entries and entry k belongs to tile k
            // + 1.
            if (i > 0) locks.Add(Make.Button("lock" + i, at + new Vector3(0, 0, -2f), new Vector3(4f, 4f, 1f), parent));
        }
        // There are six tile renderers for chapter 1 and five for chapter 2, matching the six and
        // five textures of each kind below.
        menu.level1Render = tiles.Take(6).ToArray();
        menu.level2Render = tiles.Skip(6).ToArray();
        // Chapter 1's tiles start hidden, while chapter 2's container stays active.
        menu.level1Buttons.SetActive(false);
        menu.level1normal = Make.Texs("level1normal", 6);
        menu.level1active = Make.Texs("level1active", 6);
        menu.level2normal = Make.Texs("level2normal", 5);
        menu.level2active = Make.Texs("level2active", 5);
        menu.LevelStatDetails = stats;
        menu.lockObjects = locks.ToArray();

        levelUnlockControl unlocks = map.AddComponent<levelUnlockControl>();
        // menu and unlocks each get their own array, but both arrays hold the same lock objects,
        // and both share the one stats list.
        unlocks.lockObjects = locks.ToArray();
        unlocks.LevelStatDetails = stats;
        // This makes three materials, medal1 to medal3, each with a blank texture of the same
        // name.
        unlocks.MaterialList = Enumerable.Range(1, 3).Select(i => new Material { name = "medal" + i, mainTexture = Make.Tex("medal" + i) }).ToList();
        mapShowers showers = map.AddComponent<mapShowers>();
        // The two map pictures lie 10 beyond the chapter centres, behind the tiles.
        showers.semiMap = Make.Obj("semiMap", MapCentre + new Vector3(0, 0, 10f), map.transform).AddComponent<MeshRenderer>();
        showers.detailMap = Make.Obj("detailMap", MapCentre + new Vector3(0, -18.4f, 10f), map.transform).AddComponent<MeshRenderer>();
        showers.miniMaps = Make.Texs("miniMap", 2);
        showers.fullmaps = Make.Texs("fullMap", 2);
        showers.level2 = menu.level2;
        showers.lockObject = level2Lock;
        // levelMap1 sits 3 nearer the camera than chapter 2's centre.
        Make.Obj("levelMap1", MapCentre + new Vector3(0, -18.4f, -3f), map.transform);
    }

    /// <summary>The chapter-2 download bar: a container with its base, the "downloading" text and the bar itself.</summary>
    static GameObject DownloadBar()
    {
        // This builder is registered with Resources as downloadBarContainer. All parts are
        // children of the root, placed around world zero.
        GameObject root = Make.Obj("downloadBarContainer", Vector3.zero);
        Make.Obj("base", Vector3.zero, root.transform).AddComponent<MeshRenderer>();
        Make.Text("downloading", new Vector3(0, 1.5f, 0), "Downloading...", root.transform);
        // At z = -0.1 the bar lies in front of its base for a camera looking along +z. It is
        // stretched 10 wide.
        GameObject bar = Make.Obj("downloadBar", new Vector3(0, 0, -0.1f), root.transform);
        bar.transform.localScale = new Vector3(10f, 1f, 1f);
        bar.AddComponent<MeshRenderer>();
        bar.AddComponent<DownloadAssetBundles>();
        return root;
    }

    /// <summary>The loading scene: loadingControl with its tips and loading texts, under a camera of its own.</summary>
    static void Loading()
    {
        // The camera is orthographic with half-height 11, 10 units behind the loading texts at the
        // origin.
        Camera cam = Make.Camera("Main Camera", new Vector3(0, 0, -10f), true, 11f);
        GameObject g = Make.Obj("loadingControl", Vector3.zero);
        loadingControl l = g.AddComponent<loadingControl>();
        l.tipsMesh = Make.Text("tips", new Vector3(0, -6f, 0), "", g.transform);
        l.loadingText = Make.Text("loadingText", new Vector3(0, 0, 0), "loading", g.transform);
    }
}
