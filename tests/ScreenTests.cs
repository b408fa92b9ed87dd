/*
 * Drives the pause menu inside a level and on the map, the completion screen, and the credits
 * leading to the end of the demo, all through held keys and counted frames. PauseMenu builds the
 * shared pause object. It puts PauseGame and a disabled MainMenu on the parent and adds an
 * inactive MenuPause child carrying the given scripts. Its single arrow cell has an inactive
 * Continuar child, which is a second PauseGame with sairPause set. Each pause test opens with
 * Escape and checks the time scale, what is shown and the muted audio; it then confirms with
 * Return and checks that time and volume are restored. CompletionScreen is built twice in one
 * test, so the second pass sees the preference the first pass saved.
 */
using UnityEngine;
using Xunit;

/// <summary>The pause menu, the completion screen, the credits and the end of the demo.</summary>
public class ScreenTests
{
    [Fact]
    public void PauseKeyPausesShowsTheLivesAndContinueResumes()
    {
        GameObject menuPause = null, didiLock = null;
        TextMesh lives = null;
        Stage.Build(() =>
        {
            Scenes.Obj("Heroi", 0, 0).tag = "Player";
            Scenes.Obj("HUD", 0, 0, typeof(AudioSource)).audio.volume = 0.7f;
            menuPause = PauseMenu(false, typeof(vidasPauseMenu));
            var vidas = menuPause.Get<vidasPauseMenu>();
            vidas.pauseMenu = true;
            vidas.afonsoLock = menuPause.Child("AfonsoLock", 0, 0, typeof(Renderer));
            vidas.didiLock = didiLock = menuPause.Child("DidiLock", 0, 0, typeof(Renderer));
            vidas.betoLock = menuPause.Child("BetoLock", 0, 0, typeof(Renderer));
            lives = menuPause.Child("Vidas", 0, 0, typeof(TextMesh)).Get<TextMesh>();
            vidas.numero = lives.gameObject;
        });
        // pausou is static and outlives earlier tests, so it is cleared before the first frame.
        // The lives count and the Didi flag are what the menu is expected to reflect.
        PauseGame.pausou = false;
        CharacterStats.lifes = 3;
        CharacterStats.foundDidi = true;
        Host.Step(1);
        Stage.Press(1, KeyCode.Escape);
        // The expected scale is 0.0001 rather than 0, so paused time still advances very slowly.
        Assert.Equal(0.0001f, Time.timeScale);
        Assert.True(menuPause.activeSelf);
        // The lives text is "X " followed by CharacterStats.lifes, which gives "X 3" here.
        Assert.Equal("X 3", lives.text);
        // foundDidi is true, so Didi's lock sprite is hidden. Afonso's and Beto's locks are not
        // checked.
        Assert.False(didiLock.renderer.enabled);
        // The HUD volume drops from 0.7 to 0 while paused and is expected back at exactly 0.7
        // after resuming.
        Assert.Equal(0f, GameObject.Find("HUD").audio.volume);

        Host.Step(2);
        Stage.Press(1, KeyCode.Return);
        Host.Step(10);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(menuPause.activeSelf);
        Assert.False(PauseGame.pausou);
        Assert.Equal(0.7f, GameObject.Find("HUD").audio.volume);
    }

    /// <summary>The pause object, PauseGame and MainMenu, and its first child the pause menu, whose one cell holds Continuar.</summary>
    static GameObject PauseMenu(bool mapa, params System.Type[] menuScripts)
    {
        GameObject pause = Scenes.Obj("Pause", 0, 0, typeof(AudioSource), typeof(PauseGame), typeof(MainMenu));
        pause.Get<PauseGame>().pauseMapa = mapa;
        GameObject menuPause = pause.Child("MenuPause", 0, 0, menuScripts).Inactive();
        GameObject cell = menuPause.Child("Setas", 0, 0).Child("(0.0, 0.0)", 0, 0, typeof(Renderer));
        // Confirming on the only cell is expected to reach this sairPause PauseGame and leave the
        // pause.
        cell.Child("Continuar", 0, 0, typeof(AudioSource), typeof(PauseGame)).Inactive().Get<PauseGame>().sairPause = true;
        var menu = pause.Get<MainMenu>();
        // setas holds this one cell, so Return can only land on Continuar.
        menu.setas = new[] { cell };
        menu.enabled = false;
        return menuPause;
    }

