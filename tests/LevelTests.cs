/*
 * Drives level scenes frame by frame through the Stage, Scenes and Host helpers. It checks the
 * time trial clock and both finish lines, the level exit, section transitions, both cameras,
 * counter-rotation, the sound effects on Audio1 and the tile builder. Levels wraps Stage.Level so
 * a test can choose the scene name and add its own objects inside the build callback. HoldUntil
 * wraps a bounded Stage.StepUntil between Host.Hold and Host.Release. Several tests set static
 * game state, such as CharacterStats times, Relogio.timeTrialOn or the CameraMovement limits,
 * before building, so the later assertions measure only what the run changed.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Shared pieces of the level tests: a level under a scene name of the test's choosing.</summary>
static class Levels
{
    /// <summary>The example's level ground (camera, spawn, floor, wall, LevelBegin, HUD) under the given scene name, plus the test's own objects; returns the landed hero.</summary>
    public static GameObject Load(string scene, Action extra)
    {
        // Hero index 0 is passed every time. Parede is added first, then the caller's objects, all
        // inside the one build callback.
        return Stage.Level(scene, 0, () =>
        {
            Scenes.Box("Parede", 30, 2, 1, 8, Scenes.Terrain);
            extra();
        });
    }

    /// <summary>Holds the keys until the condition holds (at most the given frames), then releases them.</summary>
    public static void HoldUntil(Func<bool> done, int frames, params KeyCode[] keys)
    {
        // The keys are released after StepUntil whether the condition came true or the frame limit
        // ran out, so callers must assert the condition themselves afterward.
        Host.Hold(keys);
        Stage.StepUntil(done, frames);
        Host.Release(keys);
    }
}

/// <summary>The time trial clock, its display, the finish line's best time and its rank.</summary>
public class TimeTrialTests
{
    [Fact]
    public void StartLineRunsTheClockAndTheFinishStoresARankedBestTime()
    {
        // These locals are assigned inside the build callback and read only after Load returns.
        GameObject display = null, rank = null, record = null;
        var ranks = new GameObject[5];
        sairFase exit = null;
        // A stored best of 3599 is far above the 65 seconds this run takes, so the finish has to
        // replace it and show the record. timeTrialOn starts false so that only the start line can
        // turn it on.
        CharacterStats.wallETempo = 3599;
        Relogio.timeTrialOn = false;
        Levels.Load("WallELevelFinal", () =>
        {
            display = Scenes.Obj("Tempo", 0, 5, typeof(TextMesh), typeof(Renderer), typeof(FlashRenderer), typeof(mostradorTempo));
            display.Get<FlashRenderer>().enabled = false;
            display.Get<FlashRenderer>().tempo = 0.1f;
            // The clock starts inactive; the start line lists it in objetosLigar, so timeTrialOn
            // turning true shows the line was crossed.
            GameObject clock = Scenes.Obj("Relogio", 0, 0, typeof(Relogio)).Inactive();
            clock.Get<Relogio>().mostrador = display.Get<mostradorTempo>();
            var start = Scenes.Box("TimeTrialInicio", 3, 0, 1, 2, 0, typeof(Renderer), typeof(AudioSource), typeof(TimeTrialInicio)).Get<TimeTrialInicio>();
            start.objetosDestruir = new GameObject[0];
            start.objetosLigar = new[] { clock };
            rank = Scenes.Obj("Rank", 0, 4, typeof(TextMesh), typeof(MostradorMelhorTempo)).Inactive();
            var shown = rank.Get<MostradorMelhorTempo>();
            shown.wallE = shown.mostrarRank = true;
            // The five inactive children are named RankS, RankA, RankB, RankC and RankD, in that
            // order, so ranks[0] is the object handed over as rankS.
            for (int i = 0; i < 5; i++) ranks[i] = rank.Child("Rank" + "SABCD"[i], 0, 0).Inactive();
            shown.rankS = ranks[0];
            shown.rankA = ranks[1];
            shown.rankB = ranks[2];
            shown.rankC = ranks[3];
            shown.rankD = ranks[4];
            record = Scenes.Obj("Recorde", 0, 3).Inactive();
            var line = Scenes.Box("LinhaChegada", 6, 0, 1, 2, 0, typeof(LinhaChegadaGenerica)).Get<LinhaChegadaGenerica>();
            line.mostradorRelogio = display;
            line.mostradorRank = rank;
            line.recordeObj = record;
            GameObject sair = Scenes.Obj("SairFase", 0, 0, typeof(Renderer), typeof(AudioSource), typeof(Move), typeof(BordaTravada), typeof(sairFase));
            sair.Child("Placa", 0, 0, typeof(Renderer));
            exit = sair.Get<sairFase>();
            // The exit starts disabled; the last assertion expects the finish to enable it.
            exit.enabled = false;
        });
        // The start line sits at x 3, so holding right for up to 120 frames carries the hero
        // across it.
        Levels.HoldUntil(() => Relogio.timeTrialOn, 120, KeyCode.RightArrow);
        Assert.True(Relogio.timeTrialOn);
        // Worked count: 65 × 60 + 20 = 3920 frames. The display reads 01:05, which fits 60 frames
        // a second for 65 seconds plus 20 frames that stay short of the next second.
        Host.Step(65 * 60 + 20);
        Assert.Equal("01:05", display.Get<TextMesh>().text);

        // The finish line sits at x 6; Relogio.stop turning true marks the crossing.
        Levels.HoldUntil(() => Relogio.stop, 60, KeyCode.RightArrow);
        Host.Step(80);
        // 65 replaces the 3599 set above, the record object shows, and of the five rank children
        // only RankS is active.
        Assert.Equal(65f, CharacterStats.wallETempo);
        Assert.True(record.activeSelf);
        Assert.Equal(new[] { true, false, false, false, false }, ranks.Select(r => r.activeSelf));
        // The display still reads 01:05 eighty frames after the stop.
        Assert.Equal("01:05", display.Get<TextMesh>().text);
        Assert.True(exit.enabled);
    }

    /// <summary>
    /// In the race against Mente Didi, Didi reaching the finish line first means the race is lost:
    /// the losing panel shows and the hero's time does not become the level's best time.
    /// </summary>
    [Fact]
    public void LosingTheRaceToMenteDidiKeepsTheStoredBestTime()
    {
        // Captured by the build lambda so the losing panel can be checked after the run.
        GameObject lost = null;
        Levels.Load("MenteDidiCorrida", () =>
        {
            GameObject display = Scenes.Obj("Tempo", 0, 5, typeof(TextMesh), typeof(FlashRenderer), typeof(mostradorTempo));
            display.Get<FlashRenderer>().enabled = false;
            Scenes.Obj("Relogio", 0, 0, typeof(Relogio)).Get<Relogio>().mostrador = display.Get<mostradorTempo>();
            var line = Scenes.Box("LinhaChegada", 6, 0, 1, 2, 0, typeof(LinhaChegadaDidi)).Get<LinhaChegadaDidi>();
            line.mostradorRelogio = display;
            // Rank and record get inactive stand-alone objects, because this test only checks the
            // losing panel.
            line.mostradorRank = Scenes.Obj("Rank", 0, 4).Inactive();
            line.recordeObj = Scenes.Obj("Recorde", 0, 3).Inactive();
            line.perdeuObj = lost = Scenes.Obj("Perdeu", 0, 3).Inactive();
            line.tilesBloqueio = new[] { Scenes.Obj("Bloqueio", 8, 0, typeof(Renderer)) };
            // The kinematic MenteDidi box is placed at x 6, on the finish line itself, so it is
            // there before the hero can arrive.
            line.menteDidi = Scenes.Box("MenteDidi", 6, 0, 1, 2, 0, typeof(Rigidbody));
            line.menteDidi.Get<Rigidbody>().isKinematic = true;
        });
        Levels.HoldUntil(() => Relogio.stop, 120, KeyCode.RightArrow);
        Assert.True(Relogio.stop && lost.activeSelf);
        // menteDidiTempo is not set by this test; the loss must leave it at 3599 rather than write
        // the hero's time.
        Assert.Equal(3599f, CharacterStats.menteDidiTempo);
    }
}

/// <summary>The level exit and the section transitions.</summary>
public class LevelExitTests
{
    [Fact]
    public void ExitReplacesTheStandingHeroAndLoadsTheNextScene()
    {
        // Default level with hero index 0.
        GameObject hero = Stage.Level(0);
        GameObject sair = Scenes.Obj("SairFase", 0, 0, typeof(Renderer), typeof(AudioSource), typeof(Move), typeof(BordaTravada), typeof(sairFase));
        // The exit's renderer, its Placa child and its Move and BordaTravada parts all start off,
        // so the later assertions see exactly what the exit turns on.
        sair.renderer.enabled = false;
        sair.Get<Move>().enabled = false;
        sair.Get<Move>().movement = new Vector3(0, 2, 0);
        sair.Get<BordaTravada>().enabled = false;
        sair.Child("Placa", 0, 0, typeof(Renderer)).renderer.enabled = false;
        var exit = sair.Get<sairFase>();
        exit.exitSound = new AudioClip { name = "saida" };
        exit.enabled = false;
        // While the exit is disabled, ten frames pass with nothing shown.
        Host.Step(10);
        Assert.False(sair.renderer.enabled);

        exit.enabled = true;
        Host.Step(60);
        // Sixty frames after the exit is enabled, the standing hero's PlayerController is already
        // off.
        Assert.False(hero.GetComponent<PlayerController>().enabled);
        Host.Step(6 * 60);
        // After six more seconds no object named Sprite remains, while the exit is visible and has
        // played exitSound on its own AudioSource.
        Assert.Null(GameObject.Find("Sprite"));
        Assert.True(sair.renderer.enabled);
        Assert.Contains(exit.exitSound, sair.audio.played);
        // The (0,2,0) movement given to Move is expected to have carried the exit above the hero.
        Assert.True(sair.transform.position.y > hero.transform.position.y);
        Host.Step(6 * 60);
        // Six more seconds later, the level named Creuza1 is the loaded one.
        Assert.Equal("Creuza1", Application.loadedLevelName);
    }

    [Fact]
    public void CrossingScrollsCameraAndHeroIntoTheNextSection()
    {
        GameObject hero = Stage.Level(0);
        Transform cam = GameObject.Find("CameraOrto").transform;
        GameObject section = Scenes.Obj("Sessao1", 0, 0);
        // The next section is 16 units to the right and inactive until the door activates it.
        GameObject next = Scenes.Obj("Sessao2", 16, 0).Inactive();
        // The door is a 1×4 trigger at x 5 inside the current section, set to scroll right
        // (direita) into next.
        GameObject door = section.Child("Transisao", 5, 0, typeof(BoxCollider), typeof(Transisao));
        door.Get<BoxCollider>().isTrigger = true;
        door.Get<BoxCollider>().size = new Vector3(1, 4, 1);
        var t = door.Get<Transisao>();
        t.direita = true;
        t.proximaSessao = next;
        t.objetosParaDestruir = new GameObject[0];
        Object.Destroy(GameObject.Find("Inimigo"));

        float camX = 0;
        Host.Hold(KeyCode.RightArrow);
        // camX is read before each step, so on leaving the loop it holds the camera x from the
        // frame before t.move was seen true; the 16-unit scroll is measured from there.
        for (int i = 0; i < 120 && !t.move; i++) { camX = cam.position.x; Host.Step(1); }
        Host.Release(KeyCode.RightArrow);
        Assert.True(t.move);
        Assert.True(next.activeSelf);
        // Taken at the crossing frame; the later check expects the transition to carry the hero
        // about 1.5 units.
        float heroX = hero.transform.position.x;
        Host.Step(30);
        // Thirty frames into the transition the hero is held by PlayerController.stop.
        Assert.True(PlayerController.stop);
        Host.Step(40);

        // After 70 frames the camera has moved exactly the 16 units between Sessao1 at x 0 and
        // Sessao2 at x 16, to three decimals.
        Assert.Equal(camX + 16, cam.position.x, 3);
        Assert.InRange(hero.transform.position.x - heroX, 1.4f, 1.6f);
        // The old section is off, and the hero's control, collider and the follow camera are all
        // back on.
        Assert.False(section.activeSelf);
        Assert.False(PlayerController.stop);
        Assert.True(hero.GetComponent<PlayerController>().enabled && hero.collider.enabled);
        Assert.True(cam.GetComponent<NewCameraMovement>().enabled);
    }
}

/// <summary>The level camera follows the hero within its walls, and shakes.</summary>
public class CameraTests
{
    [Fact]
    public void CameraFollowsTheHeroButStaysEightUnitsOffTheWall()
    {
        GameObject hero = Stage.Level(0);
        Transform cam = GameObject.Find("CameraOrto").transform;
        Object.Destroy(GameObject.Find("Inimigo"));
        // Sixty frames held plus sixty free frames leave the hero between x 5 and 10, with the
        // camera centred on it.
        Stage.Press(60, KeyCode.RightArrow);
        Host.Step(60);
        Assert.InRange(hero.transform.position.x, 5, 10);
        Assert.Equal(hero.transform.position.x, cam.position.x, 3);

        Stage.Press(240, KeyCode.RightArrow);
        Host.Step(60);
        Assert.True(hero.transform.position.x > 27);
        // Worked number: 29.5 − 8 = 21.5. Past x 27 the hero keeps moving, but the camera stops
        // eight units short of the wall face at 29.5.
        Assert.Equal(29.5f - 8, cam.position.x, 3);
    }

    [Fact]
    public void ShakeOffsetsTheCameraAndBringsItBack()
    {
        Stage.Level(0);
        GameObject cam = GameObject.Find("CameraOrto");
        // A vertical offset of 6 with tempo 0.05, triggered through the static
        // NewCameraMovement.shake flag.
        cam.Get<Shake>().movement = new Vector3(0, 6, 0);
        cam.Get<Shake>().tempo = 0.05f;
        cam.Get<NewCameraMovement>().shakeSound = new AudioClip { name = "tremor" };
        float y = cam.transform.position.y;
        NewCameraMovement.shake = true;
        Host.Step(10);
        Assert.True(cam.Get<Shake>().enabled);
        // Within ten frames the camera's y differs from the start at two decimals; sixty frames
        // later Shake is off and y matches exactly.
        Assert.NotEqual(y, cam.transform.position.y, 2);
        Host.Step(60);
        Assert.False(cam.Get<Shake>().enabled);
        Assert.Equal(y, cam.transform.position.y);
        // The shake sound plays on the object named Audio1, not on the camera.
        Assert.Contains(cam.Get<NewCameraMovement>().shakeSound, GameObject.Find("Audio1").audio.played);
    }

    /// <summary>The older follow camera, with a wall ahead, still comes down to two units above the hero, within its limits.</summary>
    [Fact]
    public void OlderCameraFollowsTheHeroDownWithAWallAhead()
    {
        GameObject cam = null;
        // The limits are the level's to set; here they leave the camera free.
        CameraMovement.lowestPos = -50;
        CameraMovement.highestPos = 50;
        GameObject hero = Levels.Load("Fase", () =>
        {
            cam = Scenes.Obj("CameraAntiga", 0, 8, typeof(CameraMovement));
            // Only the terrain layer is in the camera's collision mask.
            cam.Get<CameraMovement>().collisionMask = 1 << Scenes.Terrain;
        });
        Host.Step(60);
        // The camera starts at y 8 and after 60 frames sits two units above the landed hero, to
        // two decimals.
        Assert.Equal(hero.transform.position.y + 2, cam.transform.position.y, 2);
    }

    /// <summary>A piece turning against its turning parent keeps its orientation, also while slowed time holds the parent still.</summary>
    [Fact]
    public void CounterRotatingChildKeepsItsOrientationWhileTimeIsSlowed()
    {
        GameObject parent = null, child = null;
        Stage.Build(() =>
        {
            // The parent turns about z at velocidade 2; the child sits one unit above it.
            parent = Scenes.Obj("Roda", 0, 0, typeof(Rotate));
            parent.Get<Rotate>().vetor = new Vector3(0, 0, 1);
            parent.Get<Rotate>().velocidade = 2;
            child = parent.Child("Cabine", 0, 1, typeof(RotateBack));
        });
        Host.Step(30);
        // After 30 frames the parent is at 100 degrees, and the child's up vector has no x part,
        // which it would have if it had turned with the parent.
        Assert.Equal(100f, parent.transform.eulerAngles.z, 1);
        Assert.Equal(0f, child.transform.up.x, 2);

        // At a tenth of the time scale the parent is expected to stay at 100 degrees for the next
        // 60 frames, and the child must keep its orientation.
        Time.timeScale = 0.1f;
        Host.Step(60);
        Assert.Equal(100f, parent.transform.eulerAngles.z, 1);
        Assert.Equal(0f, child.transform.up.x, 2);
    }
}

/// <summary>Sound effects on the level's music source.</summary>
public class SoundTests
{
    /// <summary>
    /// Static so that Build's callback can assign it and the tests can read it; each Build replaces
    /// it.
    /// </summary>
    static AudioSource music;

    static void Build(Action extra)
    {
        Stage.Build(() =>
        {
            music = Scenes.Obj("Audio1", 0, 0, typeof(AudioSource)).Get<AudioSource>();
            music.clip = new AudioClip { name = "musica" };
            music.volume = 0.5f;
            extra();
        });
        // Played after the build, so the music is running before any effect or combo acts on it.
        music.Play();
    }

    [Fact]
    public void EffectCutsTheMusicAndPlaysItsClipOnAudio1()
    {
        GameObject effect = null;
        Build(() =>
        {
            // Only the object returned by Host.Prefab is kept; the copy made by Instantiate after
            // the first step is what triggers the effect.
            effect = Host.Prefab(Scenes.Obj("Som", 0, 0, typeof(EfeitoSonoro)));
            effect.Get<EfeitoSonoro>().audioClip = new AudioClip { name = "explosao" };
        });
        Host.Step(1);
        Object.Instantiate(effect, Vector3.zero, Quaternion.identity);
        Host.Step(1);
        Assert.False(music.isPlaying);
        // The last clip played on the music source must be the very same clip object as the
        // effect's.
        Assert.Same(effect.Get<EfeitoSonoro>().audioClip, music.played.Last());
    }

    [Fact]
    public void ComboStopsTheMusicAndRepeatsItsCueWhileEnabled()
    {
        SoundCombo combo = null;
        Build(() =>
        {
            combo = Scenes.Obj("Combo", 0, 0, typeof(SoundCombo)).Get<SoundCombo>();
            combo.audioClip = new AudioClip { name = "combo" };
            combo.tempo = 0.5f;
            combo.volume = 0.8f;
            // Built disabled and enabled after one step, so the combo's timing starts from that
            // frame.
            combo.enabled = false;
        });
        Host.Step(1);
        combo.enabled = true;
        // Seventy frames are about 1.17 seconds; three plays fits cues at 0, 0.5 and 1.0 seconds
        // with tempo 0.5.
        Host.Step(70);
        Assert.False(music.isPlaying);
        // While the combo runs, the source's volume is the combo's 0.8; after disabling, it is
        // back to 0.5 and the play count stays at 3.
        Assert.Equal(0.8f, music.volume);
        Assert.Equal(3, music.played.Count(c => c == combo.audioClip));
        combo.enabled = false;
        Host.Step(60);
        Assert.Equal(0.5f, music.volume);
        Assert.Equal(3, music.played.Count(c => c == combo.audioClip));
    }
}

/// <summary>The tile builder lays a platform of tiles over its box.</summary>
public class TileBuilderTests
{
    [Fact]
    public void BuildsOneTilePerUnitOfWidthAndHeight()
    {
        GameObject builder = null;
        Stage.Build(() =>
        {
            // The box sits at (3.2, 5.7) and is scaled 4.3 × 3.6, which the snapping rule below
            // reduces to 4 × 3.
            builder = Scenes.Box("Gerador", 3.2f, 5.7f, 1, 1, 0, typeof(Renderer), typeof(geradorTiles));
            builder.transform.localScale = new Vector3(4.3f, 3.6f, 1);
            var g = builder.Get<geradorTiles>();
            g.nomeAutomatico = "Tile";
            // Tile1 … Tile9 carry materials t1 … t9 and are parked at y −20, so each built tile's
            // material name shows which source it copied.
            for (int i = 1; i <= 9; i++) Scenes.Obj("Tile" + i, 0, -20, typeof(Renderer)).renderer.sharedMaterial = new Material { name = "t" + i };
        });
        var gerador = builder.Get<geradorTiles>();
        // automatizar is stepped one frame before gerar is set.
        gerador.automatizar = true;
        Host.Step(1);
        gerador.gerar = true;
        Host.Step(1);

        GameObject platform = GameObject.Find("Plataforma");
        // The generated Plataforma carries no geradorTiles, sits on the terrain layer and holds 4
        // × 3 = 12 tiles.
        Assert.Null(platform.GetComponent<geradorTiles>());
        Assert.Equal(Scenes.Terrain, platform.layer);
        Assert.Equal(12, platform.transform.childCount);
        // Width 4 at x 3 snaps to 3.5, height 3 stays at y 5: columns x 2..5, rows y 6..4.
        string[] kinds = { "t7", "t8", "t8", "t9", "t4", "t5", "t5", "t6", "t1", "t2", "t2", "t3" };
        for (int i = 0; i < 12; i++)
        {
            Transform tile = platform.transform.GetChild(i);
            // Worked example: for i = 5, column 5 % 4 = 1 and row 5 / 4 = 1, so the name is "(
            // 1,-1 )", the material t5 and the position (3, 5, 0).
            Assert.Equal("( " + i % 4 + "," + -(i / 4) + " )", tile.name);
            Assert.Equal(kinds[i], tile.renderer.sharedMaterial.name);
            Assert.Equal(new Vector3(2 + i % 4, 6 - i / 4, 0), tile.position);
        }
    }

    /// <summary>A box thinner than one unit snaps to no height, so its platform gets no tiles.</summary>
    [Fact]
    public void BuildsNoTilesForABoxThinnerThanOneUnit()
    {
        GameObject builder = null;
        Stage.Build(() =>
        {
            builder = Scenes.Box("Gerador", 0, 0, 1, 1, 0, typeof(Renderer), typeof(geradorTiles));
            // A height of 0.5 snaps to no rows, so a width of 3 still gives no tiles.
            builder.transform.localScale = new Vector3(3, 0.5f, 1);
            builder.Get<geradorTiles>().tileEsquerdaSuperior = Scenes.Obj("Tile7", 0, -20, typeof(Renderer));
        });
        // gerar is set without automatizar; only the top-left tile source is given.
        builder.Get<geradorTiles>().gerar = true;
        Host.Step(1);

        Assert.Equal(0, GameObject.Find("Plataforma").transform.childCount);
    }
}
