/*
 * Builds menu scenes with Scenes.Menu and drives them with key presses through Stage and Host. It
 * checks MainMenu's grid movement and sounds, control rebinding saved in PlayerPrefs, the one-man
 * difficulty choice and how DestruirDificil follows it, the new-game and hero-choice flow, the
 * level map cursor and the final map. Some tests span two scenes: they change state in one, then
 * call Host.Reset or Host.Build for a second and check that the state carried over through
 * PlayerPrefs or static fields.
 */
using UnityEngine;
using Xunit;

/// <summary>The title's grid menu, controls, difficulty, new game and hero choice, the level map.</summary>
public class MenuTests
{
    static GameObject Find(string name) { return GameObject.Find(name); }

    [Fact]
    public void TitleMenuMovesTheLitCellOneStepPerPressStopsAtTheEdgeAndOpensAChild()
    {
        GameObject opened = null;
        MainMenu menu = null;
        Stage.Build(() =>
        {
            opened = Scenes.Obj("Opcoes", 0, 0).Inactive();
            // A 3×2 grid starting at (0,0); the first child passed is null and the second is
            // opened.
            menu = Scenes.Menu("Menu Principal", 3, 2, Vector2.zero, null, opened);
        });
        Host.Step(1);
        AudioSource sound = Find("audio1").audio;

        // Left at the grid's left edge leaves vetorMenu at (0,0).
        Stage.Press(3, KeyCode.LeftArrow);
        Host.Step(1);
        Assert.Equal(Vector2.zero, menu.vetorMenu);
        Stage.Press(1, KeyCode.Return);
        Host.Step(1);
        // Return on a cell with a null child plays only menu.negative and opens nothing.
        Assert.Equal(new[] { menu.negative }, sound.played);
        Assert.False(opened.activeSelf);

        // Holding right for three frames moves just one cell, to (1,0).
        Stage.Press(3, KeyCode.RightArrow);
        Host.Step(1);
        Assert.Equal(new Vector2(1, 0), menu.vetorMenu);
        // The lit cell is the one whose renderer is enabled, found by its vector-style name.
        Assert.True(Find("(1.0, 0.0)").renderer.enabled && !Find("(0.0, 0.0)").renderer.enabled && sound.isPlaying);
        Stage.Press(1, KeyCode.Return);
        // No frame is stepped after Return, so the child is opened on the press frame itself.
        Assert.True(opened.activeSelf);
    }

    [Fact]
    public void RebindingJumpToTheShootKeySwapsThemAndSurvivesARestart()
    {
        MainMenu menu = null;
        Stage.Build(() =>
        {
            // The labels the rebinding writes key names into.
            foreach (string label in new[] { "atirarText", "pularText", "pausarText", "trocarPersonagemText", "itemExtraText" })
                Scenes.Obj(label, 0, 0, typeof(TextMesh));
            GameObject rebind = Scenes.Obj("Pular", 0, 0, typeof(Controles)).Inactive();
            rebind.Get<Controles>().souPular = true;
            menu = Scenes.Menu("Menu Controles", 1, 1, Vector2.zero, rebind);
            menu.gameObject.AddComponent<ReativarMenuControles>().enabled = false;
        });
        Host.Step(1);
        // Return opens the Pular rebind child; fifteen frames later, P is pressed as the new key.
        Stage.Press(1, KeyCode.Return);
        Host.Step(15);
        Stage.Press(1, KeyCode.P);
        Assert.Equal("P", PlayerPrefs.GetString("pular"));
        // The shoot pref takes Space, the key jump had, so the two are swapped rather than
        // duplicated.
        Assert.Equal("Space", PlayerPrefs.GetString("atirar"));
        Host.Step(20);
        Assert.Equal("P", Find("pularText").GetComponent<TextMesh>().text);
        Assert.True(menu.enabled);

        Host.Reset();
        // The statics are set to the opposite of the saved prefs, so only carregarControles
        // reading PlayerPrefs can bring back P and Space.
        Controles.pular = KeyCode.Space;
        Controles.atirar = KeyCode.P;
        Host.Build(() => Scenes.Obj("Controles", 0, 0, typeof(carregarControles)));
        Host.Step(1);
        Assert.Equal(KeyCode.P, Controles.pular);
        Assert.Equal(KeyCode.Space, Controles.atirar);
    }