    [Fact]
    public void MapPauseShowsTheCollectedItemsAndSilencesTheMapMusic()
    {
        GameObject pause = null;
        Stage.Build(() =>
        {
            Scenes.Obj("Musica", 0, 0, typeof(AudioSource)).audio.volume = 0.5f;
            GameObject menuPause = PauseMenu(true, typeof(vidasPauseMenu), typeof(MenuItensColetados));
            menuPause.Child("ArmaBeto", 0, 0, typeof(Renderer)).renderer.enabled = false;
            // Unlike the level test, the whole pause object starts inactive here; the Cursor holds
            // it in menuPause and is expected to open it on Escape.
            pause = menuPause.transform.parent.gameObject.Inactive();
            GameObject cursor = Scenes.Obj("Cursor", 0, 0, typeof(Cursor));
            cursor.tag = "Player";
            cursor.Get<Cursor>().menuPause = pause;
        });
        // The scene starts ArmaBeto's renderer disabled, so seeing it enabled after pausing shows
        // that MenuItensColetados read betoArmaUp.
        CharacterStats.betoArmaUp = true;
        Host.Step(95);
        Stage.Press(1, KeyCode.Escape);
        Assert.Equal(0.0001f, Time.timeScale);
        Assert.True(PauseGame.pausou);
        Assert.True(GameObject.Find("ArmaBeto").renderer.enabled);
        Assert.Equal(0f, GameObject.Find("Musica").audio.volume);

        Host.Step(2);
        Stage.Press(1, KeyCode.Return);
        Host.Step(10);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.5f, GameObject.Find("Musica").audio.volume);
    }

    /// <summary>
    /// Builds the completion screen on top of whatever is loaded, without Fresh, so a second call
    /// keeps the PlayerPrefs from the first. The meter frees the inactive arrow after
    /// tempoPraLiberarSeta, which is 1, and its fade sprite starts fully transparent.
    /// </summary>
    static GameObject CompletionScreen()
    {
        GameObject arrow = null;
        Host.Build(() =>
        {
            Scenes.Obj("Camera", 0, 0, typeof(Camera));
            arrow = Scenes.Obj("Seta", 0, -3).Inactive();
            var m = Scenes.Obj("Porcentagem", 0, 0, typeof(Renderer), typeof(medidorPorcentagem)).Get<medidorPorcentagem>();
            m.tempoPraLiberarSeta = 1;
            m.seta = arrow;
            m.fadeOut = Scenes.Obj("FadeOut", 0, 0, typeof(SpriteRenderer)).Get<SpriteRenderer>();
            m.fadeOut.color = new Color(0, 0, 0, 0);
        });
        return arrow;
    }

    [Fact]
    public void CompletionScreenShowsItsArrowLateAndLeadsAFirstClearToTheExtraMode()
    {
        Stage.Fresh();
        GameObject arrow = CompletionScreen();
        // Holding Return for 50 frames does nothing while the arrow is still hidden; the arrow
        // only appears within the next 15 frames.
        Stage.Press(50, KeyCode.Return);
        Assert.False(arrow.activeSelf);
        Host.Step(15);
        Assert.True(arrow.activeSelf);
        Stage.Press(1, KeyCode.Return);
        Host.Step(70);
        // On a first clear, liberouModoExtra is absent from the fresh PlayerPrefs, so Return leads
        // to ModoExtra and stores 1 under that key.
        Assert.Equal("ModoExtra", Application.loadedLevelName);
        Assert.Equal(1f, PlayerPrefs.GetFloat("liberouModoExtra"));

        // In the second pass the key is already 1, so the same Return leads to MainMenu instead.
        CompletionScreen();
        Host.Step(65);
        Stage.Press(1, KeyCode.Return);
        Host.Step(70);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void CreditsRunToTheEndAndTheDemoClosesOnAKey()
    {
        GameObject moto = null, credits = null, text = null;
        SpriteRenderer creditsFade = null;
        Stage.Fresh();
        CharacterStats.umHomem = 1;
        Host.Build(() =>
        {
            moto = Scenes.Obj("CutsceneMoto", 0, 0);
            credits = Scenes.Obj("CutsceneCreditos", 0, 0).Inactive();
            creditsFade = credits.Child("Fade", 0, 0, typeof(SpriteRenderer)).Get<SpriteRenderer>();
            text = Scenes.Obj("Texto1", 0, 0).Inactive();
            Scenes.Obj("MusicaFinal", 0, 0, typeof(AudioSource));
            var c = Scenes.Obj("Creditos", 0, 0, typeof(AudioSource), typeof(Creditos)).Get<Creditos>();
            c.cutsceneMoto = moto;
            c.cutsceneCreditos = credits;
            c.fadeOutCutsceneMoto = moto.Child("Fade", 0, 0, typeof(SpriteRenderer)).Get<SpriteRenderer>();
            c.fadeOutCreditos = creditsFade;
            c.fadeOutTextos = new[] { text.Child("Fade", 0, 0, typeof(SpriteRenderer)).Get<SpriteRenderer>() };
            c.audio.Play();
        });
        Host.Step(1);
        // A single frame is enough for Creditos to store 1 under terminouGame.
        Assert.Equal(1f, PlayerPrefs.GetFloat("terminouGame"));
        Host.Step(700);
        Assert.False(moto.activeSelf);
        Assert.False(text.activeSelf);
        Assert.True(credits.activeSelf);
        Assert.Equal(0f, creditsFade.color.a);
        Assert.True(GameObject.Find("MusicaFinal").audio.isPlaying);

        GameObject end = null;
        Host.Build(() =>
        {
            // Fim is added to the running scene with its renderer and FlashRenderer off, so only
            // its own scripts decide when they start.
            end = Scenes.Obj("Fim", 0, 0, typeof(Renderer), typeof(FlashRenderer), typeof(CloseDemo));
            end.renderer.enabled = false;
            end.Get<FlashRenderer>().enabled = false;
            end.Get<FlashRenderer>().tempo = 0.5f;
        });
        // Space pressed at once does not quit, but the same key 360 frames later does, so
        // CloseDemo ignores keys for a while after it starts.
        Stage.Press(1, KeyCode.Space);
        Assert.False(Host.quit);
        Host.Step(360);
        Stage.Press(1, KeyCode.Space);
        Assert.True(Host.quit);
    }
}
