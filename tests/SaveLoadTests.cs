/*
 * Checks that a saved game comes back through the title menu, and which menu the title shows when
 * nothing is saved. The first test sets the static CharacterStats values, then activates the save
 * object so that it writes the characterPassword preference. After a Restart that keeps the
 * PlayerPrefs file, the test drives the menu with keys and checks each restored value and the
 * loaded map. The second test gives LoadGame two menus and checks which one appears.
 */
using UnityEngine;
using Xunit;

/// <summary>The save screen writes progress, and "continue" reads it back and opens the map.</summary>
public class SaveLoadTests
{
    [Fact]
    public void ContinueRestoresWhatTheSaveScreenWrote()
    {
        GameObject save = null;
        Stage.Build(() =>
        {
            Scenes.Menu("Menu Principal", 1, 1, Vector2.zero);
            // Kept inactive so that nothing is written before the statics below are set;
            // activating it is what produces the asserted password.
            save = Scenes.Obj("JogoSalvo", 0, 0, typeof(AudioSource), typeof(CharacterStats), typeof(JogoSalvo)).Inactive();
            save.Get<CharacterStats>().enabled = false;
        });
        CharacterStats.upgradesColetados[2] = 1;
        CharacterStats.foundDidi = CharacterStats.foundBeto = true;
        CharacterStats.didiShield = 3;
        CharacterStats.didiArmaUp = CharacterStats.municaoUp = CharacterStats.puloDuplo = true;
        CharacterStats.firstNumber = 2;
        CharacterStats.dinheiro = 1234;
        CharacterStats.tiro = 1;
        CharacterStats.wallETempo = 75.5f;
        CharacterStats.bossPassword = "01000000";
        save.SetActive(true);
        Assert.Equal("00100000-011-01001011-2", PlayerPrefs.GetString("characterPassword"));

        // Restart resets the statics but keeps the PlayerPrefs file, so every value asserted below
        // can only come from the saved string. lifes is set afterwards, and the test expects that
        // value to survive the load.
        Stage.Restart();
        CharacterStats.lifes = 4;
        Application.LoadLevel("MainMenu");
        Host.Step(1);
        // Down and then Return pick the entry that loads the save; the 200 frames give that load
        // time to reach Mapa.
        Stage.Press(1, KeyCode.DownArrow);
        Host.Step(2);
        Stage.Press(1, KeyCode.Return);
        Host.Step(200);

        Assert.Equal("Mapa", Application.loadedLevelName);
        // Only index 2 was set before saving, and Restart cleared the rest, so the whole array
        // must match exactly.
        Assert.Equal(new[] { 0, 0, 1, 0, 0, 0, 0, 0 }, CharacterStats.upgradesColetados);
        Assert.True(CharacterStats.foundDidi && CharacterStats.foundBeto && !CharacterStats.foundAfonso);
        Assert.Equal(3, CharacterStats.didiShield);
        Assert.Equal(0, CharacterStats.betoShield);
        Assert.True(CharacterStats.didiArmaUp && CharacterStats.municaoUp && CharacterStats.puloDuplo && !CharacterStats.betoArmaUp);
        Assert.Equal(2, CharacterStats.firstNumber);
        Assert.Equal(1234, CharacterStats.dinheiro);
        Assert.Equal(1f, CharacterStats.tiro);
        Assert.Equal(75.5f, CharacterStats.wallETempo);
        Assert.Equal("01000000", CharacterStats.bossPassword);
        Assert.Equal(4, CharacterStats.lifes);
    }

    [Fact]
    public void WithNothingSavedTheTitleShowsTheFirstMenu()
    {
        GameObject first = null, second = null;
        Stage.Build(() =>
        {
            first = Scenes.Obj("Primeiro", 0, 0).Inactive();
            second = Scenes.Obj("Segundo", 0, 0).Inactive();
            var load = Scenes.Obj("Detectar", 0, 0, typeof(LoadGame)).Get<LoadGame>();
            load.detectarMenu = true;
            load.firstMenu = first;
            load.secondMenu = second;
        });
        // Stage.Build used a fresh PlayerPrefs file, so nothing is saved. The first menu shows,
        // and Detectar is either gone or inactive, since GameObject.Find skips inactive objects.
        Host.Step(2);
        Assert.True(first.activeSelf);
        Assert.False(second.activeSelf);
        Assert.Null(GameObject.Find("Detectar"));
    }
}
