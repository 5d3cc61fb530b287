// The scene builders, in build order, and the Resources entries; each makes only what the scripts of its scene use.
using UnityEngine;

public static partial class Scenes
{
    public static void RegisterAll()
    {
        Engine.RegisterScene("MainMenu", MainMenu);
        Resources.Register("Audio/eAPT_ButtonClick", () => new AudioClip());
    }
}