    [Fact]
    public void OneManChoiceSetsTheModeThatDestruirDificilFollows()
    {
        Stage.Build(() =>
        {
            Scenes.Obj("Audio1", 0, 0, typeof(AudioSource));
            GameObject anim = Scenes.Obj("CharacterOut", 0, 0, typeof(Animation));
            GameObject normal = Scenes.Obj("Normal", 0, 0, typeof(NewGame)).Inactive();
            GameObject oneMan = Scenes.Obj("UmHomem", 0, 0, typeof(NewGame)).Inactive();
            foreach (GameObject g in new[] { normal, oneMan })
            {
                g.Get<NewGame>().animationObj = anim;
                g.Get<NewGame>().characterOut = Scenes.Clip("CharacterOut", 1);
            }
            oneMan.Get<NewGame>().umHomem = true;
            // A 1×2 menu starting at (0,1), inactive until the title's Dificuldade child opens it.
            GameObject difficulty = Scenes.Menu("Menu Dificuldade", 1, 2, new Vector2(0, 1), oneMan, normal).gameObject.Inactive();
            GameObject open = Scenes.Obj("Dificuldade", 0, 0, typeof(LigarMenuDificuldade)).Inactive();
            MainMenu title = Scenes.Menu("Menu Principal", 1, 1, Vector2.zero, open);
            var ligar = open.Get<LigarMenuDificuldade>();
            ligar.ligar = true;
            ligar.menuControles = difficulty;
            ligar.menuInicial = title.gameObject;
            ligar.setasIniciais = title.setas[0];
        });
        Host.Step(1);
        Stage.Press(1, KeyCode.Return);
        Host.Step(2);
        // One down press from the start cell must land on the cell holding oneMan, as umHomem = 1
        // shows.
        Stage.Press(1, KeyCode.DownArrow);
        Host.Step(1);
        Stage.Press(1, KeyCode.Return);
        Host.Step(200);
        Assert.Equal(1f, CharacterStats.umHomem);
        Assert.Equal("ChooseCharacter", Application.loadedLevelName);

        GameObject hard = null, easy = null;
        // A second scene built after the load; the static umHomem value carries into it.
        Host.Build(() =>
        {
            hard = Scenes.Obj("Dificil", 0, 0, typeof(DestruirDificil));
            hard.Get<DestruirDificil>().destruirNormal = true;
            easy = Scenes.Obj("Normal", 0, 0, typeof(DestruirDificil));
        });
        Host.Step(1);
        // UnityEngine.Object converts to false once destroyed, so with one-man mode set the
        // destruirNormal object survives and the other is destroyed.
        Assert.True(hard);
        Assert.False(easy);
    }

    [Fact]
    public void NewGameThenChoosingDidiStartsTheFirstLevelWithDidiOnly()
    {
        Stage.Fresh();
        // Lives at 0 and the other heroes marked found beforehand, so the assertions show that the
        // new game and the choice set these values.
        CharacterStats.lifes = 0;
        CharacterStats.foundAfonso = CharacterStats.foundBeto = true;
        Application.LoadLevel("MainMenu");
        Host.Step(1);
        Stage.Press(1, KeyCode.Return);
        Host.Step(1);
        Assert.Equal(2, CharacterStats.lifes);
        Host.Step(185);
        Assert.Equal("ChooseCharacter", Application.loadedLevelName);

        Host.Step(65);
        // One step right from the initial choice selects Didi, which sets firstNumber to 1 and
        // leaves only Didi found.
        Stage.Press(1, KeyCode.RightArrow);
        Host.Step(1);
        Stage.Press(1, KeyCode.Return);
        Host.Step(1);
        Assert.Equal(1, CharacterStats.firstNumber);
        Assert.True(CharacterStats.foundDidi && !CharacterStats.foundAfonso && !CharacterStats.foundBeto);
        Host.Step(200);
        Assert.Equal("IntroLevelFinal2", Application.loadedLevelName);
    }

