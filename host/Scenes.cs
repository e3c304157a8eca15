using System;
using UnityEngine;

/// <summary>
/// The scenes, built as the engine's scene files would hold them: each builder creates the
/// scene's root behaviours and the objects no field names; the engine stand-in fills the rest.
/// </summary>
public static class Scenes
{
    public const string First = "Splash";

    public static void Register()
    {
        Engine.Scenes[First] = Splash;
    }

    private static void Splash()
    {
        new GameObject("Splash", typeof(SplashScreenBehaviour));
    }
}
