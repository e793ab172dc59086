// The scenes at the build indices the scripts load, each with the builder that makes its objects.
using UnityEngine;
using static Build;

public static class Scenes
{
    /// <summary>
    /// Indices match the numbers the scripts pass to scene loads; TowerJumpMain.GoHome loads 0,
    /// which is House here.
    /// </summary>
    public const int House = 0, Loading = 1, Loading1 = 2, ColorSwitch = 3, WhackAMole = 4, NumberShooter = 5, DropTheBox = 6,
        LoadingHome = 7, Makeup = 8, Toothbrush = 9, LoadingMake = 10, LoadingZubi = 11, KnifeHit = 12, SpaceRocket = 13, TowerJump = 14;

    /// <summary>
    /// Must run before any load, because Engine.RequestLoad logs an error and loads nothing for an
    /// index or name not registered, and Engine.Reset forgets every registration.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene(House, "house", global::House.Make);
        // A load by name matches the second argument, so a script can ask for this scene by either
        // its index or "Loading".
        Engine.RegisterScene(Loading, "Loading", () => Go("Loading").Add<global::Loading>());
        Engine.RegisterScene(Loading1, "Loading1", () => Go("Loading1").Add<global::Loading1>());
        // Builds the same object and component as Loading, but under its own index and name.
        Engine.RegisterScene(LoadingHome, "LoadingHome", () => Go("Loading").Add<global::Loading>());
        Engine.RegisterScene(LoadingMake, "LoadingMake", () => Go("LoadingMake").Add<global::LoadingMake>());
        Engine.RegisterScene(LoadingZubi, "LoadingZubi", () => Go("LoadingZubi").Add<global::LoadingZubi>());
        Engine.RegisterScene(Makeup, "Makeup", Care.Makeup);
        Engine.RegisterScene(Toothbrush, "Toothbrush", Care.Toothbrush);
        Engine.RegisterScene(ColorSwitch, "ColorSwitch", Games.ColorSwitch);
        Engine.RegisterScene(WhackAMole, "WhackAMole", Games.WhackAMole);
        Engine.RegisterScene(NumberShooter, "NumberShooter", Games.NumberShooter);
        Engine.RegisterScene(DropTheBox, "DropTheBox", Games.DropTheBox);
        Engine.RegisterScene(KnifeHit, "KnifeHit", Games.KnifeHit);
        Engine.RegisterScene(SpaceRocket, "SpaceRocket", Games.SpaceRocket);
        Engine.RegisterScene(TowerJump, "TowerJump", Games.TowerJump);
    }
}
