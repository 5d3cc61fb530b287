// The scene builders, in build order, and the Resources entries; each makes only what the scripts of its scene use.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Eleven level scenes: six for chapter 1, then five for chapter 2, the same split as the map's
    /// tiles.
    /// </summary>
    public static readonly string[] Levels = { "Tutorial_Level", "CourtRoom_Lvl01", "CourtRoom_Lvl02", "CourtRoom_Lvl03", "CourtRoom_Lvl04", "CourtRoom_Lvl05",
        "PalaceGrounds_Lvl01", "PalaceGrounds_Lvl02", "PalaceGrounds_Lvl03", "PalaceGrounds_Lvl04", "PalaceGrounds_Lvl05" };


    public static void RegisterAll()
    {
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("loading", Loading);
        Engine.RegisterScene("store", Store);
        Engine.RegisterScene("inAppScene", InAppScene);
        Engine.RegisterScene("GSlogin", GSlogin);
        RegisterSignInArt();
        // Each foreach iteration has its own level variable, so each registered builder builds its
        // own level.
        foreach (string level in Levels) Engine.RegisterScene(level, () => Level(level));
        // Each Resources entry is a factory for the asset under that path, and the audio entries
        // are empty clips.
        Resources.Register("downloadBarContainer", () => Engine.Prefab(DownloadBar));
        Resources.Register("Bow_SupportCall", () => new AudioClip());
        Resources.Register("CatapultTutorial", () => Engine.Prefab(CatapultTutorial));
        // EconomyVisual is a text object carrying the EconomyVisual script.
        Resources.Register("EconomyVisual", () => Engine.Prefab(() => { TextMesh t = Make.Text("EconomyVisual", Vector3.zero, ""); t.gameObject.AddComponent<EconomyVisual>(); return t.gameObject; }));
        Resources.Register("Audio/eAPT_ButtonClick", () => new AudioClip());
    }
}
