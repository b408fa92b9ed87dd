using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Each test starts as a fresh run of the program: no scene, keys released, its own PlayerPrefs
/// file, the example's scene builders registered, and the static values a new game starts with.
/// </summary>
public static class Stage
{
    public static void Fresh()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));
        Restart();
    }

    /// <summary>A restart of the program that keeps the PlayerPrefs file.</summary>
    public static void Restart()
    {
        Host.Reset();
        Scenes.Register();
        // The game's own reset of a run, as the main menu does it for a new game.
        Host.Build(() => Scenes.Obj("Limpar", 0, 0, typeof(limparVariaveis)).Get<limparVariaveis>().mainMenuLimpar = true);
        Host.Step(1);
        PlayerController.stop = false;
        PlayerController.gravidade = 60;
        PlayerController.inMovingPlatform = false;
        PlayerController.ducking = false;
        PlayerController.proibirPuloDuplo = false;
        AimControl.canShoot = true;
        MainMenu.stopMoving = false;
        Controles.atirar = KeyCode.P;
        Controles.pular = KeyCode.Space;
        Controles.itemExtra = KeyCode.L;
        Controles.trocarPersonagem = KeyCode.Q;
        Controles.pausar = KeyCode.Escape;
    }

    /// <summary>Builds a scene as a loaded level would be: Awake and OnEnable run once every field is set.</summary>
    public static void Build(Action build)
    {
        Fresh();
        Host.Build(build);
    }

    /// <summary>The example's first level with the hero that firstNumber names, once it has landed and can act.</summary>
    public static GameObject Level(int firstNumber)
    {
        Fresh();
        return Load("IntroLevelFinal2", firstNumber);
    }

    /// <summary>A level of the test's own under the given name: the example's level start and the test's objects.</summary>
    public static GameObject Level(string scene, int firstNumber, Action objects)
    {
        Fresh();
        Host.Register(scene, () => { Scenes.LevelStart(); objects(); });
        return Load(scene, firstNumber);
    }

    static GameObject Load(string scene, int firstNumber)
    {
        CharacterStats.firstNumber = firstNumber;
        Application.LoadLevel(scene);
        Host.Step(250);
        return Hero();
    }

    /// <summary>The hero in play, or null while none is.</summary>
    public static GameObject Hero()
    {
        UnityEngine.Object[] heroes = UnityEngine.Object.FindObjectsOfType(typeof(PlayerController));
        return heroes.Length == 0 ? null : ((PlayerController)heroes[0]).gameObject;
    }

    /// <summary>Steps until the condition holds, at most the given frames; tells whether it holds.</summary>
    public static bool StepUntil(Func<bool> done, int frames)
    {
        for (int i = 0; i < frames && !done(); i++) Host.Step();
        return done();
    }

    /// <summary>Holds the keys for the given frames, then releases them.</summary>
    public static void Press(int frames, params KeyCode[] keys)
    {
        Host.Hold(keys);
        Host.Step(frames);
        Host.Release(keys);
    }
}