    [Fact]
    public void ChoosingALevelOnTheMapLoadsIt()
    {
        TextMesh label = null;
        GameObject pause = null;
        Stage.Build(() =>
        {
            Scenes.Obj("Musica", 0, 0, typeof(AudioSource));
            Scenes.Obj("SoundEffect1", 0, 0, typeof(AudioSource));
            Scenes.Obj("PlayerSpawn", 0, 0);
            Scenes.Obj("CameraOrto", 0, 0, typeof(Camera), typeof(NewCameraMovement));
            label = Scenes.Obj("NomeDaFase", 0, 4, typeof(TextMesh)).Get<TextMesh>();
            pause = Scenes.Obj("Pause", 0, 0).Inactive();
            GameObject cursor = Scenes.Box("Cursor", 0, 0, 0.5f, 0.5f, 0, typeof(Rigidbody), typeof(Cursor));
            cursor.Get<Rigidbody>().isKinematic = true;
            var c = cursor.Get<Cursor>();
            c.speed = 5;
            c.nomeDaFase = label.gameObject;
            c.menuPause = pause;
            c.collisionMask = 1 << Scenes.Terrain;
            Scenes.Box("FaseGelo", 3, 0, 1, 1, 0);
            GameObject chosen = Scenes.Obj("FaseGelo HUD", 3, -1).Child("Selecionada", 0, 0, typeof(MapaLevel)).Inactive();
            chosen.Get<MapaLevel>().levelName = "FaseGelo";
            chosen.Get<MapaLevel>().bordas = Scenes.Obj("Bordas", 0, 0).Inactive();
        });
        // The pause object becomes active within the first 95 frames.
        Host.Step(95);
        Assert.True(pause.activeSelf);
        // Worked number: 36 frames at 60 a second is 0.6 s, and at speed 5 that is 3 units, onto
        // the FaseGelo box at x 3.
        Stage.Press(36, KeyCode.RightArrow);
        Assert.Equal("FaseGelo", label.text);
        Stage.Press(1, KeyCode.Space);
        Host.Step(180);
        Assert.Equal("FaseGelo", Application.loadedLevelName);
    }

    [Fact]
    public void FinalMapOpensTheTowerThatNumeroFaseFinalNames()
    {
        Stage.Fresh();
        // numeroFaseFinal is set before the map scene is built; the assertion expects the value 1
        // to lead to Torre2.
        MapaFasesFinais.numeroFaseFinal = 1;
        Host.Build(() =>
        {
            var map = Scenes.Obj("Mapa", 0, 0, typeof(AudioSource), typeof(MapaFasesFinais)).Get<MapaFasesFinais>();
            map.afonso = Scenes.Obj("Afonso", 0, 0, typeof(Renderer));
            map.didi = Scenes.Obj("Didi", 0, 0, typeof(Renderer));
            map.beto = Scenes.Obj("Beto", 0, 0, typeof(Renderer));
            map.rostos = Scenes.Obj("Rostos", 0, 0);
            GameObject c1 = Scenes.Obj("Caminho1", 0, 0), c2 = Scenes.Obj("Caminho2", 0, 0);
            // Caminho1 gets four steps (Passo0–3) and Caminho2 gets seven (Passo0–6), one unit
            // higher.
            for (int i = 0; i < 7; i++)
            {
                if (i < 4) c1.Child("Passo" + i, i, 0, typeof(Renderer));
                c2.Child("Passo" + i, i, 1, typeof(Renderer));
            }
        });
        Host.Step(240);
        Assert.Equal("Torre2", Application.loadedLevelName);
    }
}
